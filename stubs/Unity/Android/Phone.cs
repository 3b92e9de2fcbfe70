// Stands in for the phone's own Java side that the game calls: the activity's device calls
// (com.unity3d.player.UnityPlayerActivity: getOaid, getAndroidID, getIMEI, initRangersA, EventRegister,
// EventPurchase), the install helpers (com.solrezo.install.GetAppTool and Tool) and the WeChat app's sign-in
// (<Application.identifier>.Ashake). The phone has no other apps (a CSJ download ad installs one), its location
// is in one province, and the usage-access setting is off until the user opens the app's settings.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.unity3d.player
{
    public partial class UnityPlayerActivity
    {
        public string getOaid() => "oaid-" + com.solrezo.install.GetAppTool.DeviceId;
        public string getAndroidID() => com.solrezo.install.GetAppTool.DeviceId;
        public string getIMEI() => "";
        public void initRangersA(string appId, string channel) => Debug.Log("[phone] RangersAppLog init " + appId + " " + channel);
        public void EventRegister(string method, bool success) => Debug.Log("[phone] RangersAppLog register " + method + " " + success);
        public void EventPurchase(string type, string name, string id, int num, string channel, string currency, bool success, int amount)
            => Debug.Log("[phone] RangersAppLog purchase " + type + " " + name + " " + amount + currency);
    }
}

namespace com.solrezo.install
{
    public class GetAppTool
    {
        /// <summary>The apps on the phone: the game itself, then what was installed.</summary>
        public static readonly List<string> Installed = new List<string> { Application.identifier };
        public static string Province = "广东省";

        static GetAppTool() => Host.OnReset += () =>
        {
            Installed.Clear();
            Installed.Add(Application.identifier);
        };

        /// <summary>One id for this phone, taken from where its data lives.</summary>
        public static string DeviceId => ((uint)Application.persistentDataPath.GetHashCode()).ToString("x8");

        public static string GetDevice_id(object activity) => DeviceId;
        public static string GetchannelName(object activity) => "";
        public static int GetAllAppNum(object activity) => Installed.Count;
        public static string initGecooder(object activity) => Province;
    }

    public class Tool
    {
        public static bool UsageAccessGranted;

        static Tool() => Host.OnReset += () => UsageAccessGranted = false;

        public static bool lacksPermission(object activity) => !UsageAccessGranted;

        public static void InstallAPK(object activity, string path)
        {
            if (!File.Exists(path))
            {
                Debug.Log("[phone] install failed, no file " + path);
                return;
            }
            GetAppTool.Installed.Add(Path.GetFileName(path));
            Debug.Log("[phone] installed " + path);
        }

        /// <summary>The app's settings screen; the user switches usage access on there.</summary>
        public static void goAppDetailSettingIntent(object activity)
        {
            UsageAccessGranted = true;
            Debug.Log("[phone] app settings opened, usage access on");
        }
    }
}

namespace com.example.findiff
{
    /// <summary>The WeChat app's sign-in: it answers the game's GameObject with the code of this phone's account.</summary>
    public class Ashake
    {
        public void Init() => Debug.Log("[wechat] init");
        public void openWechatLogin(string goName, string funName)
            => com.unity3d.player.UnityPlayer.UnitySendMessage(goName, funName, "wx-" + com.solrezo.install.GetAppTool.DeviceId);
        public void ClickShake(string text) => Debug.Log("[wechat] shake " + text);
    }
}
