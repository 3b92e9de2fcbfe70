using UnityEngine;

/// <summary>
/// 游可赢(Klevin)激励视频. The loading scene calls Init and only the unused
/// AdManager.realShowReward asks it for an ad; this build loads none from Klevin.
/// </summary>
public class KlevinManager
{
    public static void Init()
    {
        Debug.Log("Klevin初始化:" + AdConfig.Klevin.AppId);
    }

    public static bool ShowRewardVideoAd()
    {
        Debug.Log("Klevin激励视频未加载:" + AdConfig.Klevin.RewardVideoPosId);
        return false;
    }
}
