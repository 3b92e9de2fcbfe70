// Parts that nothing started: go-work, recommended apps, the continuous-click envelope, bubbles, the daily reset and
// the download-an-app task.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UnstartedPartsTests
{
    /// <summary>
    /// Path prefixes for the home, go-work and menu panels. Each test appends a child name, both to
    /// tap it and to search for it in the text that Show() returns.
    /// </summary>
    const string Home = "Canvas/UIRoot/Default/HomeMainPlane(Clone)/";
    const string Work = "Canvas/UIRoot/Default/GoWorkPanle(Clone)/";
    const string Menu = "Canvas/UIRoot/Middle/MenuPanel(Clone)/";

    [Fact]
    public void GoWorkShiftEndsByTheServerClockAndPaysThroughAVideo()
    {
        using var play = new Play();
        play.LogIn();
        // Starting a shift logs the start and sets a countdown from the server clock. The text
        // reads 60:00, or 59:59 if a second has passed, and goWorkNum reads 4 right after the
        // start.
        play.Tap(Home + "gowordBut");
        play.Tap(Work + "goWork_but");
        string screen = play.Show();
        Assert.True(Play.Logged("去打工了"));
        Assert.Matches("DownTime_text \"(60:00|59:59)后可领取\"", screen);
        Assert.Equal(4, GameDataManager.Get.GoWorkModel.goWorkNum);

        // Moving the server clock one hour ahead ends the shift. The two-second wait lets the
        // panel's update notice this; after it the countdown text is gone and the home dot
        // hongdian3 is on.
        Play.Server.Clock = () => DateTime.Now.AddHours(1);
        play.Do("wait 2");
        Assert.True(Play.Logged("可以领取"));
        Assert.DoesNotContain(Work + "DownTime_text", play.Show());
        Assert.True(UIManager.Get.GetPanel<HomeMainPlane>().hongdian3.activeSelf);

        // A second tap on goWork_but claims the shift through a video. After the wait HBMoney has
        // grown by GameManager.GoWordAward. Closing the AwardPanel clears isWork, and goWorkNum
        // stays at 4, so claiming uses no further shift.
        int hb = Play.Data.HBMoney;
        play.Tap(Work + "goWork_but");
        play.Do("wait 2");
        Assert.Equal(hb + GameManager.GoWordAward, Play.Data.HBMoney);
        play.Tap("Canvas/UIRoot/Default/AwardPanel(Clone)/getAward");
        Assert.False(GameDataManager.Get.GoWorkModel.isWork);
        Assert.Equal(4, GameDataManager.Get.GoWorkModel.goWorkNum);
    }

    [Fact]
    public void RecommendTabListsTheServersAppsButNotTheGameWithTheirIcons()
    {
        using var play = new Play();
        // The one-second wait gives the server's app list and icons time to arrive before Show()
        // is read.
        play.Tap(Menu + "recommend");
        play.Do("wait 1");
        string screen = play.Show();
        Assert.Contains("Canvas/UIRoot/Default/RecommendPanel(Clone)/GridPanent/Grid(Clone)/name \"方块消除\"", screen);
        Assert.Contains("/daxiao \"28M\"", screen);
        Assert.Contains("/downNum \"8600次\"", screen);
        // The game's own entry is left out of the list, so only two grids are built even though
        // RecommendTool holds three loaded icons.
        Assert.DoesNotContain("FindDifferences", screen);
        var grids = UIManager.Get.GetPanel<RecommendPanel>().GridPanent.GetComponentsInChildren<RecommendGrid>();
        Assert.Equal(2, grids.Length);
        Assert.All(grids, g => Assert.NotNull(g.icon.texture));
        Assert.Equal(3, RecommendTool.Get.iconList.Count(t => t != null && t.width > 0));
    }

    /// <summary>
    /// The envelope sits under its own canvas rather than under UIRoot, so it needs its own path
    /// prefix.
    /// </summary>
    const string Envelope = "Canvas/ContinuousClick/ContinuousClickHB/";

    [Fact]
    public void EnvelopeShowsOnHomeHidesOnOtherTabsAndPaysAfterEightTaps()
    {
        using var play = new Play();
        play.LogIn();
        play.Tap(Menu + "play");
        Assert.Contains(Envelope + "ContinuousClickHBBut [touch]", play.Show());
        int hb = Play.Data.HBMoney;
        // Seven taps fill the slider to 7. The eighth tap pays 20 to 30 HBMoney straight away
        // without a panel, logs that amount and resets the slider to 0; CurrDayMaxAwardNum then
        // reads 2.
        for (int i = 0; i < 7; i++) play.Tap(Envelope + "ContinuousClickHBBut");
        Assert.Contains(Envelope + "Slider [slider 7]", play.Show());
        string screen = play.Tap(Envelope + "ContinuousClickHBBut");
        Assert.Contains(Envelope + "Slider [slider 0]", screen);
        Assert.InRange(Play.Data.HBMoney - hb, 20, 30);
        Assert.True(Play.Logged("不打开页面直接给奖励--红包币" + (Play.Data.HBMoney - hb)));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrDayMaxAwardNum"));

        hb = Play.Data.HBMoney;
        // The next round takes only three taps. This time it opens HbAwardPanel, and its
        // get_button pays another 20 to 30.
        for (int i = 0; i < 3; i++) screen = play.Tap(Envelope + "ContinuousClickHBBut");
        Assert.True(Play.Logged("打开奖励红包页面奖励--红包币"));
        Assert.Contains("HbAwardPanel(Clone)/hb_text", screen);
        play.Tap("Canvas/UIRoot/Default/HbAwardPanel(Clone)/get_button");
        Assert.InRange(Play.Data.HBMoney - hb, 20, 30);

        // On the task tab the envelope is missing from the screen entirely, not just inactive.
        play.Tap(Menu + "task");
        Assert.DoesNotContain(Envelope, play.Show());

        // The server's feed switch keeps it hidden on every tab.
        Play.Server.Config["adFeed"] = 0;
        // adFeed is set before Restart so that the restarted game reads it. Tapping task and then
        // play checks that the envelope stays hidden even after returning to the play tab.
        using var again = play.Restart();
        again.Tap(Menu + "task");
        again.Tap(Menu + "play");
        Assert.DoesNotContain(Envelope, again.Show());
    }

    [Fact]
    public void PastTheServersAdFeedNumTheEnvelopePaysNothing()
    {
        // The config is set before the Play is built so that adFeedNum 1 applies from the start.
        // The first eight taps pay once, the next eight pay nothing and log the warning, and
        // CurrDayMaxAwardNum stays at 2.
        Play.Server.Config["adFeedNum"] = 1;
        using var play = new Play();
        play.Tap(Menu + "play");
        for (int i = 0; i < 8; i++) play.Tap(Envelope + "ContinuousClickHBBut");
        int hb = Play.Data.HBMoney;
        Assert.True(hb > 0);
        for (int i = 0; i < 8; i++) play.Tap(Envelope + "ContinuousClickHBBut");
        Assert.Equal(hb, Play.Data.HBMoney);
        Assert.True(Play.Logged("请勿连续点击"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrDayMaxAwardNum"));
    }

    [Fact]
    public void FirstBubbleComesAfterItsDelayAndPaysThroughHbAwardPanel()
    {
        using var play = new Play();
        // BubbleManager waits 14 s of wall-clock time (Task.Delay) for the day's first bubble.
        var until = DateTime.Now.AddSeconds(25);
        while (!Play.Logged("出现气泡") && DateTime.Now < until)
        {
            System.Threading.Thread.Sleep(200);
            play.Do("wait 0.2");
        }
        // The bubble is the unnamed New Game Object under the home panel, and DayGetNum counts it
        // as the day's first.
        string bubble = Home + "New Game Object";
        Assert.Contains(bubble + " [button]", play.Show());
        Assert.Equal(1, BubbleManager.ins.DayGetNum);
        int hb = Play.Data.HBMoney;
        // Tapping the bubble shows the logged interstitial and opens HbAwardPanel. The 10 to 20
        // payment lands only after get_button plus one short wait, and by then the bubble has been
        // removed.
        string screen = play.Tap(bubble);
        Assert.Contains("HbAwardPanel(Clone)/get_button [button]", screen);
        Assert.True(Play.Logged("[Activity] CSJ interstitial shown and closed"));
        play.Tap("Canvas/UIRoot/Default/HbAwardPanel(Clone)/get_button");
        play.Do("wait 0.1");
        Assert.InRange(Play.Data.HBMoney - hb, 10, 20);
        Assert.DoesNotContain(bubble, play.Show());
    }

    [Fact]
    public void ANewDaySeenByTheTimeKeeperResetsTheDaysCounts()
    {
        // Returning seeds PlayerPrefs before the game starts. With the last online time set one
        // day back, the time keeper sees a new day.
        using var play = Play.Returning(() =>
        {
            PlayerPrefs.SetString("ListOnLineTime", DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetInt("LuckyDrow", 0);
            PlayerPrefs.SetInt("DayGetNum", 6);
            PlayerPrefs.SetInt("CurrDayMaxAwardNum", 4);
            PlayerPrefs.SetString("GoWorkModel", JsonUtility.ToJson(new GoWorkModel { goWorkNum = 0 }));
            PlayerPrefs.SetString("OnLineNumModel", JsonUtility.ToJson(new OnLineNumModel { residueDegree = 2 }));
        });
        Assert.True(Play.Logged("不是一天"));
        Assert.Contains("刷新任务", Play.Lines());
        // The reset refills LuckyDrow from 0 to 10, deletes CurrDayMaxAwardNum, raises goWorkNum
        // from 0 to 5 and residueDegree from 2 to 8, and moves LastOnLineTime to today.
        Assert.Equal(10, PlayerPrefs.GetInt("LuckyDrow"));
        Assert.False(PlayerPrefs.HasKey("CurrDayMaxAwardNum"));
        Assert.Equal(5, GameDataManager.Get.GoWorkModel.goWorkNum);
        Assert.Equal(8, OnLineAward.Get.OnLineNumModel.residueDegree);
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(WEBTimeManagerScript.LastOnLineTime).Date);
    }

    [Fact]
    public void DownloadTaskSeesTheAppTheAdInstalledOnResumeAndPays()
    {
        using var play = Play.Returning(() => PlayerPrefs.SetString("GamePlayerDataModel",
            JsonUtility.ToJson(new GamePlayerDataModel { WithdrawNum = 2000 })));
        const string Task = "Canvas/UIRoot/Default/DownLoadTaskPanel(Clone)/";
        string screen = play.Tap(Home + "downloadtaskbut");
        Assert.Contains(Task + "tooltip \"今日剩余5次\"", screen);
        // The install list is counted before the task starts. This lets the test check that the
        // count is logged and that the ad adds exactly one app.
        int apps = com.solrezo.install.GetAppTool.Installed.Count;
        play.Tap(Task + "start");
        play.Do("wait 1");
        Assert.True(Play.Logged("APP数量" + apps));
        // The suffix is the ad platform index; with the default server config, index 0 is used.
        Assert.True(Play.Logged("展示下载任务广告--0"));
        Assert.Equal(apps + 1, com.solrezo.install.GetAppTool.Installed.Count);

        // Pause followed by resume runs the completion check, which logs the new app count and
        // marks the task accomplished.
        play.Do("pause");
        play.Do("resume");
        Assert.True(Play.Logged("判断下载任务是否完成时APP数量" + (apps + 1)));
        Assert.True(DownLoadTaskTool.Get.IsAccomplish);
        int hb = Play.Data.HBMoney;
        // With the task accomplished, tapping start pays 1000 HBMoney at once. Closing the
        // AwardPanel lowers the remaining count from 5 to 4 and clears IsAccomplish.
        play.Tap(Task + "start");
        Assert.Equal(hb + 1000, Play.Data.HBMoney);
        screen = play.Tap("Canvas/UIRoot/Default/AwardPanel(Clone)/getAward");
        Assert.Contains(Task + "tooltip \"今日剩余4次\"", screen);
        Assert.False(DownLoadTaskTool.Get.IsAccomplish);
    }

    [Fact]
    public void DownloadTaskSkipsAPlatformTheServerSwitchedOff()
    {
        // With downTask "0-1-0" set before start, the task passes over index 0 and shows the ad at
        // index 1.
        Play.Server.Config["downTask"] = "0-1-0";
        using var play = Play.Returning(() => PlayerPrefs.SetString("GamePlayerDataModel",
            JsonUtility.ToJson(new GamePlayerDataModel { WithdrawNum = 2000 })));
        play.Tap(Home + "downloadtaskbut");
        play.Tap("Canvas/UIRoot/Default/DownLoadTaskPanel(Clone)/start");
        play.Do("wait 1");
        Assert.True(Play.Logged("展示下载任务广告--1"));
        Assert.False(Play.Logged("展示下载任务广告--0"));
    }

    [Fact]
    public void GoWorkPanelSaysTheDaysShiftsAreUsedUp()
    {
        // With goWorkNum seeded at 0, the tap shows the used-up text instead of a countdown, logs
        // no shift start and leaves hongdian3 off.
        using var play = Play.Returning(() => PlayerPrefs.SetString("GoWorkModel", JsonUtility.ToJson(new GoWorkModel { goWorkNum = 0 })));
        play.Tap(Home + "gowordBut");
        string screen = play.Tap(Work + "goWork_but");
        Assert.Contains(Work + "DownTime_text \"今日打工次数以用完！\"", screen);
        Assert.False(Play.Logged("去打工了"));
        Assert.False(UIManager.Get.GetPanel<HomeMainPlane>().hongdian3.activeSelf);
    }

    [Fact]
    public void TheSameDayResetsNothing()
    {
        using var play = Play.Returning(() =>
        {
            // The last online time is today, so no new day is logged and LuckyDrow stays 0. The
            // default of 10 passed to GetInt would show up if the key had been deleted.
            PlayerPrefs.SetString("ListOnLineTime", DateTime.Now.ToString());
            PlayerPrefs.SetInt("LuckyDrow", 0);
        });
        Assert.NotNull(WEBTimeManagerScript.CurrentTime);
        Assert.False(Play.Logged("不是一天"));
        Assert.Equal(0, PlayerPrefs.GetInt("LuckyDrow", 10));
    }

    [Fact]
    public void ADownloadTaskPastItsHalfHourIsDropped()
    {
        // The seeded task's dueDataTime passed a minute ago. On resume the task is dropped:
        // IsAccomplish stays false, the saved dueDataTime is emptied, and the app count is never
        // checked.
        using var play = Play.Returning(() => PlayerPrefs.SetString("DownLoadTaskModel",
            JsonUtility.ToJson(new DownLoadTaskModel { AppNum = 0, dueDataTime = DateTime.Now.AddMinutes(-1).ToString() })));
        play.Do("pause");
        play.Do("resume");
        Assert.False(DownLoadTaskTool.Get.IsAccomplish);
        Assert.Equal("", JsonTool.Read<DownLoadTaskModel>().dueDataTime);
        Assert.False(Play.Logged("判断下载任务是否完成时APP数量"));
    }
}
