/*
 * On Start, starts TalkingData analytics with the app id and channel name and sets the player
 * profile to the Android ID.
 */
using UnityEngine;

public class TDAAManager : MonoBehaviour
{
    private string appid = "YOUR_TALKINGDATA_APPID";
    void Start()
    {
        TalkingDataGA.OnStart(appid, Tool.GetChannelName());
        TDGAProfile.SetProfile(Tool.getAndroidID());
    }

    void Update()
    {
    }
    private void OnDestroy()
    {
            Debug.Log("onDestroy");
    }
}
