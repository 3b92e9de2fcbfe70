// Stands in for the AnyThinkAds (TopOn) interstitial API (AnyThinkAds.Api.ATInterstitialAd): a
// load fills the placement at once; the game shows no TopOn interstitial.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATInterstitialAd
    {
        public static ATInterstitialAd Instance { get; } = new ATInterstitialAd();

        public void loadInterstitialAd(string placementId, Dictionary<string, object> extra)
        {
            Debug.Log("[TopOn] interstitial loaded: " + placementId);
        }
    }
}
