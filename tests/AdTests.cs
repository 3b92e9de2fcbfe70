// Rewarded, interstitial, feed and splash ads, driven from the start through the ad stand-ins.
using System;
using System.Linq;
using GameServerStub;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the game from its start through Play and checks the ad paths. The settlement's multiple
/// reward plays a video and opens the award panel, and each viewing is counted in the save data,
/// the daily ad task and the stub server. Past the server's daily limit the upload is refused and
/// the next try shows a used-up notice. Without login the reward still comes but no verification is
/// recorded. Feed, interstitial and splash ads are checked by the lines they log.
/// </summary>
public class AdTests
{
    const string Root = "Canvas/UIRoot/Default/";
    const string Settle = Root + "SettlementPanel(Clone)/";
    const string Award = Root + "AwardPanel(Clone)/";

    /// <summary>The settlement's multiple reward: a video, then the reward panel.</summary>
    static string WatchMultiple(Play play)
    {
        play.WinLevel();
        play.Tap(Settle + "three");
        play.Do("wait 3");
        return play.Show();
    }

    static int Count(string text) => Play.Lines().Count(l => l.Contains(text));
    static User Me => Play.Server.Users.First(u => u.Token == Play.Data.Token);
    /// <summary>
    /// Highest progress among daily tasks whose first condition is tagged adv; the first test
    /// expects it to grow by one per video.
    /// </summary>
    static int AdvTask => GameDataManager.Get.GameTaskModel.everydayTask.Where(t => t.condition[0].conditionSign == "adv").Max(t => t.condition[0].nowAmount);

    [Fact]
    public void SettlementMultipleRewardPlaysCsjTwiceThenTopOnAndCountsEach()
    {
        using var play = new Play();
        play.LogIn();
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
        // Three runs log two videos under the Activity tag and one under the TopOn tag, and the
        // callback count matches the first two.
        Assert.Equal(2, Count("[Activity] CSJ reward video shown"));
        Assert.Equal(1, Count("[TopOn] rewarded video shown"));
        Assert.Equal(2, Me.Videos["csj_cb"]);
        Assert.Equal(2, Play.Data.csjCbk);
    }

    [Fact]
    public void PastTheDaysLimitNoVideoIsShown()
    {
        // With a limit of one, the second video still plays and counts locally but its upload is
        // refused; the third try shows the used-up notice and no video, so both counts stay at
        // two.
        Play.Server.MaxVerifiesPerDay = 1;
        using var play = new Play();
        play.LogIn();
        WatchMultiple(play);
        Assert.Equal(1, GameManager.EveryDayMaxAdNum);
        play.Tap(Award + "getAward");
        WatchMultiple(play);
        Assert.True(Play.Logged("上传令牌失败：今日视频次数已达上限"));
        play.Tap(Award + "getAward");
        play.WinLevel();
        string screen = play.Tap(Settle + "three");
        Assert.Contains("\"今日广告次数已用完！\"", screen);
        play.Do("wait 3");
        Assert.Equal(2, Count("[Activity] CSJ reward video shown"));
        Assert.Equal(2, Play.Data.DayLookAdSumNum);
        Assert.Contains(Settle + "three", play.Show());
    }

    [Fact]
    public void WithoutLoginTheVideoStillRewardsButTheServerCountsNothing()
    {
        using var play = new Play();
        // Taken before the video, so an equal sum afterwards shows that no user gained a
        // verification.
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
        play.LogIn();
        play.WinLevel();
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

        // The splash count stays at zero through play and reaches one only after the restart.
        using var again = play.Restart();
        Assert.Equal(1, Count("[Activity] splash ad shown"));
    }
}
