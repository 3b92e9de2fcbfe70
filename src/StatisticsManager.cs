/*
 * Wraps the Umeng analytics calls. Init starts the SDK with the app key and channel name.
 * SetEventId stores an event that the parameterless SendEvent reports later, while the other
 * methods report ad, splash and level events directly.
 */
using UnityEngine;

public class StatisticsManager : UnityDoDesSingle<StatisticsManager>
{

    bool isInit=false;

    public StatisticsConfig.EventId EventId;

    /// <summary>
    /// Read again from Tool on every access.
    /// </summary>
    private string channelName => Tool.GetChannelName();
    public void Init(float delayTime = 0.1f)
    {
        
        Debug.Log("友盟渠道名字："+ channelName+"----初始化完成了---------------");
        Umeng.Analytics.StartWithAppKeyAndChannelId(StatisticsConfig.AppId, channelName);

    }
   
    public void SetEventId(StatisticsConfig.EventId eventId)
    {
        EventId = StatisticsConfig.EventId.Empty;
        EventId = eventId;

    }

    public void SendEvent()
    {
        // The log shows the enum's Remark text, or its name when it has none, but the event is
        // sent under the enum name.
        Debug.Log("发送了友盟统计消息：" + EventId.GetRemark());
        Umeng.Analytics.Event(EventId.ToString());
    }

    public void SendEvent(StatisticsConfig.EventId eventId)
    {
       
        Debug.Log("发送了友盟统计消息：" + eventId.GetRemark());
        Umeng.Analytics.Event(eventId.ToString());

    }


    /// <summary>
    /// 看广告奖励额次数
    /// </summary>
    public void SendAdEvent(string adP="")
    {
      
            Debug.Log("友盟---看广告了");
            // adP goes along with the event and defaults to empty.
            Umeng.Analytics.Event("RewardedVideo", adP);
      
    }

    /// <summary>
    /// 请求广告的次数
    /// </summary>
    public void RequestAdEvent(string adP = "")
    {
     
            Debug.Log("友盟---请求广告了");
            Umeng.Analytics.Event("RequestRewardedVideo", adP);
       
    }

    /// <summary>
    /// 开屏视频
    /// </summary>
    public void SendSceneAdEvent()
    {

        Debug.Log("友盟---开屏视频");
        Umeng.Analytics.Event("FullScreenVideo");

    }


    /// <summary>
    /// 关卡在此章节中的通关次数
    /// </summary>
    /// <param name="level"></param>
    public void StartLevel(int level)
    {
        Umeng.GA.StartLevel(LevelToString(level));
    }
    public void FinishLevel(int level)
    {
        Umeng.GA.FinishLevel(LevelToString(level));

        Debug.Log("UMeng---关卡 胜利---" + LevelToString(level));

    }
    public void FailLevel(int level)
    {
        Umeng.GA.FailLevel(LevelToString(level));

    }

    /// <summary>
    /// All levels above 200 report as "200", so 250 gives "200" while 37 gives "37".
    /// </summary>
    string LevelToString(int level)
    {

        if (level > 200)
        {
            return "200";
        }
        return level.ToString();
    }
}
