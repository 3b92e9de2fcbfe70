// Rewarded, interstitial, feed and splash ads, driven from the start through the ad stand-ins.
using System;
using System.Linq;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests
{
    const string Root = "Canvas/UIRoot/Default/";
    const string Settle = Root + "SettlementPanel(Clone)/";
    const string Award = Root + "AwardPanel(Clone)/";

    static void Login(Play play)
    {
        play.Tap(Root + "WXLoginPlane(Clone)/toggle");
        play.Tap(Root + "WXLoginPlane(Clone)/login_button");
        play.Do("wait 3");
    }

    /// <summary>Taps every difference of the level on screen, then waits for the settlement.</summary>
    static void WinLevel(Play play)
    {
        string area = "Game/FindDifferentCoreCtr/" + FindDifferentCoreCtr.Ins.transform.GetChild(0).name + "/area/spot";
        for (int i = 1; Host.FindPath(area + i) != null; i++) play.Tap(area + i);
        play.Do("wait 2");
    }

    /// <summary>The settlement's multiple reward: a video, then the reward panel.</summary>
    static string WatchMultiple(Play play)
    {
        WinLevel(play);
        play.Tap(Settle + "three");
        play.Do("wait 3");
        return play.Show();
    }

    static int Count(string text) => Play.Lines().Count(l => l.Contains(text));
    static User Me => Play.Server.Users.First(u => u.Token == Play.Data.Token);
    static int AdvTask => GameDataManager.Get.GameTaskModel.everydayTask.Where(t => t.condition[0].conditionSign == "adv").Max(t => t.condition[0].nowAmount);

    [Fact]
    public void SettlementMultipleRewardPlaysCsjTwiceThenTopOnAndCountsEach()
    {
        using var play = new Play();
        Login(play);
        int adv = AdvTask;
        for (int n = 1; n <= 3; n++)
        {
            Assert.Contains(Award + "awardNum_text", WatchMultiple(play));
            Assert.Equal(n, Me.Verifies.Count);
            Assert.Equal(n, Play.Data.DayLookAdSumNum);
            Assert.Equal(adv + n, AdvTask);
            Assert.Equal(n, Play.Server.AdViews[Play.Data.AdToken]);
            play.Tap(Award + "getAward");
        }
        Assert.Equal(2, Count("[Activity] CSJ reward video shown"));
        Assert.Equal(1, Count("[TopOn] rewarded video shown"));
        Assert.Equal(2, Me.Videos["csj_cb"]);
        Assert.Equal(2, Play.Data.csjCbk);
    }

    [Fact]
    public void PastTheDaysLimitNoVideoIsShown()
    {
        int max = Play.Server.MaxVerifiesPerDay;
        Play.Server.MaxVerifiesPerDay = 1;
        try
        {
            using var play = new Play();
            Login(play);
            WatchMultiple(play);
            Assert.Equal(1, GameManager.EveryDayMaxAdNum);
            play.Tap(Award + "getAward");
            WatchMultiple(play);
            Assert.True(Play.Logged("上传令牌失败：今日视频次数已达上限"));
            play.Tap(Award + "getAward");
            WinLevel(play);
            string screen = play.Tap(Settle + "three");
            Assert.Contains("\"今日广告次数已用完！\"", screen);
            play.Do("wait 3");
            Assert.Equal(2, Count("[Activity] CSJ reward video shown"));
            Assert.Equal(2, Play.Data.DayLookAdSumNum);
            Assert.Contains(Settle + "three", play.Show());
        }
        finally
        {
            Play.Server.MaxVerifiesPerDay = max;
        }
    }

    [Fact]
    public void WithoutLoginTheVideoStillRewardsButTheServerCountsNothing()
    {
        using var play = new Play();
        int verifies = Play.Server.Users.Sum(u => u.Verifies.Count);
        Assert.Contains(Award + "awardNum_text", WatchMultiple(play));
        Assert.True(Play.Logged("上传令牌失败：token invalid"));
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        Assert.Equal(verifies, Play.Server.Users.Sum(u => u.Verifies.Count));
    }

    [Fact]
    public void FeedInterstitialAndSplashReachTheirStandIns()
    {
        using var play = new Play();
        Login(play);
        WinLevel(play);
        Assert.Equal(1, Count("[TopOn] native ad shown"));
        play.Tap(Settle + "three");
        play.Do("wait 3");
        Assert.Equal(1, Count("[TopOn] native ad removed"));
        Assert.Equal(1, Count("[Activity] CSJ interstitial shown and closed"));
        play.Tap(Award + "getAward");

        play.Tap(Root + "HomeMainPlane(Clone)/onelineAward");
        play.Do("wait 1");
        Assert.Equal(2, Count("[TopOn] native ad shown"));
        play.Tap(Award + "getAward");
        Assert.Equal(2, Count("[TopOn] native ad removed"));
        Assert.Equal(0, Count("[Activity] splash ad shown"));

        string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
        play.Dispose();
        using var again = new Play(start: false);
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", dir);
        PlayerPrefs.Reload();
        SceneManager.LoadScene(0);
        Host.Frame();
        again.Do("wait 6");
        Assert.Equal(1, Count("[Activity] splash ad shown"));
    }
}
