// Stands in for the AnyThinkAds (TopOn) rewarded-video API (AnyThinkAds.Api.ATRewardedVideo and
// its listener interface). A load makes an ad ready at once and tells the listener; showAd plays
// the ready ad at once and reports start, reward, end and close to the listener.
using System.Collections.Generic;
using AnyThinkAds.ThirdParty.MiniJSON;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        // Every load is filled by one ad source: 优量汇 (network firm 8) at this eCPM.
        const int NetworkFirmId = 8;
        const string AdsourceId = "ylh_reward_video";
        const double AdsourcePrice = 25.6;

        public static ATRewardedVideo Instance { get; private set; } = new ATRewardedVideo();

        static ATRewardedVideo()
        {
            Host.OnReset += () => { Instance = new ATRewardedVideo(); };
        }

        ATRewardedVideoListener listener;
        Dictionary<string, ATCallbackInfo> readyAds = new Dictionary<string, ATCallbackInfo>();

        public void setListener(ATRewardedVideoListener listener)
        {
            this.listener = listener;
        }

        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            readyAds[placementId] = new ATCallbackInfo(NetworkFirmId, AdsourceId, AdsourcePrice);
            Debug.Log("[TopOn] rewarded video loaded: " + placementId);
            if (listener != null)
            {
                listener.onRewardedVideoAdLoaded(placementId);
            }
        }

        public bool hasAdReady(string placementId)
        {
            return readyAds.ContainsKey(placementId);
        }

        /// <summary>
        /// {"isLoading":false,"isReady":..}, with "adInfo" (the ready ad's info as a JSON string)
        /// when an ad is ready.
        /// </summary>
        public string checkAdStatus(string placementId)
        {
            Dictionary<string, object> status = new Dictionary<string, object>
            {
                { "isLoading", false },
                { "isReady", readyAds.ContainsKey(placementId) }
            };
            ATCallbackInfo info;
            if (readyAds.TryGetValue(placementId, out info))
            {
                status["adInfo"] = Json.Serialize(info.toDictionary());
            }
            return Json.Serialize(status);
        }

        public void showAd(string placementId, Dictionary<string, string> showCustomExtra)
        {
            // The listener is kept, because the close callback may install a new one.
            ATRewardedVideoListener shown = listener;
            ATCallbackInfo info;
            if (!readyAds.TryGetValue(placementId, out info))
            {
                Debug.Log("[TopOn] rewarded video not ready: " + placementId);
                if (shown != null)
                {
                    shown.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready");
                }
                return;
            }
            readyAds.Remove(placementId);
            Debug.Log("[TopOn] rewarded video shown: " + placementId + " " + Json.Serialize(showCustomExtra));
            if (shown == null)
            {
                return;
            }
            shown.onRewardedVideoAdPlayStart(placementId, info);
            shown.onReward(placementId, info);
            shown.onRewardedVideoAdPlayEnd(placementId, info);
            shown.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}
