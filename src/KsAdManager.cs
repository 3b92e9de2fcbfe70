using UnityEngine;

/// <summary>
/// 快手(Kuaishou)激励视频. Only the unused AdManager.realShowReward asks it for an ad, and this
/// build loads none from Kuaishou, so there is never one to show.
/// </summary>
public class KsAdManager : UnityDoDesSingle<KsAdManager>
{
    public bool ShowReweadVideoAd()
    {
        Debug.Log("快手激励视频未加载:" + AdConfig.Ks.RewardVideoPosId);
        return false;
    }
}
