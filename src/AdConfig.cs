/*
 * Holds ad-network settings as compile-time constants. Each static nested class groups one
 * network's app ID, plus an app key for AT and SigMob, and the position IDs of the ad formats used
 * with it, such as rewarded video, splash, feed, full-screen video, banner and interstitial.
 * Nothing is computed here: callers read the constants straight off the type, for example
 * AdConfig.Csj.RewardVideoPosId, so the outer class never needs an instance.
 */
using UnityEngine;

public class AdConfig
{
    public AdConfig()
    {
        
    }

    //穿山甲sdk
    public static class Csj
    {
        /// <summary>
        /// Because these are const, their values are copied into every assembly that reads them
        /// when it compiles, so a changed ID only takes effect once those callers are rebuilt.
        /// </summary>
        public const string AppId = "YOUR_CSJ_APP_ID";
        public const string RewardVideoPosId = "YOUR_CSJ_REWARD_VIDEO_POS_ID";//激励视频
        public const string splashPosId = "YOUR_CSJ_SPLASH_POS_ID";//开屏
        private static bool FeeAdIndex = false;
        public const string FeedAdPosId = "YOUR_CSJ_FEED_AD_POS_ID"; //信息流
        public const string FeedAdPosId2 = "YOUR_CSJ_FEED_AD_POS_ID"; //信息流
        public const string FullScreenVideoPosId = "YOUR_CSJ_FULL_SCREEN_VIDEO_POS_ID"; //全屏视频
        public const string BannerPosId = "YOUR_CSJ_BANNER_POS_ID"; //Banner
        public const string InterstitialPosId = "YOUR_CSJ_INTERSTITIAL_POS_ID";//插屏 
    }

    //oneway sdk
    public static class OneWay
    {
        public const string AppId = "YOUR_ONEWAY_APP_ID";
        public const string RewardVideoPosId = "YOUR_ONEWAY_REWARD_VIDEO_POS_ID";
        public const string SplashAdId = "YOUR_ONEWAY_SPLASH_AD_ID";
    }


    //快手SDK
    public static class Ks
    {
        public const string AppId = "YOUR_KS_APP_ID";

        /// <summary>
        /// Ks and Klevin type their position IDs as long while the other networks use strings, so
        /// code reading them gets a different type depending on the network.
        /// </summary>
        public const long RewardVideoPosId = 0L; //激励视频
       
    }

    //ks
    public static class Klevin
    {
        public const string AppId = "YOUR_KLEVIN_APP_ID";  //AdNWan后台上对应SSP后台的媒体ID

        public const long RewardVideoPosId = 0L; //激励视频//AdNWan后台上对应SSP后台的广告位ID
        public const long InterstitialPosId = 0L; //插屏//AdNWan后台上对应SSP后台的广告位ID
       
    }

    //至少媒体
    public static class Solnenex
    {
        public const string AppId = "YOUR_SOLNENEX_APP_ID";

        public const string RewardVideoPosId = "YOUR_SOLNENEX_REWARD_VIDEO_POS_ID"; //激励视频
    }

    //优量汇
    public static class Ylh
    {
        public const string AppId = "YOUR_YLH_APP_ID";

        public const string RewardVideoPosId = "YOUR_YLH_REWARD_VIDEO_POS_ID"; //激励视频
        public const string splashPosId = "YOUR_YLH_SPLASH_POS_ID"; //开屏
        public const string FeedAdPosId = "YOUR_YLH_FEED_AD_POS_ID"; //信息流
    }

    //AT
    public static class AT
    {
        public const string AppId = "YOUR_AT_APP_ID";
        public const string AppKey = "YOUR_AT_APP_KEY";

        public const string RewardVideoPosId = "YOUR_AT_REWARD_VIDEO_POS_ID";  //激励

        public const string InterstitialPosId = "YOUR_AT_INTERSTITIAL_POS_ID";//插屏

        public const string FeePosId = "YOUR_AT_FEED_POS_ID";//信息流
    }

    //sigMob
    public static class SigMob
    {
        public const string AppId = "YOUR_SIGMOB_APP_ID";
        public const string AppKey = "YOUR_SIGMOB_APP_KEY";

        public const string RewardVideoPosId = "YOUR_SIGMOB_REWARD_VIDEO_POS_ID";  //激励
    }


}
