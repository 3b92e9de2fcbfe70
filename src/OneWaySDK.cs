using UnityEngine;

/// <summary>
/// OneWay激励视频. The unused AdManager.realShowReward and the download task ask it for an ad;
/// this build loads none from OneWay, so there is never one to show.
/// </summary>
public class OneWaySDK
{
    public static bool showRewardedAd()
    {
        Debug.Log("OneWay激励视频未加载:" + AdConfig.OneWay.RewardVideoPosId);
        return false;
    }

    /// <summary>
    /// 下载任务直接展示激励视频
    /// </summary>
    public static void DirectShowRewardVideoAd()
    {
        showRewardedAd();
    }
}
