/*
 * Wraps the AnyThink (TopOn) SDK for rewarded video, interstitial and native ads. Init starts the
 * SDK and builds one scene object per format, and each scene constructor starts a load, so Init
 * must run before any show call. On the rewarded path, loadVideo resolves a placement id, installs
 * a fresh listener and loads, and showVideo records the start time in kaiTime. The listener's
 * close callback then reloads and decides on the reward, using either that elapsed time or a flag
 * set by onReward or onRewardedVideoAdPlayEnd. Placement ids are static fields, so all instances
 * of a scene class share them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AnyThinkAds.ThirdParty.MiniJSON;

public class ATSDKManager : UnityDoDesSingle<ATSDKManager>
{
    /// <summary>
    /// Maps a callback's network firm id to the label that the show and click callbacks send to the
    /// Java activity. The ids 8, 15 and 28 give YLH, CSJ and KUAISHOU. Any other id gives an empty
    /// string, and those callbacks take that to mean nothing is sent.
    /// </summary>
    public static String GetAdType(int id)
    {
        switch(id)
        {
            case 8:
                return "YLH";
            case 15:
                return "CSJ";
            case 28:
                return "KUAISHOU";
            default:
                return string.Empty;
        }
    }

    public interstitialScenes interstitial;
    public nativeScenes nativeScenes;
    public vidoeScenes vidoeScenes;
    /// <summary>
    /// The SDK is initialized before the scene objects are created, because their constructors
    /// start loads at once.
    /// </summary>
    public void Init()
    {
        AnyThinkAds.Api.ATSDKAPI.initSDK("YOUR_TOPON_APP_ID", "YOUR_TOPON_APP_KEY");
        AnyThinkAds.Api.ATSDKAPI.setLogDebug(true);


        interstitial = new interstitialScenes();
        this.nativeScenes = new nativeScenes();
        this.vidoeScenes = new vidoeScenes();
    }

    /// <summary>
    /// While true, loadVideo replaces the rewarded placement id with one returned by a static Java
    /// method before every load.
    /// </summary>
    public bool TopOnOptimize_SW = true;

    /// <summary>
    /// Returns true only when a ready ad was shown. Otherwise it starts a load and returns false,
    /// so the caller can try again later. The reward itself arrives later, through the listener's
    /// close callback.
    /// </summary>
    public bool ShowRewardVideoAd()
    {
        if (this.vidoeScenes.isReady())
        {
            this.vidoeScenes.showVideo();
            return true;
        }
        this.vidoeScenes.loadVideo();
        return false;
    }

    /// <summary>
    /// Uses the same ready check as ShowRewardVideoAd. It returns the ready ad's price, or starts a
    /// load and returns 0.
    /// </summary>
    public double GetEcpm()
    {
        if (this.vidoeScenes.isReady())
        {
            return vidoeScenes.GetEcpm();
        }
        this.vidoeScenes.loadVideo();
        return 0;
    }
}




public class vidoeScenes
{
    AnyThinkAds.Api.ATRewardedVideo rewardedVideo;
    /// <summary>
    /// Static so that the static GetEcpm and the nested listener can read it without an instance.
    /// The constructor and loadVideo overwrite it.
    /// </summary>
    static string mPlacementId_rewardvideo_all = "YOUR_DEFAULT_REWARDED_PLACEMENT_ID";
    static string showingScenario = "YOUR_SCENARIO_ID";
    static ATCallbackListener callbackListener;


    public vidoeScenes()
    {
        mPlacementId_rewardvideo_all = "YOUR_REWARDED_PLACEMENT_ID";
        this.loadVideo();
    }

    /// <summary>
    /// Runs on construction, when no ad is ready, and after every close. Each call creates a new
    /// listener and sets it on the SDK, so isGetRew starts false for each load.
    /// </summary>
    public void loadVideo()
    {
        if (ATSDKManager.Get.TopOnOptimize_SW)
        {
            // The Java object is disposed right after the id is read.
            AndroidJavaObject sdk = new AndroidJavaObject("com.sntech.x2.SNMediation");
            mPlacementId_rewardvideo_all = sdk.CallStatic<string>("getRewardVideoPlacementId");
            sdk.Dispose();
            Debug.Log("SNMediation获取到的激励id" + mPlacementId_rewardvideo_all);
        }

        callbackListener = new ATCallbackListener();
        Debug.Log("Developer init video....placementId:" + mPlacementId_rewardvideo_all);
        AnyThinkAds.Api.ATRewardedVideo.Instance.setListener(callbackListener);

        System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>{{"UserId", "test_user_id"}};
        AnyThinkAds.Api.ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, dic);
    }
    /// <summary>
    /// Holds the time of the last showVideo call, and the close callback subtracts it from
    /// DateTime.Now to get the watch time. It stays DateTime.MinValue until the first show.
    /// </summary>
    public static DateTime kaiTime = DateTime.MinValue;
    public void showVideo()
    {
        Debug.Log("Developer show video....");
        kaiTime = DateTime.MinValue;
        kaiTime = DateTime.Now;
        System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>{{"Scenario", showingScenario}};
        AnyThinkAds.Api.ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all, dic);
    }


    /// <summary>
    /// Reads the price of the ready ad from the JSON string that checkAdStatus returns. A blank
    /// string, a null adInfo or an exception during that lookup all give 0. The adInfo value is
    /// parsed a second time as JSON after every backslash is removed. For example,
    /// {\"adsource_price\":\"1.5\"} becomes {"adsource_price":"1.5"} and yields 1.5. Parsing with
    /// the invariant culture keeps a dot decimal separator working under any device locale.
    /// </summary>
    public static double GetEcpm()
    {
        double cpm = 0;
        string str = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);
        Debug.Log("Ecpm---获取到的cpm string---" + str);
        if (string.IsNullOrWhiteSpace(str))
        {
            return cpm;
        }

        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(str);
        try
        {
            if (obj["adInfo"] == null)
            {
                return cpm;
            }
        }
        catch (System.Exception e)
        {
            return cpm;
        }

        obj = LitJson.JsonMapper.ToObject(obj["adInfo"].ToString().Replace("\\", ""));
        cpm = double.Parse(obj["adsource_price"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
        Debug.Log("Ecpm---adsource_id--------" + cpm.ToString());
        return cpm;
    }
    public bool isReady()
    {

        // Only this result is returned. The status check below is just logged.
        bool isreay = AnyThinkAds.Api.ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all);
        Debug.Log("Developer isReady video...." + isreay.ToString());

        string str = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);
        Debug.Log("Developer checkAdStatus video...." + str);
        return isreay;
    }


    /// <summary>
    /// Receives the rewarded-ad callbacks. isGetRew records that onReward or
    /// onRewardedVideoAdPlayEnd fired, and the close callback reads it for every firm id other than
    /// 15.
    /// </summary>
    private class ATCallbackListener : AnyThinkAds.Api.ATRewardedVideoListener
    {
        bool isGetRew = false;
        public void onRewardedVideoAdLoaded(string placementId)
        {
            Debug.Log("Developer onRewardedVideoAdLoaded------");
            string str = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);
            Debug.Log("checkAdStatus--------------" + str);

            // After each load, the ready ad's price is handed to EcpmRewardedManager.
            EcpmRewardedManager.Get.SetAtEcpm(GetEcpm());
        }
        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
        }


        public void onRewardedVideoAdPlayStart(string placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayStart------->" + Json.Serialize(callbackInfo.toDictionary()));
            String type = ATSDKManager.GetAdType(callbackInfo.network_firm_id);
            // Only firm ids that GetAdType knows are reported to the Java activity as a show
            // event.
            if (type != string.Empty)
            {
                CsjAdManager.Get.GetActivity().Call("SNCCShow", "YOUR_CSJ_CODE_ID",type, "REWARD_VIDEO");
                Debug.Log("发送了 新的平台的展示消息");
            }
        }
        public void onRewardedVideoAdPlayEnd(string placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayEnd------->" + Json.Serialize(callbackInfo.toDictionary()));
            isGetRew = true;
        }
        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            Debug.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
        }
        /// <summary>
        /// Decides whether the closed ad pays out. It reloads first, so every path, including the
        /// early returns, leaves a new load in flight. For firm id 15 only the watch time counts.
        /// With AdsnyTime at 15 and a close 12 seconds after showVideo, 12 &lt; 15, so a tooltip
        /// appears and nothing is granted. For every other firm only isGetRew counts.
        /// </summary>
        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            float seconds = (float)DateTime.Now.Subtract(kaiTime).TotalSeconds;
            Debug.Log("关闭时 的  时间差" + seconds + "-------------" + callbackInfo.network_firm_id);
            ATSDKManager.Get.vidoeScenes.loadVideo();
            if (callbackInfo.network_firm_id == 15)
            {
                Debug.Log("关闭时 的  时间差是穿山甲" + seconds + "---------" + GameManager.AdsnyTime);
                if (seconds < GameManager.AdsnyTime)
                {
                    Debug.Log("跳出了");
                    Tooltip.ShowTooltip("请完整观看完成激励视频");
                    return;
                }
            }
            else
            {
                if (!isGetRew)
                {
                return;
                }
            }
            Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward + "->" + Json.Serialize(callbackInfo.toDictionary()));
            // This is the single payout path, and isGetRew is reset only here, after the grant.
            AdManager.Get.GetReward(5);
            AdManager.Get.isBeReawrd = false;
            AdManager.Get.Close();
            isGetRew = false;
        }
        public void onRewardedVideoAdPlayClicked(string placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardVideoAdPlayClicked------->" + Json.Serialize(callbackInfo.toDictionary()));

            String type = ATSDKManager.GetAdType(callbackInfo.network_firm_id);
            // Uses the same mapping as the show callback, but sends a click event.
            if (type != string.Empty)
            {
                CsjAdManager.Get.GetActivity().Call("SNCCClick", "YOUR_CSJ_CODE_ID", type, "REWARD_VIDEO");
                Debug.Log("发送了 新的平台的点击消息");
            }
        }
        public void onReward(string placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onReward------->" + Json.Serialize(callbackInfo.toDictionary()));
            // Either this callback or onRewardedVideoAdPlayEnd is enough to let firms other than
            // 15 pay out on close.
            isGetRew = true;
            // Rewarded Success
        }
    }
}

/// <summary>
/// The TopOn interstitial. The constructor preloads one; the game shows its interstitials
/// through CsjAdManager.
/// </summary>
public class interstitialScenes
{
    /// <summary>
    /// Read from AdConfig once, when the class is first used.
    /// </summary>
    static string mPlacementId_interstitial_all = AdConfig.AT.InterstitialPosId;

    public interstitialScenes()
    {
        AnyThinkAds.Api.ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all, new System.Collections.Generic.Dictionary<string, object>());
    }
}

/// <summary>
/// The TopOn native (feed) ad. showNative shows the loaded ad, or starts a load when none is
/// ready; cleanView removes the shown ad and loads the next one.
/// </summary>
public class nativeScenes
{
    /// <summary>
    /// Read from AdConfig once, when the class is first used. It is shared by load, show and clean.
    /// </summary>
    static string mPlacementId_native_all = AdConfig.AT.FeePosId;
    AnyThinkAds.Api.ATNativeAdView nativeAdView;

    public nativeScenes()
    {
        this.loadNative();
    }

    void loadNative()
    {
        AnyThinkAds.Api.ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, new System.Collections.Generic.Dictionary<string, object>());
    }

    public void showNative()
    {
        Debug.Log("Developer show native....");
        if (AnyThinkAds.Api.ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
        {
            // A new view is made for each show, and cleanView needs this reference to remove it.
            nativeAdView = new AnyThinkAds.Api.ATNativeAdView();
            AnyThinkAds.Api.ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, nativeAdView);
            return;
        }
        this.loadNative();
    }

    public void cleanView()
    {
        // Does nothing when no ad is shown, so repeated calls start no extra loads.
        if (nativeAdView != null)
        {
            AnyThinkAds.Api.ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, nativeAdView);
            nativeAdView = null;
            this.loadNative();
        }
    }
}
