/*
 * Refreshes the child turntable's awards on each open, then shows an interstitial ad after a delay
 * of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckTurntableCanvas : BaseUI
{
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        transform.GetComponentInChildren<LuckyTruntableControllerScript>().RefreshAward();
        StartCoroutine(Tool.DelayedAction(() => {
            UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd();

        }, 1));
    }
}
