using UnityEngine;

/// <summary>
/// 穿山甲(CSJ)广告。The CSJ SDK runs on the Android side, so every ad goes through a method of
/// the Unity activity; the activity answers a watched reward video with UnitySendMessage to
/// this object's OnRewardVerify.
/// </summary>
public class CsjAdManager : UnityDoDesSingle<CsjAdManager>
{
    /// <summary>
    /// 获取U3d主activity
    /// </summary>
    public AndroidJavaObject GetActivity()
    {
        return Tool.GetActivity();
    }

    /// <summary>
    /// 初始化穿山甲，并预加载激励视频
    /// </summary>
    public void InitAd()
    {
        GetActivity().Call("CsjInit", AdConfig.Csj.AppId);
        LoadRewardVideoAd();
    }

    void LoadRewardVideoAd()
    {
        GetActivity().Call("CsjLoadRewardVideoAd", AdConfig.Csj.RewardVideoPosId);
    }

    /// <summary>
    /// When no ad is ready this starts a load and returns false, so the caller has to try again
    /// later.
    /// </summary>
    public bool ShowExpressRewardAd()
    {
        return ShowRewardVideo("CsjShowRewardVideoAd");
    }

    /// <summary>
    /// 下载任务直接展示激励视频: the app-download video of the download task.
    /// </summary>
    public void DirectShowRewardVideoAd()
    {
        ShowRewardVideo("CsjShowDownloadRewardVideoAd");
    }

    bool ShowRewardVideo(string showMethod)
    {
        if (GetActivity().Call<bool>("CsjIsRewardVideoAdReady"))
        {
            GetActivity().Call(showMethod, gameObject.name, "OnRewardVerify");
            return true;
        }
        LoadRewardVideoAd();
        return false;
    }

    /// <summary>
    /// 插屏
    /// </summary>
    public void ShowExpressInterstitialAd()
    {
        GetActivity().Call("CsjShowInterstitialAd", AdConfig.Csj.InterstitialPosId);
    }

    /// <summary>
    /// 信息流
    /// </summary>
    public void ShowExpressFeedAd()
    {
        GetActivity().Call("CsjShowFeedAd", AdConfig.Csj.FeedAdPosId);
    }

    public void DisFeedAd()
    {
        GetActivity().Call("CsjDisFeedAd");
    }

    /// <summary>
    /// The activity calls this through UnitySendMessage when a reward video has been watched.
    /// The next ad is loaded first, then the reward is given as in the TopOn close callback.
    /// </summary>
    public void OnRewardVerify(string posId)
    {
        Debug.Log("穿山甲激励视频奖励回调:" + posId);
        LoadRewardVideoAd();
        AdManager.Get.GetReward(0);
        AdManager.Get.isBeReawrd = false;
        AdManager.Get.Close();
    }
}
