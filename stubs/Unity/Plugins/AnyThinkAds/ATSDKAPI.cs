// Stands in for the AnyThinkAds (TopOn) SDK entry point (AnyThinkAds.Api.ATSDKAPI): records the
// initialisation as log lines.
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        public static void initSDK(string appId, string appKey)
        {
            Debug.Log("[TopOn] initSDK appId=" + appId);
        }

        public static void setLogDebug(bool isDebug)
        {
            Debug.Log("[TopOn] setLogDebug " + isDebug);
        }
    }
}
