using UnityEngine;

/// <summary>
/// 优量汇(GDT)激励视频. Only the unused AdManager.realShowReward asks it for an ad, and this build
/// loads none from GDT directly (its ads come through TopOn), so there is never one to show.
/// </summary>
public class YlhAdManager
{
    public static bool ShowReweadVideoAd()
    {
        Debug.Log("优量汇激励视频未加载:" + AdConfig.Ylh.RewardVideoPosId);
        return false;
    }
}
