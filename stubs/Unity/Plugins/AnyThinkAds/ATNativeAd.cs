// Stands in for the AnyThinkAds (TopOn) native (feed) ad API (AnyThinkAds.Api.ATNativeAd and
// ATNativeAdView): a load makes an ad ready at once; renderAdToScene shows the ready ad in the
// view, cleanAdView takes it away.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATNativeAdView
    {
        internal string shownPlacementId;
    }

    public class ATNativeAd
    {
        public static ATNativeAd Instance { get; private set; } = new ATNativeAd();

        static ATNativeAd()
        {
            Host.OnReset += () => { Instance = new ATNativeAd(); };
        }

        HashSet<string> readyAds = new HashSet<string>();

        public void loadNativeAd(string placementId, Dictionary<string, object> extra)
        {
            readyAds.Add(placementId);
            Debug.Log("[TopOn] native ad loaded: " + placementId);
        }

        public bool hasAdReady(string placementId)
        {
            return readyAds.Contains(placementId);
        }

        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (!readyAds.Remove(placementId))
            {
                Debug.Log("[TopOn] native ad not ready: " + placementId);
                return;
            }
            view.shownPlacementId = placementId;
            Debug.Log("[TopOn] native ad shown: " + placementId);
        }

        public void cleanAdView(string placementId, ATNativeAdView view)
        {
            if (view.shownPlacementId == placementId)
            {
                view.shownPlacementId = null;
                Debug.Log("[TopOn] native ad removed: " + placementId);
            }
        }
    }
}
