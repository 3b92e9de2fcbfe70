/*
 * Gives a hint by scanning the children of "area". The first differentBut that is neither hinted
 * nor found is marked as found through ButFunc, and the scan stops after that one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Testssss : MonoBehaviour
{
    public int WinNum = 2;

    public void Tooltip()
    {
        for (int i = 0; i < transform.Find("area").childCount; i++)
        {
            if (!transform.Find("area").GetChild(i).GetComponent<differentBut>().istooltip
                && !transform.Find("area").GetChild(i).GetComponent<differentBut>().istrue)
            {
                transform.Find("area").GetChild(i).GetComponent<differentBut>().ButFunc();
               
                return;
            }
        }
    }
}
