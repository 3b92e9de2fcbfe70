/*
 * Each frame shows the tanhao marker when a sign-in can be claimed or an online reward is ready
 * and unclaimed, and hides it otherwise.
 */
using UnityEngine;

public class SinginTanhaoShwo : MonoBehaviour
{
    public GameObject tanhao;
    // Update is called once per frame
    void Update()
    {
        if (SingManagerScript.SingInNumber == 0 || SingManagerScript.WeatherSinginDay())
        {
           
            if (SingManagerScript.SingInNumber < 7)
            {
                tanhao.SetActive(true);
            }
            else
            {
                tanhao.SetActive(false);
            }
        }
        else
        {
            tanhao.SetActive(false);
        }
        //判断在线奖励
        for (int i = 3; i >= 0; i--)
        {
            //如果自身的领取奖励时间小于等于在线时长那么表示这个奖励可以领取
            if (OnlineTimeForId(i+1) <= WEBTimeManagerScript.CurrentOnLineTime)
            {
                //id 大于领取次数,表示有可以领取的奖励
                if (i+1 > OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    // This loop only switches the marker on, so a ready online reward shows it
                    // even when the sign-in check above hid it; 650 seconds online with one claim
                    // qualifies through ID 2.
                    tanhao.SetActive(true);
                }
            }
        }
       

    }
    /// <summary>
    /// ID值得到的时长
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int OnlineTimeForId(int id)
    {
        // Seconds of online time needed for each reward ID; any other ID needs 0.
        switch (id)
        {
            case 1:
                return 120;
            case 2:
                return 600;
            case 3:
                return 1200;
            case 4:
                return 1800;
            default:
                break;
        }
        return 0;
    }
}
