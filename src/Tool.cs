/*
 * Static helpers: an Android bridge through the cached current activity, a tweened number counter,
 * delay coroutines, currency and time formatting, and a local timestamp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;
using System.Reflection;

public static class Tool
{
    /// <summary>
    /// Filled on the first GetActivity call and reused, so every Android call below goes through
    /// the same activity object.
    /// </summary>
    private static AndroidJavaObject activity;

    internal static AndroidJavaObject GetActivity()
    {
        if (activity == null)
        {
            AndroidJavaClass up = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = up.GetStatic<AndroidJavaObject>("currentActivity");
        }

        return activity;
    }

    /// <summary>
    /// 数字转字符
    /// </summary>
    public static float NumWalk(ref float num, Text _text, float end, float time, Slider slider = null, Action action = null)
    {
        // Tweens from num to end and writes each value floored, so num 0, end 5 and time 1 count
        // the text 0, 1 … 5 over one second.
        DOTween.To(a =>
        {
            float newnum = Mathf.Floor(a);
            _text.text = newnum.ToString("0"); ;
            if (slider != null)
            {
                slider.value = newnum;
            }
        }, num, end, time).OnComplete(() =>
    {
        action?.Invoke();
    });
        // num is set to end right away, before the tween finishes, so the caller's stored value is
        // already final while the text is still counting.
        num = end;
        return end;
    }
    /// <summary>
    /// These coroutines only run when started by a MonoBehaviour through StartCoroutine.
    /// </summary>
    public static IEnumerator DelayedOpenGo(GameObject go, float delayedtime)
    {
        yield return new WaitForSeconds(delayedtime);
        go.SetActive(true);
    }
    public static IEnumerator DelayedAction(Action action, float delayedtime)
    {
        yield return new WaitForSeconds(delayedtime);
        action?.Invoke();
    }
    public static void Zhuanwenjian(string str)
    {
        StringBuilder sb = new StringBuilder();
        // Each line "A,B" becomes a Remark attribute and summary from B followed by member A;
        // lines with fewer than two fields are skipped, and the result is only logged.
        foreach (var item in str.Split('\n'))
        {
            var strs = item.Split(',');
            Debug.Log(strs.Length);
            if (strs.Length < 2) continue;
            sb.AppendLine(string.Format("[Remark(\"{0}\")]\n/// <summary>{1}\n///</summary>\n{2}, ", strs[1], strs[1], strs[0]));
        }
        Debug.Log(sb);
    }

    /// <summary>
    /// 红包转换为RMB
    /// </summary>
    public static float ConvertRMB(float hb)
    {
        // Scales by 0.0001 and floors to two decimals: 12345 becomes 1.2345, then 123.45, floored
        // to 123, giving 1.23.
        return float.Parse((Mathf.Floor((float)(hb * 0.0001) * 100) / 100 * 1000 / 1000).ToString());
    }
    /// <summary>
    /// 时间的转换
    /// </summary>
    /// <param name="num">时间戳</param>
    public static string TimeConversion(float num)
    {
        // Minutes are not padded and seconds are: 125 gives "2:05".
        return string.Format("{0}:{1}", (int)(num / 60), (num % 60).ToString("00"));
    }

    /// <summary>
    /// 获取手机已安装应用数量
    /// </summary>
    public static int GetAppSumNum()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.solrezo.install.GetAppTool");

        // Static calls on a Java helper class, passing the activity; these work only on an Android
        // device with that class present.
        return javaClass.CallStatic<int>("GetAllAppNum", GetActivity());
    }
    /// <summary>
    /// 获取设备号
    /// </summary>
    public static string GetAppDevice_id()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.solrezo.install.GetAppTool");

        return javaClass.CallStatic<string>("GetDevice_id", GetActivity());
    }
    /// <summary>
    /// 获取渠道名称
    /// </summary>
    public static string GetChannelName()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        string channelName = javaClass.CallStatic<string>("GetchannelName", GetActivity());
        // An empty or null channel is replaced by a fixed fallback label so callers always get
        // text.
        if (string.IsNullOrEmpty(channelName)) channelName = "无渠道";
        return channelName;
    }
    public static void GameStartInitAttributeRun()
    {
        // Scans the caller's assembly; GetMethods returns public methods only, and matching method
        // names are only logged, never invoked.
        Assembly assembly = Assembly.GetCallingAssembly();
        var types = assembly.GetTypes();
        foreach (var item in types)
        {
            var mehods = item.GetMethods();
            foreach (var method in mehods)
            {
                var attr = method.GetCustomAttribute<GameStartInitAttribute>();
                if (attr != null)
                {
                    Debug.Log(method.Name);
                }
            }
        }
    }
    public static string getOAID()
    {
        // These call methods on the activity object itself, so the Android activity must define
        // them.
        return GetActivity().Call<string>("getOaid");
    }
    public static string getAndroidID()
    {
        return GetActivity().Call<string>("getAndroidID");
    }
    public static string getIMEI()
    {
        return GetActivity().Call<string>("getIMEI");
    }
    /// <summary>
    /// 获取当前时间戳
    /// 1970-1-1 0:0:0
    /// </summary>
    public static double GetTimeStamp()
    {
        // The Unix epoch is converted to local time and subtracted from local now, giving
        // fractional seconds.
        DateTime startime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (System.DateTime.Now - startime).TotalSeconds;
    }
}
