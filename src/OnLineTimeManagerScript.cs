/*
 * Stores in PlayerPrefs how many online-time rewards have been claimed since the last day change;
 * the first read writes 0, so the key exists from then on.
 */
using UnityEngine;

public class OnLineTimeManagerScript : WEBTimeManagerScript
{
    /// <summary>
    /// 领取奖励次数,默认0
    /// </summary>
    public static int OnLineGetAwardCount
    {
        get
        {
            if (!PlayerPrefs.HasKey("OnLineGetAwardCount"))
            {
                PlayerPrefs.SetInt("OnLineGetAwardCount", 0);
            }
            return PlayerPrefs.GetInt("OnLineGetAwardCount");
        }
        set
        {
            PlayerPrefs.SetInt("OnLineGetAwardCount", value);
        }
    }
}
