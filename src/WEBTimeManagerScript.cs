/*
 * Tracks the server date and the daily online time and stores both in PlayerPrefs for other
 * scripts to read. When a network is reachable, Update fetches a fixed web page about once per
 * second and reads its DATE response header. The date is converted to local time and stored as
 * CurrentTime. RecordTime then compares it with LastOnLineTime to detect a new day, which resets
 * online time, reward claims and daily data. It also recomputes CurrentOnLineTime as seconds since
 * the session start point plus the total carried over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

public class WEBTimeManagerScript : MonoBehaviour
{
    /// <summary>
    /// 当前服务器时间
    /// </summary>
    public static string CurrentTime
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurrentTime"))
            {
                return null;
            }
            else
            {
                return PlayerPrefs.GetString("CurrentTime");
            }
        }
        set { PlayerPrefs.SetString("CurrentTime", value); }
    }

    /// <summary>
    /// 记录上一次保存的时间
    /// </summary>
    public static string LastOnLineTime
    {
        get
        {
            // This property is stored under the key ListOnLineTime; changing the key would lose
            // the saved value.
            if (!PlayerPrefs.HasKey("ListOnLineTime"))
            {
                return null;
            }
            else
            {
                return PlayerPrefs.GetString("ListOnLineTime");
            }
        }
        set { PlayerPrefs.SetString("ListOnLineTime", value); }
    }

    /// <summary>
    /// 当前在线时间
    /// </summary>
    public static int CurrentOnLineTime
    {
        get { return PlayerPrefs.GetInt("CurrentOnLineTime", 0); }
        set { PlayerPrefs.SetInt("CurrentOnLineTime", value); }
    }



    /// <summary>
    /// Local time string of the first fetch recorded in this session, or of the last day change;
    /// online time is measured from it.
    /// </summary>
    public string startTimer_BeiJing;
    /// <summary>
    /// Stays 0 until the first fetch is recorded, then becomes 1.
    /// </summary>
    private int count;
    private float time;
    //判断更新
    private int tempCount;
    private string timeUrl = "https://www.baidu.com";
    /// <summary>
    /// 更新间隔
    /// </summary>
    private float timerCD=1;

    /// <summary>
    /// Online seconds counted before the current start point. Awake and Start load it from the
    /// stored total so a restart keeps counting, and a day change sets it to 0.
    /// </summary>
    public  static int LastUpLineTimerOnLine;

    void Awake()
    {
        LastUpLineTimerOnLine = CurrentOnLineTime;
        count = 0;

    }
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        LastUpLineTimerOnLine = CurrentOnLineTime;
    }
    void Update()
    {
        //如果每隔一定时间进行一次相应
        if (time <= timerCD)
        {
            // time builds up until it passes timerCD, so a fetch starts on the first frame after
            // one second and the timer then restarts at 0.
            time += Time.deltaTime;
        }
        else
        {
            //获取当前时间
            getServerTime();
            time = 0;
        }
    }
    public void getServerTime()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(IServerTime(timeUrl));
        }
    }

    IEnumerator IServerTime(string url)
    {
        WWW www = new WWW(url);
        yield return www;
      
        // Only a finished request with no error is read, and a missing DATE header leaves the
        // stored time unchanged.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            //获取Head
            Dictionary<string, string> dict = www.responseHeaders;
            //解析参数
            string timeKey = "DATE";
            string value = null;
            if (dict != null && dict.ContainsKey(timeKey))
            { dict.TryGetValue(timeKey, out value); }
            if (value == null)
            {
                Debug.Log("DATE is null");
                www.Dispose();
                yield break;
            }
            RecordTime(value);
         
        }
        www.Dispose();
    }

    /// <summary>
    /// 将网络时间转换成本地事件
    /// </summary>
    /// <param name="gmt"></param>
    /// <returns></returns>
    public DateTime GMT2Local(string gmt)
    {
        // If parsing fails, the catch leaves dt at DateTime.MinValue and that value is returned.
        DateTime dt = DateTime.MinValue;
        try
        {
            string pattern = "";
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", "");
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            // Strings ending in the literal GMT, as HTTP Date headers do, are parsed as UTC and
            // then shifted to local time. Strings with an offset use the zzz pattern, and any
            // other string falls back to Convert.ToDateTime.
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            if (pattern != "")
            {
                dt = DateTime.ParseExact(gmt, pattern, System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AdjustToUniversal);
                dt = dt.ToLocalTime();
            }
            else
            {
                dt = Convert.ToDateTime(gmt);
            }
        }
        catch
        {
        }
        return dt;
    }

    /// <summary>
    /// 记录网络时间
    /// </summary>
    /// <param name="_value"></param>
    public void RecordTime(string _value)
    {
        // The invariant culture gives the layout month/day/year hour:minute:second, and
        // GetTimeSqite and the day checks index into that layout.
        CurrentTime = GMT2Local(_value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        if (count == 0)
        {
            startTimer_BeiJing = CurrentTime;
            count = 1;
        }
        //判断是否上一次有时间记录
        if (LastOnLineTime != null && CurrentTime != null)
        {
            // When a previous day is on record, check it for a day change; on the very first
            // record, the current time becomes that day instead.
            IsTwoDay();
        }
        else if (LastOnLineTime == null)
        {
            LastOnLineTime = CurrentTime;
        }
        if (CurrentTime!=null)
        {
            SaveOnLineTime();
        }
    }

    /// <summary>
    ///判断是否跨天显示
    /// </summary>
    public void IsTwoDay()
    {
        //如果跨天了，进行判断
        if (WeatherSetSinginDay())
        {
            //设置在线时间为0
            CurrentOnLineTime = 0;
            //设置上一次在线时间为0
            LastUpLineTimerOnLine = 0;
            //从当前时间重新计算在线时长
            startTimer_BeiJing = CurrentTime;
            //领取奖励数为0
            OnLineTimeManagerScript.OnLineGetAwardCount = 0;
            //重置上线日期
            LastOnLineTime = CurrentTime;
            //数据更新
            UnityDoDesSingle<GameDataManager>.Get.EveryDataInitialization();

            // The view refresh runs only after GameManager.IsGoMain is set.
            if (GameManager.IsGoMain)
            {
                UnityDoDesSingle<GameDataManager>.Get.InitView();
            }                
        }
    }

    /// <summary>
    /// 判断是否记录时间
    /// </summary>
    /// <returns></returns>
    public bool WeatherSetSinginDay()
    {
        string currentTime = CurrentTime;
        string lastTime = LastOnLineTime;
        int[] currentParts = GetTimeSqite(currentTime);
        int[] lastParts = GetTimeSqite(lastTime); ;
        // Same month/day/year comparison as SingManagerScript.WeatherSinginDay, but made against
        // LastOnLineTime.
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
        string[] parts = Regex.Split(_str, pattern); ;
        int[] values = new int[parts.Length];

        for (int i = 0; i < parts.Length; i++)
        {

            values[i] = int.Parse(parts[i]);
        }
        return values;
    }

    /// <summary>
    /// 保存在线时间进行计算
    /// </summary>
    private void SaveOnLineTime()
    {
        // Updates stop once the total passes 1800 seconds, which is the largest online reward
        // threshold.
        if (CurrentOnLineTime<=1800)
        {
            int[] current = GetTimeSqite(CurrentTime);
            int[] start = GetTimeSqite(startTimer_BeiJing);
            int currentSec = CountSec(current[3], current[4], current[5]);
            int startTime = CountSec(start[3], start[4], start[5]);
            // Only hour, minute and second are used: a start of 10:00:00 (36000 s), a current time
            // of 10:05:30 (36330 s) and 100 seconds carried over give 430.
            CurrentOnLineTime = currentSec - startTime+ LastUpLineTimerOnLine;
        }
    }

    private int CountSec(int hour, int minute, int sec)
    {
        // For example, 1:02:03 gives (1*60+2)*60+3 = 3723.
        return (hour * 60 + minute) * 60 + sec;
    }
}
