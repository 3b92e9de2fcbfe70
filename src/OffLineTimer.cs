/*
 * Keeps two timestamps across sessions, when the app went offline and when the user last logged
 * in, stored together as one JSON record through JsonTool and loaded lazily on first use.
 * Timestamps come from GetCurrtime, which asks a time service first, falls back to the Date header
 * of a second web request, and ends on the device clock. Off and SetUpLogintime write a timestamp;
 * Up and IsSameDate read one back and compare it with a fresh network time, answering through
 * callbacks once the coroutine finishes. The serializable OnLineNumModel record declared here is
 * the state OnLineAward persists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;


[Serializable]
public class OnLineNumModel
{
    public int currTime = 0;
    // 当前数量 
    public int residueDegree = 8;
    // 当次获取结束的时间
    public string getTime = "2020-11-18 11:13:36";
}

/// <summary>
/// 离线计时器
/// </summary>
public class OffLineTimer : UnityDoDesSingle<OffLineTimer> {

    [Serializable] class OffTimer {
        public string offtime;
        public string UpLogintime;
    }
    static OffTimer offTime;
    /// <summary>
    /// 离线时间的数据
    /// </summary>
    static OffTimer OffTime {
        get { 
            if (offTime == null) {
                // Read returns a new empty record when nothing is saved under the type name, so
                // both strings start null and callers test them with IsNullOrEmpty.
                offTime = JsonTool.Read<OffLineTimer.OffTimer>();
            }
            return offTime;
        }
    } 
    /// <summary>
    /// 计算上次离线时长
    /// </summary>
    public void Up(System.Action<double> action ) {
        Debug.Log(OffTime.offtime);
        if (!string.IsNullOrEmpty(OffTime.offtime)) {
             
            StartCoroutine(GetCurrtime((d) => {
                // The stamp was written with DateTime.ToString and is parsed back with
                // Convert.ToDateTime, both under the current culture. For a stamp 90 seconds
                // before the network time, the callback receives 1.5 minutes.
                var time = d.Subtract(Convert.ToDateTime(OffTime.offtime));
                action?.Invoke(time.TotalMinutes);
            }));
        }
        else
            action?.Invoke(0);
    }
    [Serializable]
    public struct WebTime
    {
        public string sysTime2;
        public string sysTime1;
    }
    /// <summary>
    /// Shared by every call of both time methods; each call replaces the previous request and
    /// parsed reply.
    /// </summary>
    static WWW www;
    static WebTime webtime;
    /// <summary>
    /// 获取网络时间
    /// </summary>
    /// <returns></returns> 
    public static DateTime getCurrTime()
    {
        www = new WWW("http://quan.suning.com/getSysTime.do");//苏宁网络时间服务器
        // Spins on the calling thread until the request finishes, so the caller is blocked for the
        // whole round trip.
        while (!www.isDone) { }//如果返回数据没有完全获取，程序就在这里进行等待
        // A reply longer than 200 characters is taken as a page rather than the small JSON time
        // record, and the header fallback is used instead.
        if (www.text.Length <= 200)//如果返回的数据包含网页信息那么就是不正确的 
        {
            webtime = JsonUtility.FromJson<WebTime>(www.text);
            Debug.Log("当前时间" + webtime.sysTime2);
            return Convert.ToDateTime(webtime.sysTime2);//转换为标准时间
        }
        var www2 = new WWW("https://www.baidu.com"); 
        while (!www2.isDone) { }
        if (www2.isDone && string.IsNullOrEmpty(www2.error))
        {
            Dictionary<string, string> headers = www2.responseHeaders;
            string HeadKey = "DATE";
            string Value = null;
            if (headers != null && headers.ContainsKey(HeadKey))
            {
                headers.TryGetValue(HeadKey, out Value);
            }

            if (Value == null)
            {
                Debug.Log("DATE is null");
                return DateTime.Now;
            }
            Debug.Log("走的 下面");
            return GMT2Local(Value);
        }
        return System.DateTime.Now;
    }

    /// <summary>
    /// 获取网络时间 
    /// </summary>
    /// <returns></returns> 
    public IEnumerator GetCurrtime(System.Action<DateTime> action = null)
    {
        var currtime = System.DateTime.Now;
        www = new WWW("http://quan.suning.com/getSysTime.do");//苏宁网络时间服务器
        // Yields one frame per check, so unlike getCurrTime the caller keeps running while the
        // request completes.
        while (!www.isDone) { yield return null; }//如果返回数据没有完全获取，程序就在这里进行等待
        // Any failure to parse the time service's reply drops into the catch, which sets the
        // device clock as the value to use if the header fallback also fails.
        try
        {
            webtime = JsonUtility.FromJson<WebTime>(www.text);
            currtime = Convert.ToDateTime(webtime.sysTime2);//转换为标准时间
            action?.Invoke(currtime);
            yield break;
        }
        catch (System.Exception e)
        {
            Console.WriteLine(e);
            currtime = System.DateTime.Now;
        }

        var www2 = new UnityWebRequest("https://www.baidu.com");
        // The fallback request gives up after 2 seconds; on failure or error currtime keeps the
        // device clock set in the catch.
        www2.timeout = 2;
        yield return www2.SendWebRequest();
        if (www2.isDone && string.IsNullOrEmpty(www2.error))
        {
            Dictionary<string, string> headers = www2.GetResponseHeaders();
            string HeadKey = "DATE";
            string Value = null;
            if (headers != null && headers.ContainsKey(HeadKey))
            {
                headers.TryGetValue(HeadKey, out Value);
            }

            if (Value == null)
            {
                Debug.Log("DATE is null");
                currtime = DateTime.Now;
                www2.Dispose();
                action?.Invoke(currtime);
                yield break;
            }
            Debug.Log(" 的 北京时间：" + GMT2Local(Value));
            Debug.Log("走的 下面");
            currtime = GMT2Local(Value);
        }


        www2.Dispose();
        action?.Invoke(currtime);
    }

    /// <summary>
    /// 程序离线
    /// </summary>
    public void Off() {
        // The offline stamp is saved only once the network time arrives; if the coroutine never
        // completes, the earlier stamp stays saved.
        StartCoroutine(GetCurrtime((d) => { OffTime.offtime = d.ToString();JsonTool.Save(OffTime); }));
    }

    /// <summary>
    /// 判断是否为同一天
    /// </summary>
    /// <returns></returns>
    public void IsSameDate(System.Action<bool> action) {
        Debug.Log("上次登入时间" + OffTime.UpLogintime);
        if (!string.IsNullOrEmpty(OffTime.UpLogintime))
        {
            StartCoroutine(GetCurrtime((d) =>
            {
                // Only year, month and day are compared, so two times on the same calendar date
                // match whatever their hour.
                action?.Invoke(d.Year == Convert.ToDateTime(OffTime.UpLogintime).Year && d.Month == Convert.ToDateTime(OffTime.UpLogintime).Month && d.Day == Convert.ToDateTime(OffTime.UpLogintime).Day);
            }));

        }
        else
            action?.Invoke(false);
    }
    /// <summary>
    /// 记录最后登入时间
    /// </summary>
    public void SetUpLogintime() {
        // Passes the static overload below as the callback, so the fetched time goes through the
        // same save path as a direct call.
        StartCoroutine(UnityDoDesSingle<OffLineTimer>.Get.GetCurrtime(SetUpLogintime));
    }
    public static void SetUpLogintime(DateTime time)
    {
        OffTime.UpLogintime = time.ToString();
        JsonTool.Save(OffTime);
    }

    /// <summary>
    /// 读取上次登入时间
    /// </summary>
    public static string GetUpLogintime()
    {
        return OffTime.UpLogintime;
    }


    public static DateTime GMT2Local(string gmt)
    {
        DateTime dt = DateTime.MinValue;
        try
        {
            string pattern = "";
            // A string with a numeric offset has GMT removed and is read with a zzz offset
            // pattern; one containing GMT uses the literal-GMT pattern; anything else goes to
            // Convert.ToDateTime.
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", "");
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            if (pattern != "")
            {
                // AdjustToUniversal yields a UTC value that ToLocalTime then moves into the
                // device's zone.
                dt = DateTime.ParseExact(gmt, pattern, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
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
        // Any parse failure is swallowed and DateTime.MinValue is returned.
        return dt;
    }
}
