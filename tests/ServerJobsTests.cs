// Jobs that talk to the server stand-in: WeChat login, server sync, app update, withdrawal records, web time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServerJobsTests
{
    const string Login = "Canvas/UIRoot/Default/WXLoginPlane(Clone)/";

    /// <summary>
    /// The server's record for the token the game holds; null while no login has happened.
    /// </summary>
    static User Me => Play.Server.FindUser(Play.Data.Token);

    [Fact]
    public void LoginNeedsTheAgreementThenSavesTheWeChatAccount()
    {
        using var play = new Play();
        string screen = play.Tap(Login + "login_button");
        Assert.Contains("\"请同意用户协议\"", screen);
        // Without the agreement toggle, no login code request is logged.
        Assert.False(Play.Logged("code wx-"));

        play.LogIn();
        // After login, the request is logged, and the server's nickname and avatar are copied into
        // the game data.
        Assert.True(Play.Logged("请求地址：https://api.example:15003/v2/wx/app/login"));
        User me = Me;
        Assert.NotNull(me);
        Assert.Equal(me.Nickname, Play.Data.WxName);
        Assert.EndsWith("/avatar/" + me.Id + ".png", Play.Data.WxIconUrl);
        Assert.NotNull(GameDataManager.Get.WxIcon);
        // The token is saved inside the persisted GamePlayerDataModel pref.
        Assert.Contains(me.Token, PlayerPrefs.GetString("GamePlayerDataModel"));
        screen = play.Show();
        Assert.DoesNotContain("WXLoginPlane", screen);
        Assert.Contains("OpenHbPanel(Clone)/open [button]", screen);
    }

    [Fact]
    public void ReturningPlayerGetsHisCoinsBackAndNoNewUserPanel()
    {
        using var play = new Play();
        // The code is built from the phone's DeviceId, so this phone's login matches the existing
        // record. The server's Sync lock guards its lists while it serves requests in parallel.
        var old = new User { Id = 900, Code = "wx-" + com.solrezo.install.GetAppTool.DeviceId, Token = "old-" + Guid.NewGuid().ToString("N"), Nickname = "老玩家" };
        old.GameData["Level"] = "12";
        old.GameData["Diamond"] = 5000;
        lock (Play.Server.Sync) Play.Server.Users.Add(old);

        play.LogIn();
        Assert.Equal(old.Token, Play.Data.Token);
        // The server's Diamond value becomes the game's HB balance.
        Assert.Equal(5000, GameDataManager.Get.HbMoney);
        Assert.True(Play.Data.IsOldUser);
        Assert.DoesNotContain("OpenHbPanel", play.Show());
    }

    [Fact]
    public void CancelledLoginShowsATooltipAndKeepsThePanel()
    {
        using var play = new Play();
        // Sends the login callback the way the phone layer would, carrying a cancel text. The
        // token stays empty and the panel remains.
        com.unity3d.player.UnityPlayer.UnitySendMessage("GameManager", "GetCode", "取消了");
        play.Do("wait 1");
        string screen = play.Show();
        Assert.Contains("\"登入已取消\"", screen);
        Assert.Contains(Login + "login_button", screen);
        Assert.Equal("", Play.Data.Token);
    }

    [Fact]
    public void SyncAppliesTheServerConfigAndKeepsTheDataOnTheServer()
    {
        // Config is set before the phone starts because the game applies it during startup. This
        // play is disposed by hand because Restart replaces it.
        Play.Server.Config["jfCoin"] = 20000;
        Play.Server.Config["ttNum"] = 4;
        Play.Server.Config["ttTime"] = 600;
        Play.Server.Config["coinFactor"] = 0.5;
        Play.Server.Config["BubbleMax"] = 30;
        Play.Server.Config["adUp"] = 1;
        var play = new Play();
        Assert.Equal(20000, GameDataManager.Get.MaxHbMoney);
        // ttNum and ttTime arrive as the CsjNumber target count and maximum time.
        Assert.Equal(4, AdManager.Get.CsjNumber.targetNum);
        Assert.Equal(600, AdManager.Get.CsjNumber.maxTime);
        Assert.Equal(0.5f, GameManager.coinFactor);
        Assert.Equal(30, GameDataManager.Get.BubbleEveryDayMaxNum);
        Assert.True(AdManager.Get.adUp);
        // The ad token comes from the server, keyed by DeviceId.
        Assert.Equal(Play.Server.AdTokens[com.solrezo.install.GetAppTool.DeviceId], Play.Data.AdToken);

        play.LogIn();
        Assert.Equal("1", Me.GameData["Level"].ToString());
        // Changing Life on the server and restarting shows that the start reads game data back
        // from the server into WithdrawNum.
        lock (Play.Server.Sync) Me.GameData["Life"] = 2;
        play = play.Restart();
        Assert.Equal(2, Play.Data.WithdrawNum);
        Assert.True(Play.Logged("提现总次数2"));
        play.Dispose();
    }

    [Fact]
    public void UpdateDownloadsTheApkAndAsksThePhoneToInstallIt()
    {
        // With this download URL configured, the tap below leaves no file and installs nothing.
        Play.Server.NeedVersions = "99_100";
        Play.Server.Config["zcwzqDownLoadUrl"] = "http://api.example:15003/apk/update.zip";
        var play = new Play();
        const string panel = "Canvas/UIRoot/Default/UpdatePanel(Clone)/";
        play.Tap(panel + "jindu");
        play.Do("wait 1");
        string apk = Path.Combine(Application.persistentDataPath, "DownLoadApk", "update99_100.apk");
        Assert.False(File.Exists(apk));
        Assert.DoesNotContain("update99_100.apk", com.solrezo.install.GetAppTool.Installed);

        // With the URL emptied, the same tap fetches the package from the server. Its download
        // counter rises by one, and the file begins with PK, the zip archive signature.
        Play.Server.Config["zcwzqDownLoadUrl"] = "";
        play = play.Restart();
        Assert.Contains(panel + "version \"V100\"", play.Show());
        int downloads = Play.Server.ApkDownloads;

        play.Tap(panel + "jindu");
        play.Do("wait 1");
        Assert.True(File.Exists(apk));
        Assert.StartsWith("PK", File.ReadAllText(apk));
        Assert.Equal(downloads + 1, Play.Server.ApkDownloads);
        Assert.Contains("update99_100.apk", com.solrezo.install.GetAppTool.Installed);
        Assert.True(Play.Logged("[phone] installed " + apk));
        play.Dispose();
    }

    [Fact]
    public void NoUpdateWhenTheListedVersionsMissThisOne()
    {
        Play.Server.NeedVersions = "101_1000";
        using var play = new Play();
        // The listed versions are read, but the range misses this build, so no update panel
        // appears.
        Assert.True(Play.Logged("各版本号1000"));
        Assert.DoesNotContain("UpdatePanel", play.Show());
    }

    [Fact]
    public void RecordPanelListsTheServersWithdrawals()
    {
        using var play = new Play();
        play.LogIn();
        lock (Play.Server.Sync)
        {
            // Fees of 30 and 50 are shown as 0.3 and 0.5, while totalMoney sums the raw fees to
            // 80.
            Play.Server.Withdrawals.Add(new Withdrawal { Token = Play.Data.Token, OrderNo = "r1", Fee = 30, Time = new DateTime(2026, 3, 1, 9, 0, 0) });
            Play.Server.Withdrawals.Add(new Withdrawal { Token = Play.Data.Token, OrderNo = "r2", Fee = 50, Time = new DateTime(2026, 3, 2, 9, 0, 0) });
        }
        play.Tap("Canvas/UIRoot/Default/HomeMainPlane(Clone)/Withdrawbut");
        play.Tap("Canvas/UIRoot/Default/WithdrawPanel(Clone)/record");
        play.Do("wait 1");
        string screen = play.Show();
        Assert.Contains("RecordPanel(Clone)/parent/gameObject(Clone)/jine \"0.3\"", screen);
        Assert.Contains("RecordPanel(Clone)/parent/gameObject(Clone)/jine \"0.5\"", screen);
        Assert.Contains("\"到账日期：2026-03-02 09:00:00\"", screen);
        Assert.Equal(80f, Play.Data.totalMoney);
    }

    static readonly DateTime T0 = new DateTime(2026, 5, 10, 12, 0, 0);

    [Fact]
    public void TimeKeeperRecordsWebTimeAndCountsOnlineSeconds()
    {
        // The server clock follows game time, so web time advances with each wait.
        Play.Server.Clock = () => T0.AddSeconds(Time.time);
        using var play = new Play();
        int before = WEBTimeManagerScript.CurrentOnLineTime;
        play.Do("wait 10");
        int online = WEBTimeManagerScript.CurrentOnLineTime - before;
        // A ten-second wait counts 9 to 11 online seconds, allowing one tick either way.
        Assert.InRange(online, 9, 11);
        DateTime now = Convert.ToDateTime(WEBTimeManagerScript.CurrentTime);
        Assert.InRange((T0.AddSeconds(Time.time) - now).TotalSeconds, 0, 2);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // Three more seconds run under another culture's date format. The finally block restores
        // the culture for later tests, and the count keeps rising to 12 to 14.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        try
        {
            play.Do("wait 3");
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.InRange(WEBTimeManagerScript.CurrentOnLineTime - before, 12, 14);
    }

    [Fact]
    public void NewDayStartsTheOnlineCountAgain()
    {
        // Starts 20 seconds before midnight, so the 15-second wait below crosses into the next
        // day.
        DateTime late = new DateTime(2026, 5, 10, 23, 59, 40);
        Play.Server.Clock = () => late.AddSeconds(Time.time);
        using var play = new Play();
        OnLineTimeManagerScript.OnLineGetAwardCount = 3;
        play.Do("wait 5");
        Assert.True(WEBTimeManagerScript.CurrentOnLineTime > 0);
        Assert.Equal(3, OnLineTimeManagerScript.OnLineGetAwardCount);
        play.Do("wait 15");
        // After the day changes, the online count starts again, the award count resets to 0 and
        // LastOnLineTime carries the new date.
        Assert.InRange(WEBTimeManagerScript.CurrentOnLineTime, 0, 6);
        Assert.Equal(0, OnLineTimeManagerScript.OnLineGetAwardCount);
        Assert.Equal(late.Date.AddDays(1), Convert.ToDateTime(WEBTimeManagerScript.LastOnLineTime).Date);
    }

    [Fact]
    public void OffLineTimerRecordsTheTimeAwayAtTheNextStart()
    {
        DateTime clock = T0;
        // The lambda captures the local variable, so reassigning it below moves the server time.
        Play.Server.Clock = () => clock;
        var play = new Play();
        Assert.True(Play.Logged("[warn] 0"));
        Assert.Contains(T0.ToString(), PlayerPrefs.GetString("OffTimer"));

        clock = T0.AddMinutes(90);
        play = play.Restart();
        // Restart clears the log lines, so only the second start's 90-minute entry is present, and
        // OffTimer holds the new time.
        Assert.True(Play.Logged("[warn] 90"));
        Assert.DoesNotContain("[warn] 0", Play.Lines());
        Assert.Contains(clock.ToString(), PlayerPrefs.GetString("OffTimer"));
        play.Dispose();
    }
}
