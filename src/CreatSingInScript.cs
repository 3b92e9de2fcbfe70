/*
 * Builds the seven-day sign-in grid under this transform and can rebuild it on demand. Each call
 * destroys the items from the previous call, lays out six SingIn copies in two rows of three, then
 * adds one SingInSeven item, giving each item its day ID through SIngIDSetScript.
 */
using System.Collections.Generic;
using UnityEngine;


public class CreatSingInScript : MonoBehaviour
{
    /// <summary>
    /// 签到物体
    /// </summary>
    public GameObject SingIn;
    public GameObject SingInSeven;
    private int count=0;
    private List<GameObject> singin_ListArr;

    void Start()
    {
        CreatSinginNum();
    }

    /// <summary>
    /// 创建签到数
    /// </summary>
    public void CreatSinginNum()
    {
        if (singin_ListArr==null)
        {
            singin_ListArr = new List<GameObject>();
        }
        else
        {
            for (int i = 0; i < singin_ListArr.Count; i++)
            {
                Destroy(singin_ListArr[i]);
            }
            singin_ListArr.Clear();
        }
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                count++;
                GameObject singInItem = Instantiate(SingIn, transform);
                // Row i, column j: for i=1, j=2 the position is (676, -276) and the ID is 6.
                singInItem.transform.localPosition = new Vector3(76 + j * 300, -76 - i * 200, 0);
                singInItem.GetComponent<SIngIDSetScript>().ID = count;
                singin_ListArr.Add(singInItem);
                if (count >=6)
                {
                    GameObject seventhItem = Instantiate(SingInSeven, transform);
                   
                    seventhItem.transform.localPosition = new Vector3(375f, -480f, 0);
                    singin_ListArr.Add(seventhItem);
                    seventhItem.transform.GetComponent<SIngIDSetScript>().ID = 7;
                    // Resetting count to 0 makes the next rebuild number the days from 1 again.
                    count = 0;
                }
            }
        }
    }

}
