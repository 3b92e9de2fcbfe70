using UnityEngine;

/// <summary>
/// 至少媒体(Solnenex)激励视频, on the WN SDK (com.wannuosili.sdk) through the WNAdConfig, WNAdSlot
/// and WNRewardVideoAd wrappers. A watched video is rewarded by InteractionListener.onRewardVerify.
/// </summary>
public class SolnenexAdManager : UnityDoDesSingle<SolnenexAdManager>
{
    private WNRewardVideoAd rewardVideoAd;

    /// <summary>
    /// 获取U3d主activity
    /// </summary>
    public static AndroidJavaObject GetActivity()
    {
        return Tool.GetActivity();
    }

    /// <summary>
    /// The SDK is initialised and the first video loaded when the manager is created.
    /// </summary>
    void Awake()
    {
        WNAdConfig config = new WNAdConfig.Builder().SetAppId(AdConfig.Solnenex.AppId).SetContext(GetActivity()).Build();
        new AndroidJavaClass("com.wannuosili.sdk.WNAdSdk").CallStatic("init", config.Handle);
        LoadRewardVideoAd(false);
    }

    /// <summary>
    /// Loads a video; with isShow it is shown as soon as it has loaded.
    /// </summary>
    public void LoadRewardVideoAd(bool isShow)
    {
        WNAdSlot adSlot = new WNAdSlot.Builder().SetSlotId(AdConfig.Solnenex.RewardVideoPosId).SetOrientation(1).Build();
        AndroidJavaObject adManager = new AndroidJavaClass("com.wannuosili.sdk.WNAdSdk").CallStatic<AndroidJavaObject>("getAdManager");
        adManager.Call("loadRewardVideoAd", adSlot.Handle, new RewardVideoAdListener(this, isShow));
    }

    /// <summary>
    /// When no video is loaded this starts a load and returns false.
    /// </summary>
    public bool ShowRewardVideoAd()
    {
        if (rewardVideoAd == null)
        {
            LoadRewardVideoAd(false);
            return false;
        }
        // The field is cleared before the show, because the reward callback loads the next video.
        WNRewardVideoAd ad = rewardVideoAd;
        rewardVideoAd = null;
        ad.SetInteractionListener(new InteractionListener());
        ad.ShowRewardVideoAd(GetActivity());
        return true;
    }

    /// <summary>
    /// 下载任务直接展示激励视频：shows the loaded video, or loads one and shows it when it arrives.
    /// </summary>
    public void DirectShowRewardVideoAd()
    {
        if (rewardVideoAd == null)
        {
            LoadRewardVideoAd(true);
            return;
        }
        ShowRewardVideoAd();
    }

    private sealed class RewardVideoAdListener : AndroidJavaProxy
    {
        SolnenexAdManager manager;
        bool isShow;

        public RewardVideoAdListener(SolnenexAdManager manager, bool isShow) : base("com.wannuosili.sdk.WNAdManager$RewardVideoAdListener")
        {
            this.manager = manager;
            this.isShow = isShow;
        }

        public void onLoad(AndroidJavaObject ad)
        {
            Debug.Log("优量宝激励视频加载完成");
            manager.rewardVideoAd = new WNRewardVideoAd(ad);
            if (isShow)
            {
                manager.ShowRewardVideoAd();
            }
        }

        public void onError(int code, string message)
        {
            Debug.Log("优量宝激励视频加载失败:" + code + "---" + message);
        }
    }
}
