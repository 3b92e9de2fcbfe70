using UnityEngine;

/// <summary>
/// SigMob激励视频. Only the unused AdManager.realShowReward asks it for an ad, and this build loads
/// none from SigMob, so there is never one to show.
/// </summary>
public class SigMobAdManager : UnityDoDesSingle<SigMobAdManager>
{
    public bool ShowRewardVideoAd()
    {
        Debug.Log("SigMob激励视频未加载:" + AdConfig.SigMob.RewardVideoPosId);
        return false;
    }
}
