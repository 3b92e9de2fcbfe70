/*
 * Keeps the sign-in count and the last sign-in time in PlayerPrefs. It decides whether a new
 * sign-in day has started by comparing the stored time string with CurrentTime.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class SingManagerScript : WEBTimeManagerScript
{
    /// <summary>
    /// 领取签到次
    /// </summary>
    public static int SingInNumber
    {
        get
        {
            if (!PlayerPrefs.HasKey("SingInNumber"))
            {
                return 0;
            }
            else
            {
                return PlayerPrefs.GetInt("SingInNumber");
            }
        }
        set { PlayerPrefs.SetInt("SingInNumber", value); }
    }

    /// <summary>
    /// 最后一次签到的时间
    /// </summary>
    public static string LastSingInTime
    {
        get
        {
            if (!PlayerPrefs.HasKey("LastSingInTime"))
            {
                Debug.Log("当前时间未初始化");
                return null;
            }
            else
            {
                return PlayerPrefs.GetString("LastSingInTime");
            }
        }
        set { PlayerPrefs.SetString("LastSingInTime", value); }
    }


    /// <summary>
    /// 判断是否可以签到
    /// </summary>
    /// <returns></returns>
    public static bool WeatherSinginDay()
    {
        string currentTime = CurrentTime;
        string lastTime = LastSingInTime;
        int[] currentParts = GetTimeSqite(currentTime);
        int[] lastParts = GetTimeSqite(lastTime); ;
        // Both strings come from CurrentTime, which is stored in the invariant-culture layout
        // month/day/year hour:minute:second, so Length-3 covers month, day and year. True is
        // returned as soon as any of these in the current time is greater than in the last one,
        // such as day 2 against day 1.
        for (int i = 0; i < currentParts.Length - 3; i++)
        {
            if (currentParts[i] > lastParts[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 从字符串中获取时间值数组
    /// </summary>
    /// <param name="_str">字符串</param>
    /// <returns></returns>
    static int[] GetTimeSqite(string _str)
    {
        string pattern = "[ ]|[/]|[:]";
        // Splits on spaces, slashes and colons and parses each piece; int.Parse throws on any
        // non-numeric piece, and both times must be stored before a call.
        string[] parts = Regex.Split(_str, pattern); 
        int[] values = new int[parts.Length];
     
        for (int i = 0; i < parts.Length; i++)
        {
          
            values[i] = int.Parse(parts[i]);
        }
        return values;
    }
}
