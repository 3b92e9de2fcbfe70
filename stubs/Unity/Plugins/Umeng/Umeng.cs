// Stands in for the Umeng analytics Unity plug-in (Umeng.Analytics, Umeng.GA): records each call
// as a log line.
using UnityEngine;

namespace Umeng
{
    /// <summary>
    /// Calls here only write a log line; the Umeng plug-in sends each event to Umeng's analytics
    /// service.
    /// </summary>
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] start appKey=" + appKey + " channel=" + channelId);
        }

        public static void Event(string eventId)
        {
            Debug.Log("[Umeng] event " + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Debug.Log("[Umeng] event " + eventId + " label=" + label);
        }
    }

    public static class GA
    {
        public static void StartLevel(string level)
        {
            Debug.Log("[Umeng] start level " + level);
        }

        public static void FinishLevel(string level)
        {
            Debug.Log("[Umeng] finish level " + level);
        }

        public static void FailLevel(string level)
        {
            Debug.Log("[Umeng] fail level " + level);
        }
    }
}
