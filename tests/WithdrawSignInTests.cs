// Withdraw, daily sign-in, online-time rewards and the home online cash reward, driven from the home screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WithdrawSignInTests
{
    const string Home = "Canvas/UIRoot/Default/HomeMainPlane(Clone)/";
    const string Withdraw = "Canvas/UIRoot/Default/WithdrawPanel(Clone)/";
    const string Sign = "Canvas/UIRoot/Default/SinginCanvas(Clone)/";
    const string SignBut = Sign + "SinginBGImage/GetSingINAwardBUT";
    const string OnlineBut = Sign + "OnLinePackge/GetAwardOnLineBUT";
    const string Award = "Canvas/UIRoot/Default/AwardPanel(Clone)/";

    /// <summary>The server's clock held at a set time for one test, then put back.</summary>
    sealed class HeldClock : IDisposable
    {
        /// <summary>
        /// This is the fixed start time. Tests move it by assigning Now, and the clock lambda reads
        /// Now on every call.
        /// </summary>
        public DateTime Now = new DateTime(2026, 3, 10, 9, 0, 0);
        public HeldClock() => Play.Server.Clock = () => Now;
        /// <summary>
        /// Restoring the live clock on Dispose means a failed assert does not leave later tests
        /// running on the held time.
        /// </summary>
        public void Dispose() => Play.Server.Clock = () => DateTime.Now;
    }

    /// <summary>
    /// Checks that a path is present in the scene instead of searching the text from Show().
    /// </summary>
    static bool Shown(string path) => Host.FindPath(path) != null;

    /// <summary>AwardPanel of kind Common: the plain amount comes after 2 s; then the confirm panel is closed.</summary>
    static void TakePlain(Play play)
    {
        // The extra half second covers the 2 s before the plain amount appears. minGetAward then
        // takes that amount, and getAward closes the confirm panel.
        play.Do("wait 2.5");
        play.Tap(Award + "minGetAward");
        play.Tap(Award + "getAward");
    }

    [Fact]
    public void WithdrawLogsInAsksForVideosThenPaysAndRecordsIt()
    {
        using var play = new Play();
        Assert.DoesNotContain("payLose", play.Tap(Home + "Withdrawbut"));
        play.Tap(Withdraw + "shou/extract"); // a new user's guide puts extract under the finger
        // The wait lets the login finish, after which Play.Data.Token is no longer empty.
        play.Do("wait 2");
        Assert.True(Play.Logged("登入微信"));
        Assert.NotEqual("", Play.Data.Token);

        // With a zero balance, extract only shows the shortfall tooltip and does not open payLose.
        string screen = play.Tap(Withdraw + "extract");
        Assert.Contains("Canvas/Tooltip(Clone) \"当前余额不足！请继续游戏！\"", screen);
        Assert.DoesNotContain("payLose/bg/targetNum", screen);

        // 5000 covers the default 0.3 amount, but two videos are required first. Each look plus a
        // one-second wait counts one video, and back then closes payLose.
        GameDataManager.Get.HbMoney = 5000;
        screen = play.Tap(Withdraw + "extract");
        Assert.Contains("payLose/bg/targetNum \"0.3元提现需要至少2次观看视频\"", screen);
        for (int i = 0; i < 2; i++)
        {
            play.Tap(Withdraw + "payLose/bg/look");
            play.Do("wait 1");
        }
        Assert.Contains("payLose/bg/currNum \"当前观看<color=red>2</color>次\"", play.Show());
        Assert.DoesNotContain("payLose", play.Tap(Withdraw + "payLose/back"));

        Assert.True(Host.Tap(Withdraw + "extract")); // the payment is pending until the next frame
        // The amount was fixed when extract was tapped, so tapping yuan0.5 does not change it. The
        // server records a fee of 30, the balance falls from 5000 to 2000 (a cost of 3000), and
        // WithdrawNum becomes 1.
        screen = play.Tap(Withdraw + "amounts/yuan0.5");
        Assert.Contains("Canvas/Tooltip(Clone) \"提现成功\"", screen);
        Assert.Equal(30, Play.Server.Withdrawals.Single(w => w.Token == Play.Data.Token).Fee);
        Assert.Equal(2000, GameDataManager.Get.HbMoney);
        Assert.Equal(1, Play.Data.WithdrawNum);

        // The record list loads after a one-second wait and shows the 0.3 withdrawal.
        play.Tap(Withdraw + "record");
        play.Do("wait 1");
        Assert.Contains("/jine \"0.3\"", play.Show());
    }

    [Fact]
    public void WithdrawAmountIsTheChosenToggleAndOldUsersNeedMoreVideos()
    {
        using var play = new Play();
        // Withdraw also opens from the menu tab. The first extract tap and the two-second wait
        // perform the login.
        play.Tap("Canvas/UIRoot/Middle/MenuPanel(Clone)/withdraw");
        play.Tap(Withdraw + "extract");
        play.Do("wait 2");
        // Marking an old user after login raises the 1 yuan tier to 28 videos. A balance of 12000
        // is still too low for 2 yuan, so that attempt shows the shortfall tooltip and sends
        // nothing to the server.
        Play.Data.IsOldUser = true;
        GameDataManager.Get.HbMoney = 12000;

        play.Tap(Withdraw + "amounts/yuan1");
        string screen = play.Tap(Withdraw + "extract");
        Assert.Contains("payLose/bg/targetNum \"1元提现需要至少28次观看视频\"", screen);
        play.Do("wait 3");
        play.Tap(Withdraw + "amounts/yuan2");
        screen = play.Tap(Withdraw + "extract");
        Assert.Contains("Canvas/Tooltip(Clone) \"当前余额不足！请继续游戏！\"", screen);
        Assert.DoesNotContain(Play.Server.Withdrawals, w => w.Token == Play.Data.Token);
    }

    [Fact]
    public void SignInPaysTheDayOnceAndOpensAgainTheNextDay()
    {
        using var clock = new HeldClock();
        // The Play is not in a using because Restart replaces it partway through; the finally
        // block disposes whichever instance is current at the end.
        var play = new Play();
        try
        {
            play.Tap(Home + "signBut");
            play.Do("wait 1");
            string screen = play.Show();
            // The panel lists seven days, the seventh paying 100, and the home mark tanhao shows
            // while today's sign-in is unclaimed.
            Assert.Equal(7, screen.Split('\n').Count(l => l.Contains("/showDayNum ")));
            Assert.Contains("SingInSeven(Clone)/award \"100\"", screen);
            Assert.True(Shown(Home + "signBut/tanhao"));

            // Day one pays 50 through the Common AwardPanel. After it the button is off,
            // SingInNumber is 1 and the mark is gone.
            screen = play.Tap(SignBut);
            Assert.Contains(Award + "awardNum_text \"50\"", screen);
            TakePlain(play);
            Assert.Equal(50, GameDataManager.Get.HbMoney);
            Assert.Equal(1, SingManagerScript.SingInNumber);
            Assert.Contains(SignBut + " [button off]", play.Show());
            Assert.False(Shown(Home + "signBut/tanhao"));

            // A day later on the held clock, the mark comes back after the update wait. The
            // restarted game pays day two's 100 through getAward alone, so the balance is 50 + 100
            // = 150.
            clock.Now = clock.Now.AddDays(1);
            play.Do("wait 2");
            Assert.True(Shown(Home + "signBut/tanhao"));
            play = play.Restart();
            play.Tap(Home + "signBut");
            play.Tap(SignBut);
            play.Tap(Award + "getAward");
            play.Do("wait 1");
            Assert.Equal(150, GameDataManager.Get.HbMoney);
            Assert.Equal(2, SingManagerScript.SingInNumber);
            Assert.Contains(Award + "awardNum_text \"100\"", play.Show());
        }
        finally
        {
            play.Dispose();
        }
    }

    [Fact]
    public void OnlineTiersUnlockByOnlineTimeAndPayOnceEach()
    {
        using var clock = new HeldClock();
        using var play = new Play();
        DateTime start = clock.Now;
        // With no online time yet, the online tier button starts off.
        Assert.Contains(OnlineBut + " [button off]", play.Tap(Home + "signBut"));
        var progress = Host.FindPath(Sign + "OnLinePackge/OnLineTimeProgresssBGImage/Progress").GetComponent<Image>();
        // Each step sets the clock that many minutes past start. CurrentOnLineTime becomes minutes
        // × 60 and the bar fills to minutes / 30; for example, 20 minutes gives 1200 s and 0.667.
        int[] minutes = { 2, 10, 20, 30 };
        int[] pays = { 30, 30, 35, 40 };
        for (int i = 0; i < 4; i++)
        {
            clock.Now = start.AddMinutes(minutes[i]);
            play.Do("wait 2");
            Assert.Equal(minutes[i] * 60, WEBTimeManagerScript.CurrentOnLineTime);
            Assert.Equal(minutes[i] / 30f, progress.fillAmount, 3);
            Assert.Contains(Award + "awardNum_text \"" + pays[i] + "\"", play.Tap(OnlineBut));
            TakePlain(play);
            Assert.Equal(i + 1, OnLineTimeManagerScript.OnLineGetAwardCount);
            Assert.Contains(OnlineBut + " [button off]", play.Show());
        }
        // The four tiers add up to 30 + 30 + 35 + 40 = 135.
        Assert.Equal(135, GameDataManager.Get.HbMoney);
    }

    [Fact]
    public void HomeMarkShowsALaterTierOnceTheFirstIsTaken()
    {
        using var clock = new HeldClock();
        using var play = new Play();
        // Today's sign-in and the first online tier are marked as taken, so the mark depends only
        // on the next tier. It is hidden at 5 minutes and shown at 11, which fits the 10-minute
        // tier above.
        SingManagerScript.SingInNumber = 1;
        SingManagerScript.LastSingInTime = WEBTimeManagerScript.CurrentTime;
        OnLineTimeManagerScript.OnLineGetAwardCount = 1;
        clock.Now = clock.Now.AddMinutes(5);
        play.Do("wait 2");
        Assert.False(Shown(Home + "signBut/tanhao"));
        clock.Now = clock.Now.AddMinutes(6);
        play.Do("wait 2");
        Assert.True(Shown(Home + "signBut/tanhao"));
    }

    [Fact]
    public void OnlineCashRewardPaysThroughAVideoThenCountsDownAMinute()
    {
        using var play = new Play();
        string screen = play.Show();
        Assert.Contains(Home + "onelineAward [button]", screen);
        Assert.Contains(Home + "onelineAward/countDownTime_text \"可领取\"", screen);

        // The tap pays through a video. After one second the balance is between 120 and 160 and
        // matches awardNum_text.
        play.Tap(Home + "onelineAward");
        play.Do("wait 1");
        screen = play.Show();
        int hb = GameDataManager.Get.HbMoney;
        Assert.InRange(hb, 120, 160);
        Assert.Contains(Award + "awardNum_text \"" + hb + "\"", screen);
        // Closing the panel shows 7 claims left today, turns the button off and starts a 0:5x
        // countdown. A further getAward tap adds nothing.
        screen = play.Tap(Award + "getAward");
        Assert.Contains(Home + "onelineAward/residueNum_text \"今日剩余次数:7次\"", screen);
        Assert.Contains(Home + "onelineAward [button off]", screen);
        Assert.Matches("onelineAward/countDownTime_text \"0:5\\d\"", screen);
        play.Tap(Award + "getAward");
        Assert.Equal(hb, GameDataManager.Get.HbMoney);

        // After 61 s the minute has run out, so the text reads ready again and the button is back
        // on.
        play.Do("wait 61");
        screen = play.Show();
        Assert.Contains(Home + "onelineAward/countDownTime_text \"可领取\"", screen);
        Assert.Contains(Home + "onelineAward [button]", screen);
    }

    [Fact]
    public void OnlineCashRewardEndsWithTheLastClaimUntilTheNextDay()
    {
        using var clock = new HeldClock();
        using var play = new Play();
        // With one claim left, the claim pays 100 to 150 and the reward then reads finished for
        // the day.
        OnLineAward.Get.OnLineNumModel = new OnLineNumModel { residueDegree = 1 };
        play.Tap(Home + "onelineAward");
        play.Do("wait 1");
        Assert.InRange(GameDataManager.Get.HbMoney, 100, 150);
        string screen = play.Tap(Award + "getAward");
        Assert.Contains(Home + "onelineAward/countDownTime_text \"今日已领取完毕\"", screen);
        Assert.Contains(Home + "onelineAward [button off]", screen);

        // Moving the held clock one day on refills the count to 8 after the wait, and the button
        // comes back on.
        clock.Now = clock.Now.AddDays(1);
        play.Do("wait 3");
        screen = play.Show();
        Assert.Contains(Home + "onelineAward/residueNum_text \"今日剩余次数:8次\"", screen);
        Assert.Contains(Home + "onelineAward [button]", screen);
    }
}
