using UnityEngine;

/// <summary>
/// Keeps the eCPM that the bidding platforms report and shows the rewarded video of the best one
/// that has an ad. TopOn is the platform that reports a price (through SetAtEcpm).
/// </summary>
public class EcpmRewardedManager : UnityDoDesSingle<EcpmRewardedManager>
{
    private double atEcpm;

    /// <summary>
    /// Runs after ATSDKManager.Init, so the first price is read from the loaded TopOn ad.
    /// </summary>
    public void InitAllPlatform()
    {
        RefreshEcpm();
    }

    /// <summary>
    /// Reads the price again; 0 when no ad is ready (GetEcpm then starts a load).
    /// </summary>
    public void RefreshEcpm()
    {
        SetAtEcpm(ATSDKManager.Get.GetEcpm());
    }

    public void SetAtEcpm(double ecpm)
    {
        atEcpm = ecpm;
        Debug.Log("Ecpm---TopOn ecpm---" + ecpm);
    }

    /// <summary>
    /// False when no platform has a priced ad to show.
    /// </summary>
    public bool ShowEcpmRewarded()
    {
        if (atEcpm <= 0)
        {
            return false;
        }
        Debug.Log("Ecpm---展示TopOn---" + atEcpm);
        return ATSDKManager.Get.ShowRewardVideoAd();
    }
}
