/*
 * Holds the sign-in progress model, which is loaded from JsonTool on first access and written back
 * by Save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingInManager : UnityDoDesSingle<SingInManager>
{

    List<int> SingInAward = new List<int>()
        {
            40,40,40,50,50,60,100
        };

    List<int> OnlineRewards = new List<int>()
        {
           40,50,60,70
        };


    SingInModel SingInModel
    {
        get
        {
            if (singInModel == null)
            {
                singInModel = JsonTool.Read<SingInModel>();
            }
            return singInModel;
        }
        // Setting the property replaces the cached model without saving it.
        set
        {
            singInModel = value;
        }
    }


    SingInModel singInModel;

    public void Init()
    {

    }
 


    /// <summary>
    /// Adds one second of online time and saves once, then waits a second and ends; it does not
    /// loop.
    /// </summary>
    IEnumerator AddTime()
    {
        SingInModel.OnlineTime++;
        Save();
        yield return new WaitForSeconds(1);

    }



    void Save()
    {
        JsonTool.Save(SingInModel);
    }


}
