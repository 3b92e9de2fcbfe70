// Stands in for the TalkingData game analytics Unity plug-in (TalkingDataGA, TDGAProfile):
// records each call as a log line.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("[TalkingData] start appId=" + appId + " channel=" + channelId);
    }

    public static void OnEvent(string actionId)
    {
        Debug.Log("[TalkingData] event " + actionId);
    }
}

public static class TDGAProfile
{
    public static void SetProfile(string profileId)
    {
        Debug.Log("[TalkingData] profile " + profileId);
    }
}
