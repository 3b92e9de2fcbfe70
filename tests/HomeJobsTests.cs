// The lucky wheel, the daily tasks and the cheats (秘籍) panel.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HomeJobsTests
{
    /// <summary>
    /// Every panel these tests tap is instantiated under this root. The other constants add each
    /// panel's clone name, so assertions can match lines of the screen dump by their path prefix.
    /// </summary>
    const string Root = "Canvas/UIRoot/Default/";
    const string Wheel = Root + "LuckTurntableCanvas(Clone)/";
    const string Award = Root + "AwardPanel(Clone)/";
    const string Tasks = Root + "TaskPanel(Clone)/everyParent/";
    const string Cheats = Root + "CheatsPanel(Clone)/";

    /// <summary>
    /// Finds a daily task by its describe text. First throws when no task carries that text, so a
    /// renamed task fails the test at this lookup rather than at a later assertion.
    /// </summary>
    static Task Daily(string describe) => GameDataManager.Get.GameTaskModel.everydayTask.First(t => t.describe == describe);

    /// <summary>
    /// Taps the spin button, lets five seconds of game time pass and returns the screen dump. The
    /// award panel of that spin is already part of the returned text.
    /// </summary>
    static string Spin(Play play)
    {
        play.Tap(Wheel + "StarBagTruntableButton");
        play.Do("wait 5"); // a video first at 8, 5 and 2; the pointer turns 3 s
        return play.Show();
    }

    [Fact]
    public void LuckyWheelSpinsCreditsCountsDownAndTakesAVideoAtEight()
    {
        using var play = LevelTests.Start();
        // The wheel opens from the home lottery button with ten spins left.
        Assert.Contains(Wheel + "TruntableNumText \"剩余次数:10\"", play.Tap(Root + "HomeMainPlane(Clone)/lotteryBut"));
        string screen = Spin(play);
        // The first spin of a fresh phone is repeatable because Play seeds Random with a fixed
        // value. The last argument allows one degree of float error in the final rotation.
        Assert.Equal(270, Host.FindPath(Wheel + "PrizeBGImage").transform.eulerAngles.z % 360, 1); // 4 turns and the prize angle
        Assert.Contains(Award + "awardNum_text \"1\"", screen); // a hint
        // Claiming this prize credits no HB. It shows the new hint count in a tooltip instead.
        Assert.Contains("Game/Tooltip/Text \"X6\"", play.Tap(Award + "getAward"));
        Spin(play);
        play.Tap(Award + "getAward");
        // The balance is read after two claimed spins, so the checks below measure only the third
        // spin.
        int hb = Play.Data.HBMoney;
        Assert.Contains(Wheel + "TruntableNumText \"剩余次数:8\"", play.Show());
        // At eight spins left a video plays before the pointer turns. That is why the video
        // counter reads 1 and the 100 HB are credited before the award panel is claimed.
        screen = Spin(play);
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        Assert.Equal(hb + 100, Play.Data.HBMoney);
        Assert.Contains(Award + "awardNum_text \"100\"", screen);
        Assert.Contains(Wheel + "TruntableNumText \"剩余次数:7\"", screen);
        play.Tap(Award + "getAward");
        // Claiming the third prize adds nothing more, so its credit happens once, at spin time.
        Assert.Equal(hb + 100, Play.Data.HBMoney);
        // The LuckyDrow pref holds the spins left: 10 minus three spins gives 7.
        Assert.Equal(7, PlayerPrefs.GetInt("LuckyDrow"));
        Assert.Equal(3, Daily("玩大转盘5次").condition[0].nowAmount);
    }

    [Fact]
    public void TheMenuToggleOpensTheWheelWhichRefusesAtZero()
    {
        using var play = LevelTests.Start();
        // The stored count is zeroed before the panel opens, and the panel shows that value when
        // it opens.
        PlayerPrefs.SetInt("LuckyDrow", 0);
        Assert.Contains(Wheel + "TruntableNumText \"剩余次数:0\"", play.Tap("Canvas/UIRoot/Middle/MenuPanel(Clone)/my"));
        // At zero the tap yields only the used-up tooltip, and the spin task is not advanced.
        Assert.Contains("\"今日次数已用完\"", play.Tap(Wheel + "StarBagTruntableButton"));
        Assert.Equal(0, Daily("玩大转盘5次").condition[0].nowAmount);
    }

    [Fact]
    public void TasksListProgressPayAFinishedTaskAndTheTenVideoTaskWaits120s()
    {
        using var play = LevelTests.Start();
        string screen = play.Tap("Canvas/UIRoot/Middle/MenuPanel(Clone)/task");
        Assert.Contains(Tasks + "taskGo(Clone)/describe \"今日看视频1次\"", screen);
        // The ten-video task row is listed at the top with no progress.
        Assert.Contains(Tasks + "tentaskGo(Clone)/toState \"0/10\"", screen);
        int hb = Play.Data.HBMoney;
        // Its getAward plays a video. After the two seconds it takes, the 100 HB are already
        // credited before the award panel is claimed.
        play.Tap(Tasks + "tentaskGo(Clone)/getAward");
        play.Do("wait 2");
        Assert.Equal(hb + 100, Play.Data.HBMoney);
        screen = play.Tap(Award + "getAward");
        Assert.Contains(Tasks + "tentaskGo(Clone)/toState \"1/10\"", screen);
        // The countdown starts from 2:00, the 120 seconds this task waits between videos.
        Assert.Contains(Tasks + "tentaskGo(Clone)/downTimeText \"2:00\"", screen);
        // The same video also finished the one-video daily task.
        Assert.True(Daily("今日看视频1次").condition[0].isFinish);

        // the first task below the ten-video task is now the finished one
        Assert.Contains(Tasks + "taskGo(Clone)/toState \"1/1\"", screen);
        play.Tap(Tasks + "taskGo(Clone)/getAward");
        play.Do("wait 2");
        // minGetAward is the smaller claim of the award panel; it adds 60 HB without a video.
        play.Tap(Award + "minGetAward");
        Assert.Equal(hb + 100 + 60, Play.Data.HBMoney);
        play.Tap(Award + "getAward");
        Assert.True(Daily("今日看视频1次").IsGet);

        // A tap during the countdown plays no video, so the video counter stays at 1.
        play.Tap(Tasks + "tentaskGo(Clone)/getAward");
        play.Do("wait 2");
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        play.Do("wait 120");
        // Once 120 seconds have passed, the same tap plays the second video.
        play.Tap(Tasks + "tentaskGo(Clone)/getAward");
        play.Do("wait 2");
        Assert.Equal(2, Play.Data.DayLookAdSumNum);
    }

    [Fact]
    public void AWonLevelCountsThePlayTasksAndAMustWatchTaskPaysOnlyThroughAVideo()
    {
        using var play = LevelTests.Start();
        // Progress is preset to 4, so the single win below completes the five-level task.
        Daily("今日过5关").condition[0].nowAmount = 4;
        LevelTests.Win(play);
        // That one win also counts toward the thirty-level task.
        Assert.Equal(1, Daily("今日过30关").condition[0].nowAmount);
        Assert.True(Daily("今日过5关").condition[0].isFinish);
        Assert.Contains(Tasks + "taskGo(Clone)/describe \"今日过5关\"", play.Tap("Canvas/UIRoot/Middle/MenuPanel(Clone)/task"));
        play.Tap(Tasks + "taskGo(Clone)/getAward");
        play.Do("wait 3");
        // This task's award panel has no minGetAward, so its reward can only be claimed through
        // the video behind getAward.
        Assert.DoesNotContain(Award + "minGetAward", play.Show());
        int hb = Play.Data.HBMoney;
        play.Tap(Award + "getAward");
        play.Do("wait 2");
        // The 160 HB arrive after the two-second video, together with the task's IsGet flag.
        Assert.Equal(hb + 160, Play.Data.HBMoney);
        Assert.Equal(1, Play.Data.DayLookAdSumNum);
        Assert.True(Daily("今日过5关").IsGet);
    }

    /// <summary>Wins level 6 and claims: back home at level 7.</summary>
    static string ReachLevel7(Play play)
    {
        // Sets the level directly, so a single win lands on level 7.
        Play.Data.LevelGrade = 6;
        LevelTests.Win(play);
        play.Tap("Canvas/UIRoot/Default/SettlementPanel(Clone)/putonglingqu");
        return play.Show();
    }

    [Fact]
    public void CheatsOpenAtLevel7AndPayOnceAfterTheSettingIsMade()
    {
        using var play = LevelTests.Start();
        string screen = ReachLevel7(play);
        // At level 7 the cheats panel opens by itself, and the home screen gains the mijiBut
        // button.
        Assert.Contains(Cheats + "tishi \"未设置广告权限！\"", screen);
        Assert.Contains(Root + "HomeMainPlane(Clone)/mijiBut [button]", screen);
        // An award panel from the settlement claim is still open and is claimed first.
        play.Tap(Award + "getAward");
        play.Tap(Cheats + "shezhi");
        Assert.True(Play.Logged("[phone] app settings opened"));
        int hb = Play.Data.HBMoney;
        // A pause followed by a resume is how the game sees the player come back from the phone
        // settings. On resume it pays HBCheatsAward once and removes mijiBut.
        play.Do("pause");
        play.Do("resume");
        screen = play.Show();
        Assert.Equal(hb + GameManager.HBCheatsAward, Play.Data.HBMoney);
        Assert.Contains(Award + "awardNum_text \"200\"", screen);
        Assert.DoesNotContain("mijiBut", screen);
        play.Tap(Award + "getAward");
        Assert.True(Play.Data.IsGetSettingAward);
        // After IsGetSettingAward is set, another pause and resume pays nothing.
        play.Do("pause");
        play.Do("resume");
        Assert.Equal(hb + GameManager.HBCheatsAward, Play.Data.HBMoney);
    }

    [Fact]
    public void TheHomeMijiButtonOpensCheatsAndReturningWithoutTheSettingPaysNothing()
    {
        using var play = LevelTests.Start();
        ReachLevel7(play);
        play.Tap(Award + "getAward");
        play.Tap(Cheats + "back");
        Assert.Contains(Cheats + "tishi \"未设置广告权限！\"", play.Tap(Root + "HomeMainPlane(Clone)/mijiBut"));
        play.Tap(Cheats + "shezhi");
        // The resume check reads this flag. With it off, returning pays nothing and IsGoSetting
        // reads false afterwards.
        com.solrezo.install.Tool.UsageAccessGranted = false; // switched back off before returning
        int hb = Play.Data.HBMoney;
        play.Do("pause");
        play.Do("resume");
        Assert.Equal(hb, Play.Data.HBMoney);
        Assert.False(Play.Data.IsGoSetting);
        Assert.Contains(Root + "HomeMainPlane(Clone)/mijiBut [button]", play.Show());
    }

    [Fact]
    public void APhoneWithTheSettingMadeGetsNoCheatsPanel()
    {
        // The world is built without starting the game, so the permission flag is set before the
        // first start reads it. The test then loads scene 0 and waits itself.
        using var play = new Play(false);
        com.solrezo.install.Tool.UsageAccessGranted = true;
        SceneManager.LoadScene(0);
        play.Do("wait 6");
        play.LogIn();
        play.Tap(Root + "OpenHbPanel(Clone)/tixian");
        string screen = ReachLevel7(play);
        Assert.DoesNotContain(Cheats, screen);
        Assert.DoesNotContain("mijiBut", screen);
    }
}
