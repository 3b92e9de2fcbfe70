/*
 * Calls Java methods on the Unity player's current Android activity to initialise the SDK and
 * report registration and purchase events; it works only in the Android player.
 */
using UnityEngine;

public class RangersAppLog
{
    private static AndroidJavaObject activity;
    /// <summary>
    /// 获取U3d主activity
    /// </summary>
    /// <returns></returns>
    public static AndroidJavaObject GetActivity()
    {
        // The activity is looked up once and cached for all later calls.
        if (activity == null)
        {
            AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jcls.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }

    /// <summary>
    /// 初始化RangersAppLog (使用前先进行初始化,可提前5秒调用Init方法)
    /// </summary>
    public static void Init(string id,string packgename)
    {
        GetActivity().Call("initRangersA", id, packgename);
    }

    /// <summary>
    /// 动作事件上报,激活后加1
    /// </summary>
    public static void EventRegister()
    {
        GetActivity().Call("EventRegister", "wechat", true);
    }
    /// <summary>
    /// 动作事件上报,激活后加1
    /// </summary>
    public static void EventPurchase()
    {
        // Every argument is fixed, so each call reports the same purchase.
        GetActivity().Call("EventPurchase", "gift","flower","008",1,"wechat","¥",true,1);
    }
}
