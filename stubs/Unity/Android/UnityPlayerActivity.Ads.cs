// Stands in for the game's Android activity (com.unity3d.player.UnityPlayerActivity), its ad
// part: the splash ad, the reports to the SN mediation (SNCC*), and the CSJ (穿山甲) ads that
// CsjAdManager calls. Ads show at once; a watched reward video is answered with
// UnitySendMessage to the GameObject and method that the show named.
using UnityEngine;

namespace com.unity3d.player
{
    public partial class UnityPlayerActivity
    {
        string csjRewardVideoPosId;
        string csjFeedPosId;

        static UnityPlayerActivity()
        {
            Host.OnReset += () => { UnityPlayer.currentActivity.csjRewardVideoPosId = null; UnityPlayer.currentActivity.csjFeedPosId = null; };
        }

        public void ShowSpl()
        {
            Debug.Log("[Activity] splash ad shown and closed");
        }

        public void SNCCShow(string codeId, string adn, string adType)
        {
            Debug.Log("[Activity] SNCCShow " + codeId + " " + adn + " " + adType);
        }

        public void SNCCClick(string codeId, string adn, string adType)
        {
            Debug.Log("[Activity] SNCCClick " + codeId + " " + adn + " " + adType);
        }

        public void SNCCWithdraw(string adToken, float amount, string extra)
        {
            Debug.Log("[Activity] SNCCWithdraw " + adToken + " " + amount);
        }

        public void CsjInit(string appId)
        {
            Debug.Log("[Activity] CSJ init " + appId);
        }

        public void CsjLoadRewardVideoAd(string posId)
        {
            csjRewardVideoPosId = posId;
            Debug.Log("[Activity] CSJ reward video loaded " + posId);
        }

        public bool CsjIsRewardVideoAdReady()
        {
            return csjRewardVideoPosId != null;
        }

        public void CsjShowRewardVideoAd(string gameObjectName, string callbackMethod) => ShowRewardVideo(gameObjectName, callbackMethod, false);

        /// <summary>The download task's video: the user installs the app it shows from its download button.</summary>
        public void CsjShowDownloadRewardVideoAd(string gameObjectName, string callbackMethod) => ShowRewardVideo(gameObjectName, callbackMethod, true);

        void ShowRewardVideo(string gameObjectName, string callbackMethod, bool installs)
        {
            string posId = csjRewardVideoPosId;
            if (posId == null)
            {
                Debug.Log("[Activity] CSJ reward video not loaded");
                return;
            }
            csjRewardVideoPosId = null;
            Debug.Log("[Activity] CSJ reward video shown " + posId);
            if (installs) com.solrezo.install.GetAppTool.Installed.Add("csj.ad.app" + com.solrezo.install.GetAppTool.Installed.Count);
            UnityPlayer.UnitySendMessage(gameObjectName, callbackMethod, posId);
        }

        public void CsjShowInterstitialAd(string posId)
        {
            Debug.Log("[Activity] CSJ interstitial shown and closed " + posId);
        }

        public void CsjShowFeedAd(string posId)
        {
            csjFeedPosId = posId;
            Debug.Log("[Activity] CSJ feed ad shown " + posId);
        }

        public void CsjDisFeedAd()
        {
            if (csjFeedPosId != null)
            {
                Debug.Log("[Activity] CSJ feed ad removed " + csjFeedPosId);
                csjFeedPosId = null;
            }
        }
    }
}
