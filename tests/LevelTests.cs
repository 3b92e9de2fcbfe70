// Playing a level, the hint button, the settlement and the open-red-envelope panel.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    const string Root = "Canvas/UIRoot/Default/";
    const string Settle = Root + "SettlementPanel(Clone)/";
    const string Award = Root + "AwardPanel(Clone)/";
    /// <summary>
    /// The hint button; its Text child shows the remaining hint count and is absent at zero.
    /// </summary>
    const string Hint = "Game/Tooltip";

    /// <summary>A new user signs in and closes the first red envelope unopened.</summary>
    internal static Play Start()
    {
        // The constructor loads scene 0 and waits six seconds. Login and the tixian tap then leave
        // a signed-in user at home with level 1 on screen.
        var play = new Play();
        play.LogIn();
        play.Tap(Root + "OpenHbPanel(Clone)/tixian");
        return play;
    }

    /// <summary>
    /// The path includes the current level's first child name. It must therefore be recomputed
    /// after a win to point into the new level.
    /// </summary>
    static string Spot(int i) => Play.Spot(i);

    internal static void Win(Play play)
    {
        // WinLevel taps spot 1, 2 and so on until a path no longer exists, then waits two seconds.
        play.WinLevel();
        play.Do("wait 2"); // the settlement's plain claim 2 s later
    }

    /// <summary>
    /// Counts dump lines of the win-condition markers that are switched on. In a three-spot level
    /// the result lies between 0 and 3.
    /// </summary>
    static int Markers(string screen) => screen.Split('\n').Count(l => l.StartsWith("Game/winConditionTooltipParent/") && l.EndsWith("[toggle on]"));
    /// <summary>
    /// Reads the differentBut flag of a spot or its twin. The path must exist, or the GetComponent
    /// call throws.
    /// </summary>
    static bool Marked(string path) => Host.FindPath(path).GetComponent<differentBut>().istrue;

    [Fact]
    public void PlayingALevelMarksSpotsAndTwinsThenSettlesWithAnHbAmount()
    {
        using var play = Start();
        // The first level shows three marker toggles, one per spot.
        Assert.Equal(3, play.Show().Split('\n').Count(l => l.StartsWith("Game/winConditionTooltipParent/") && l.Contains("[toggle")));
        Assert.Equal(1, Markers(play.Tap(Spot(1))));
        // Finding a spot also marks its twin. Tapping the same spot again adds no second marker.
        Assert.True(Marked(Spot(1) + "/twin"));
        Assert.Equal(1, Markers(play.Tap(Spot(1))));
        play.Tap(Spot(2));
        play.Tap(Spot(3));
        // The level advances to 2 and the pass counter to 1 at the third tap, before any
        // settlement is shown.
        Assert.Equal(2, Play.Data.LevelGrade);
        Assert.Equal(1, Play.Data.PassLevelNum);
        play.Do("wait 1.4");
        // The settlement is still absent at 1.4 s and present at 1.6 s.
        Assert.DoesNotContain(Settle, play.Show());
        play.Do("wait 0.2");
        string screen = play.Show();
        // The amount is the text between the first pair of quotes on the rewardNum_text line.
        int hb = int.Parse(screen.Split('\n').First(l => l.StartsWith(Settle + "rewardNum_text")).Split('"')[1]);
        Assert.InRange(hb, 30, 31); // a new user's first levels: newDiamondMaxAward 30-32
        Assert.Contains(Settle + "three \"今日剩余1次\" [button]", screen);
    }

    [Fact]
    public void TheTwinOfAFoundSpotCountsNoSecondMarker()
    {
        using var play = Start();
        play.Tap(Spot(1));
        Assert.Equal(1, Markers(play.Tap(Spot(1) + "/twin")));
        // Tapping spot 2's twin marks spot 2 itself. With two of three spots found, the level
        // stays at 1.
        play.Tap(Spot(2) + "/twin");
        Assert.True(Marked(Spot(2)));
        Assert.Equal(1, Play.Data.LevelGrade);
    }

    [Fact]
    public void PastTheDailyLevelLimitATapOnlySaysSo()
    {
        using var play = Start();
        // One past the daily maximum of passed levels makes every spot tap refuse.
        Play.Data.PassLevelNum = GameDataManager.Get.MaxPassLevelNum + 1;
        Host.FindPath("Canvas").transform.position = new Vector3(540, 960, 0); // a phone's canvas sits at the screen's centre
        Assert.Contains("\"已达到今日关卡上限！\"", play.Tap(Spot(1)));
        Assert.False(Marked(Spot(1)));
        play.Do("wait 1.6");
        // The rising tooltip is checked in canvas-local coordinates, within one unit.
        Assert.Equal(100, Host.FindPath("Canvas/Tooltip(Clone)").transform.localPosition.y, 1); // risen 100 in the canvas
    }

    [Fact]
    public void HintSolvesOneSpotPerTapThenThroughAVideoAndRefusesPastTheLevelsCount()
    {
        using var play = Start();
        PlayerPrefs.SetInt("提示次数", 1);
        // RefView redraws the hint button, so the preset count of 1 shows as X1.
        FindDifferentCoreCtr.Ins.RefView();
        Assert.Contains(Hint + "/Text \"X1\"", play.Show());
        // A stored hint solves spot 1 and its twin at once. It brings the count to 0, which hides
        // the count text.
        string screen = play.Tap(Hint);
        Assert.True(Marked(Spot(1)) && Marked(Spot(1) + "/twin"));
        Assert.DoesNotContain(Hint + "/Text", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("提示次数", 5));
        // With no hints left, the tap starts a video. Spot 2 is only marked after the video's two
        // seconds.
        play.Tap(Hint);
        Assert.False(Marked(Spot(2)));
        play.Do("wait 2");
        Assert.True(Marked(Spot(2)));
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        play.Tap(Hint);
        play.Do("wait 1");
        // The third spot solved by hint finishes the level.
        Assert.Equal(2, Play.Data.LevelGrade); // the third hint solved the last spot
        // During the wait before the settlement, a hint tap only gets a waiting tooltip.
        Assert.Contains("\"请等待结算本关\"", play.Tap(Hint));
        play.Do("wait 2");
        // Once the settlement has run, the tap gets a different refusal text.
        Assert.Contains("\"已到本关可提示上限！\"", play.Tap(Hint));
    }

    [Fact]
    public void MultipleRewardPaysTheMultipleThenTheFallingEnvelopeOnAnEvenLevel()
    {
        using var play = Start();
        Win(play);
        int hb = Play.Data.HBMoney;
        int amount = int.Parse(play.Show().Split('\n').First(l => l.StartsWith(Settle + "rewardNum_text")).Split('"')[1]);
        // The three button plays a video. After it, the award panel shows ten times the settlement
        // amount.
        play.Tap(Settle + "three");
        play.Do("wait 2");
        string screen = play.Show();
        Assert.Contains(Award + "awardNum_text \"" + amount * 10 + "\"", screen); // the first multiple is x10
        // The next level's spots are already on screen under the award panel.
        Assert.Contains("Level2(Clone)/area/spot4", screen);
        screen = play.Tap(Award + "getAward");
        Assert.Equal(hb + amount * 10, Play.Data.HBMoney);
        // Finishing level 1 moves play to level 2, an even level, so claiming also opens the HB
        // envelope panel.
        Assert.Contains(Root + "HbAwardPanel(Clone)/get_button", screen);
        play.Tap(Root + "HbAwardPanel(Clone)/get_button");
        // Its get_button adds between 5 and 9 HB on top of the multiple.
        Assert.InRange(Play.Data.HBMoney, hb + amount * 10 + 5, hb + amount * 10 + 9);
        play.Do("wait 2");
        Assert.True(Play.Logged("SETT----展示插屏广告"));
    }

    [Fact]
    public void PlainClaimOnAnOddLevelShowsTheFullScreenAdAndNoEnvelope()
    {
        using var play = Start();
        // This win finishes level 2 and lands on level 3, an odd level, so no envelope panel
        // follows the claim.
        Play.Data.LevelGrade = 2;
        Win(play);
        int hb = Play.Data.HBMoney;
        play.Tap(Settle + "putonglingqu");
        string screen = play.Tap(Award + "getAward");
        Assert.Equal(3, Play.Data.LevelGrade);
        Assert.InRange(Play.Data.HBMoney - hb, 30, 31);
        Assert.DoesNotContain("HbAwardPanel(Clone)/get_button", screen);
        play.Do("wait 2");
        Assert.True(Play.Logged("SETT----展示插屏广告"));
        // The plain claim plays no video.
        Assert.Equal(0, Play.Data.DayLookAdSumNum);
    }

    [Fact]
    public void AWinWithoutHbAfterOneWithHbOpensTheNextSettlementOncePerTap()
    {
        using var play = Start();
        Play.Data.LevelGrade = 2;
        Win(play);
        play.Tap(Settle + "putonglingqu");
        play.Tap(Award + "getAward");
        // Zero makes the next win's amount 0. The factor goes back to 1 before the tap, so only
        // the settlement shown on screen depends on it.
        GameManager.coinFactor = 0; // the server's factor makes this win's HB amount 0
        Win(play);
        Assert.Contains(Settle + "rewardNum_text \"0\"", play.Show());
        GameManager.coinFactor = 1;
        // Counts the log lines containing this text before the tap. A single plain claim must add
        // exactly one such line.
        int opened = Play.Lines().Count(l => l.Contains("几倍"));
        play.Tap(Settle + "putonglingqu");
        Assert.Equal(opened + 1, Play.Lines().Count(l => l.Contains("几倍")));
    }

    [Fact]
    public void FifthLevelClaimOpensTheRedEnvelopeWhichPaysAnOldLevelThroughAVideo()
    {
        using var play = Start();
        // Winning level 5 makes the settlement announce the red envelope.
        Play.Data.LevelGrade = 5;
        Win(play);
        Assert.Contains(Settle + "tootipt_text \"通过本关可领取红包\"", play.Show());
        play.Tap(Settle + "putonglingqu");
        play.Tap(Award + "getAward");
        int hb = Play.Data.HBMoney;
        string screen = play.Tap(Root + "OpenHbPanel(Clone)/open");
        // Opening the envelope credits nothing at once. The 150 to 169 HB come only after the
        // two-second video, and getnum shows the same amount.
        Assert.Equal(hb, Play.Data.HBMoney);
        play.Do("wait 2");
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        Assert.InRange(Play.Data.HBMoney - hb, 150, 169); // level 6 of a new user: HBMoneyMaxAward
        Assert.Contains(Root + "OpenHbPanel(Clone)/getnum \"" + (Play.Data.HBMoney - hb) + "\"", play.Show());
    }

    [Fact]
    public void ANewUsersFirstRedEnvelopePaysOneHbAwardAtOnce()
    {
        using var play = new Play();
        // Login is done by hand here, so the first red envelope is opened rather than closed.
        play.Tap(Root + "WXLoginPlane(Clone)/toggle");
        play.Tap(Root + "WXLoginPlane(Clone)/login_button");
        play.Do("wait 3");
        string screen = play.Tap(Root + "OpenHbPanel(Clone)/open");
        // The first envelope pays OneHBAward at once with no video, and both texts show 2000.
        Assert.Equal(GameManager.OneHBAward, Play.Data.HBMoney);
        Assert.Contains(Root + "OpenHbPanel(Clone)/getnum \"2000\"", screen);
        Assert.Contains("HomeMainPlane(Clone)/hbMoney_text \"2000\"", screen);
        Assert.Equal(0, Play.Data.DayLookAdSumNum);
    }

    [Fact]
    public void HbCreditsStopAtTheDailyMaximum()
    {
        using var play = Start();
        // Leaves 10 HB before the daily maximum, so the first claim of a 30 HB settlement is cut
        // to 10 and the second is refused.
        Play.Data.DayBuyHBMoney = GameDataManager.Get.MaxHbMoney - 10;
        Win(play);
        int hb = Play.Data.HBMoney;
        play.Tap(Settle + "putonglingqu");
        play.Tap(Award + "getAward");
        Assert.Equal(hb + 10, Play.Data.HBMoney);
        Win(play);
        play.Tap(Settle + "putonglingqu");
        Assert.Contains("\"今日可获得的红包已到上限！\"", play.Tap(Award + "getAward"));
        Assert.Equal(hb + 10, Play.Data.HBMoney);
    }
}
