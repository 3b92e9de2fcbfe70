// Stands in for the WN ad SDK's Java classes (com.wannuosili.sdk: WNAdSdk, WNAdConfig and
// WNAdSlot with their Builders, WNAdManager, WNRewardVideoAd). A load fills the slot at once and
// hands the ad to the load listener; a shown reward video reports show, completion, reward and
// close to its InteractionListener.
using UnityEngine;

namespace com.wannuosili.sdk
{
    public class WNAdSdk
    {
        static WNAdConfig config;
        static WNAdManager adManager = new WNAdManager();

        static WNAdSdk()
        {
            Host.OnReset += () => { config = null; };
        }

        public static void init(WNAdConfig adConfig)
        {
            config = adConfig;
            Debug.Log("[WN] init appId=" + adConfig.appId);
        }

        public static WNAdManager getAdManager()
        {
            return adManager;
        }

        internal static bool IsInit
        {
            get { return config != null; }
        }
    }

    public class WNAdConfig
    {
        internal string appId;
        internal object context;

        public class Builder
        {
            WNAdConfig config = new WNAdConfig();

            public Builder setAppId(string appId)
            {
                config.appId = appId;
                return this;
            }

            public Builder setContext(object context)
            {
                config.context = context;
                return this;
            }

            public WNAdConfig build()
            {
                return config;
            }
        }
    }

    public class WNAdSlot
    {
        internal string slotId;
        internal int orientation;

        public class Builder
        {
            WNAdSlot slot = new WNAdSlot();

            public Builder setSlotId(string slotId)
            {
                slot.slotId = slotId;
                return this;
            }

            public Builder setOrientation(int orientation)
            {
                slot.orientation = orientation;
                return this;
            }

            public WNAdSlot build()
            {
                return slot;
            }
        }
    }

    public class WNAdManager
    {
        /// <summary>
        /// The listener is a WNAdManager$RewardVideoAdListener: onLoad(ad) or onError(code, message).
        /// </summary>
        public void loadRewardVideoAd(WNAdSlot slot, AndroidJavaProxy listener)
        {
            if (!WNAdSdk.IsInit)
            {
                listener.Invoke("onError", new object[] { -1, "sdk not init" });
                return;
            }
            Debug.Log("[WN] reward video loaded " + slot.slotId);
            listener.Invoke("onLoad", new object[] { new WNRewardVideoAd(slot.slotId) });
        }
    }

    public class WNRewardVideoAd
    {
        // The ads of this stand-in open a landing page (type 4); 5 would be a download ad.
        const int InteractionType = 4;

        string slotId;
        bool shown;
        AndroidJavaProxy interactionListener;

        internal WNRewardVideoAd(string slotId)
        {
            this.slotId = slotId;
        }

        public int getType()
        {
            return InteractionType;
        }

        public void setInteractionListener(AndroidJavaProxy listener)
        {
            interactionListener = listener;
        }

        public void showRewardVideoAd(object activity)
        {
            if (shown)
            {
                Debug.Log("[WN] reward video already shown " + slotId);
                return;
            }
            shown = true;
            Debug.Log("[WN] reward video shown " + slotId);
            if (interactionListener == null)
            {
                return;
            }
            interactionListener.Invoke("onAdShow", new object[0]);
            interactionListener.Invoke("onVideoComplete", new object[0]);
            interactionListener.Invoke("onRewardVerify", new object[] { true, 1, "reward" });
            interactionListener.Invoke("onAdClose", new object[0]);
        }
    }
}
