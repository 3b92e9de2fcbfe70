/// <summary>
/// Wraps a Java rewarded-video ad object and receives its callbacks through JNI proxies.
/// WNRewardVideoAd forwards listener registration and the show request to the Java object, and
/// skips every call when that object is null. InteractionListener reacts to the first click by
/// recording platform 1 for the download task and sending a start event. On reward verification it
/// grants the reward through AdManager, closes it and requests the next ad load, while
/// WNAdDownloadListener only logs download progress.
/// </summary>
public sealed class WNRewardVideoAd : System.IDisposable
{
    private UnityEngine.AndroidJavaObject ad; //激励视频AD对象


    public void Dispose()
    {
    }
    public WNRewardVideoAd(UnityEngine.AndroidJavaObject ad)
    {
        this.ad = ad;
    }
    

    public void SetInteractionListener(InteractionListener Listener)
    {
        if(ad!=null)
        {
            // When getType reports 5, a download listener is attached before the interaction
            // listener.
            if(GetType()==5)
            SetDownloadListener(new WNAdDownloadListener());
             ad.Call("setInteractionListener", Listener);

        }
    }
    public void ShowRewardVideoAd(UnityEngine.AndroidJavaObject Activity)
    {
        if (ad != null)
        {

            ad.Call("showRewardVideoAd", Activity);
        }
    }
    public void SetDownloadListener(WNAdDownloadListener wNAdDownload)
    {
        if (ad != null)
        {

            ad.Call("setDownloadListener", wNAdDownload);
        }
    }
    public int GetType()
    {
        if (ad != null)
        {

         return ad.Call<int>("getType");
        }
        // -1 stands for no wrapped ad object.
        return -1;
    }

}


public sealed class InteractionListener : UnityEngine.AndroidJavaProxy
{
    public InteractionListener() : base("com.wannuosili.sdk.WNRewardVideoAd$InteractionListener") { }
    public void onAdShow()
    {
       

    }
    int clickCount=0;
    int ClickCount
    {
        get
        {
            return clickCount;
        }
        set
        {
            clickCount = value;
            // Only the first click per listener instance records the platform and the event; later
            // clicks only increase the count.
            if(clickCount==1)
            {
                UnityDoDesSingle<DownLoadTaskTool>.Get.StartTaskPlatform = 1;
                UnityDoDesSingle<StatisticsManager>.Get.SendEvent(StatisticsConfig.EventId.StartDownLoadSOLNENEXTaskNum);
            }
           

        }
    }

    public void onAdClick()
    {
        UnityEngine.Debug.Log("优量宝点击广告了 ");
        ClickCount++;
      

    }

    public void onAdClose()
    {
    }

    public void onVideoComplete()
    {
      

    }


    public void onRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
    {
        // isBeReawrd is cleared both before and after GetReward; the reward is granted only when
        // rewardVerify is true, but the close and the reload run either way.
        UnityDoDesSingle<AdManager>.Get.isBeReawrd = false;
        if (rewardVerify)
        {
            UnityDoDesSingle<AdManager>.Get.GetReward(1);
        }
        UnityDoDesSingle<AdManager>.Get.isBeReawrd = false;
        UnityDoDesSingle<AdManager>.Get.Close();
        UnityDoDesSingle<SolnenexAdManager>.Get.LoadRewardVideoAd(false);
    }
}
public class WNAdDownloadListener : UnityEngine.AndroidJavaProxy
{
    public WNAdDownloadListener() : base("com.wannuosili.sdk.WNAdDownloadListener") { }
    public void onDownloadStarted(long totalBytes, string fileName, string appName)
    {
        UnityEngine.Debug.Log("开始下载--fileName:" + fileName + "---appName:" + appName);
        
    }

    public void onDownloadFinished(long totalBytes, string fileName, string appName)
    {
        UnityEngine.Debug.Log("结束--fileName:" + fileName + "---appName:" + appName);
    }

    public void onDownloadFailed(string fileName, string appName)
    {
        UnityEngine.Debug.Log("下载报错--fileName:" + fileName + "---appName:" + appName);
    }
   
}
