/*
 * Runs game startup and holds shared flags, reward formulas and timer helpers for the rest of the
 * game. Start opens the home panel, loads game data and the guide, accepts daily tasks and, when
 * IsHaveWifi is set, fetches offline earnings and server data. It then starts two endless
 * coroutines that poll HttpTool every 60 and 300 seconds. Resuming the app, returning to the main
 * menu and finishing a round each re-check whether the cart button or cheats panel should show,
 * using JudgeInstall and LevelGrade. Most reward amounts are scaled by GetCoinFactor, which
 * switches between two static multipliers above level 50.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{

    #region 属性定义
    private static GameManager ins;
    /// <summary>
    /// Assigned in Awake, so a script that reads Ins before this object's Awake has run gets null.
    /// </summary>
    public static GameManager Ins;

    public bool IsSameData = false;
    //判断是够打开了授权
    public static bool IsOpenSing = false;

    public static bool IsOpenFee = false;
    //判断是否打开了微信分享、微信登入等
    public bool isAdvance = false;
    //判断是否返回了主页面
    public static bool IsGoMain = false;
    //是否开启了结算单例，保证结算协程效率
    public bool IsSettlement = false;

    //大接口
    public TextAsset tex;

    /// <summary>
    /// Fetched from UIManager on the first Start; its UpdateGame coroutine runs on this
    /// MonoBehaviour, so it stops if this object is disabled or destroyed.
    /// </summary>
    private GoWorkPanle goworkPanle;
    /// <summary>
    /// Guards AppTask so that calls with the default argument accept tasks only once per instance;
    /// passing false skips the guard.
    /// </summary>
    private bool isapp = false;
    //当前开了几次矿车
    private int curropenmijiIndex = 0;


    /// <summary>
    /// Number of wins, counted in curropenmijiIndex, that GoMain needs above level 8 before it
    /// offers the cheats panel again.
    /// </summary>
    private int openmijiIndex = 6;


    //是否安装了其他应用记录
    public static bool IsHaveJudgeInstall=false;

    private bool IsSInit = false;

    public TextAsset Text;

    public const int GoWordAward = 5000;

    public const string WXID = "YOUR_WECHAT_APP_ID";

    public const int DownLoadVersion = 100;
    #endregion

    private void Awake()
    {
        Ins = this;
    }

    private void Start()
    {

        #region 打开首页
        // Both sync flags start false, so unless TestSync or another assignment set them first,
        // IsNeedSync is raised here.
        IsGoMain = true;
        if (!IsSyncData || !IsSyncTime) {
            IsNeedSync = true;
        }
        UIManager.Get.OpenUI<HomeMainPlane>();

        GameDataManager.Get.Init();

        FindDifferentCoreCtr.Ins.StartGame();

        //加载存储数据
        GuideManager.Get.FindGuideInfo();
        //如果是第一关则开启新手引导
        if (GameDataManager.Get.GameDataModel.LevelGrade == 1) {
            GuideManager.Get.StartGuideOver(1);
        }
        // Called with the default argument, which sets isapp and makes later default calls return
        // at once.
        AppTask();
        #endregion

        // Opening and then hiding the task panel in the same frame runs it through UIManager's
        // open path without leaving it on screen.
        UIManager.Get.OpenUI<TaskPanel>();
        UIManager.Get.HideUI<TaskPanel>();
        // IsHaveWifi defaults to true, so offline earnings and the APK refresh run unless
        // something cleared the flag before Start.
        if (IsHaveWifi)
        {
            OffLineEarnings();
            HttpTool.Get.RefreshApk();
        }

        // Only players with a saved token see the splash ad; the opposite case opens the login
        // panel at the end of Start.
        if (!string.IsNullOrEmpty(GameDataManager.Get.GameDataModel.Token))
        {
            AdManager.Get.ShowSplashAd();
        }
        if (goworkPanle == null)
        {
            goworkPanle = UIManager.Get.GetPanel<GoWorkPanle>();
        }
        StartCoroutine(goworkPanle.UpdateGame());
        // Handles any pending IsGoSetting flag at launch, before the cart button's visibility is
        // set.
        MijiFun();
        // The button shows only when JudgeInstall is false and the level is at least 7;
        // JudgeInstall returns true whenever IsOpenHB is off, which keeps the button hidden.
        UIManager.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(!JudgeInstall() && GameDataManager.Get.GameDataModel.LevelGrade >= 7);
        // LoopFun invokes its action before its first wait, so these calls run immediately and
        // then every 300 seconds. IsHaveWifi is checked on each tick, so clearing it skips the
        // calls without stopping the coroutine.
        StartCoroutine(LoopFun(300f, () =>
        {
            if (IsHaveWifi)
            {
                HttpTool.Get.RefreshApk();
                HttpTool.Get.RefreshWebData(() => { });
                HttpTool.Get.UploadingGameData();
                HttpTool.Get.GetDownLoadTaskConfig();
            }
        }));
        // This loop also fires at once, so with network available RefreshWebData is called twice
        // during Start: once with an empty callback and once with null.
        StartCoroutine(LoopFun(60f, () =>
        {
            if (IsHaveWifi)
            {
                HttpTool.Get.RefreshWebData(null);
                HttpTool.Get.RefreshWebDownLoadTaskData();
            }
        }));
        //若没有登入，就打开微信登入界面
        if (string.IsNullOrEmpty(GameDataManager.Get.GameDataModel.Token))
        {
            UIManager.Get.OpenUI<WXLoginPlane>();
        }
    }



    #region 任务初始化
    /// <summary>
    /// Accepts the ten-daily-task set, then every key of Config.EverydayTaskDic with the flag true.
    /// </summary>
    public void AppTask(bool isreturn = true)
    {
        if (isreturn)
        {
            if (isapp)
            {
                return;
            }
            else
            {
                isapp = true;
            }
        }

        TaskManager.Get.AcceptTenEveryTask();
        Debug.Log("添加所有任务");
        foreach (var task in Config.EverydayTaskDic.Keys)
        {
            TaskManager.Get.AcceptTask(task, true);
        }
    }
    #endregion


    #region 判断是否进入前台
    /// <summary>
    /// 当程序进入前台时
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        // Runs only on resume, when pauseStatus is false; pausing just logs.
        if (!pauseStatus)
        {
            DownLoadTaskTool.Get.JudgeTask();
            // The native lacksPermission result is negated, so IsHaveJudgeInstall becomes true
            // when the permission is held.
            IsHaveJudgeInstall = !new AndroidJavaClass("com.solrezo.install.Tool").CallStatic<bool>("lacksPermission", SolnenexAdManager.GetActivity());
            MijiFun();
            // Re-evaluated after resume because IsHaveJudgeInstall and IsGoSetting may have
            // changed while the app was in the background.
            UIManager.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(!JudgeInstall() && GameDataManager.Get.GameDataModel.LevelGrade >= 7);
        }
        Debug.Log("当程序进入前台时" + pauseStatus + IsOpenSing + IsOpenFee);
    }

    public void ShowSplashAd()
    {
        if (!IsOpenSing)
        {
            // After a 0.2 second delay this shows the ad and clears IsOpenSing. The flag was
            // already false when the check passed, unless something set it during the delay.
            StartCoroutine(Tool.DelayedAction(() => { AdManager.Get.ShowSplashAd(); IsOpenSing = false; }, 0.2f));
        }
    }
    #endregion 判断是否进入前台

    #region 兑换开矿车

    /// <summary>
    /// 矿车计数判断
    /// </summary>
    private void MijiFun()
    {
        //如果为是已经关注了
        if (GameDataManager.Get.GameDataModel.IsGoSetting)
        {
            // The flag is cleared before the check, so the award prompt is considered once per
            // time the flag is set. The model is saved after this block whatever the outcome.
            GameDataManager.Get.GameDataModel.IsGoSetting = false;
            if (JudgeInstall())
            {
                // The award flag is set and saved only inside GetAction, so the reward stays
                // claimable until the panel invokes that callback.
                if (!GameDataManager.Get.GameDataModel.IsGetSettingAward)
                {
                    UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData()
                    {
                        GetAction = (hb) =>
                        {
                            GameDataManager.Get.GameDataModel.IsGetSettingAward = true;
                            JsonTool.Save(GameDataManager.Get.GameDataModel);
                            StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.RedCheatSetSuccess);
                        },
                        getEnmu = GetEnmu.Direct,
                        hbMoney = HBCheatsAward });

                    // The button is hidden as soon as the panel opens, before the player takes the
                    // award.
                    UIManager.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(false);
                }
                else
                {
                    Tooltip.ShowTooltip("已领取过奖励！");
                }
            }

            JsonTool.Save(GameDataManager.Get.GameDataModel);
        }
    }
    #endregion
    #region 离线收益
    /// <summary>
    /// 离线收益
    /// </summary>
    private void OffLineEarnings()
    {
        // The callback only logs the offline time and calls Off; no earnings are added here.
        OffLineTimer.Get.Up(offtime => {
            Debug.LogWarning(offtime);
            OffLineTimer.Get.Off();
        });

    }

    #endregion


    #region 切换场景
    /// <summary>
    /// 回到主菜单
    /// </summary>
    /// <param name="isWin">用来判断是否需要矿车计数判断</param>
    public void GoMain(bool isWin =true)
    {
        UIManager.Get.HideUI<SettlementPanel>();
        UIManager.Get.OpenUI<HomeMainPlane>();
        FindDifferentCoreCtr.Ins.StartGame();
        if (isWin)
        {
            if (IsHaveWifi)
            {
                // Wins are counted only while IsHaveWifi is true.
                curropenmijiIndex += 1;
                // At level 7 every win qualifies. Above level 8 it takes six counted wins: at
                // level 9 the counter goes from 5 to 6, the panel may open and the counter resets.
                // Level 8 never qualifies. The counter resets even when JudgeInstall is true and
                // no panel opens.
                if (GameDataManager.Get.GameDataModel.LevelGrade == 7 || (curropenmijiIndex >= openmijiIndex && GameDataManager.Get.GameDataModel.LevelGrade > 8))
                {
                    if (!JudgeInstall())
                    {
                        UIManager.Get.OpenUI<CheatsPanel>(new CheatsPanelData()
                        {
                            IHave = false,
                            isopenins = false
                        });
                    }
                    curropenmijiIndex = 0;
                }
            }
        }
    }

    #endregion
    #region 判断是否安装其他app
    /// <summary>
    /// 返回是否安装了其他app
    /// </summary>
    /// <returns></returns>
    public bool JudgeInstall()
    {
        // When IsOpenHB is off this reports true, which hides the cart button and cheats panel in
        // the callers here.
        if (!GameDataManager.Get.IsOpenHB)
        {
            return true;
        }
        return IsHaveJudgeInstall;
    }

    /// <summary>
    /// 打开安装应用界面
    /// </summary>
    public void OpenInstallMenu()
    {
        AndroidJavaClass installTool = new AndroidJavaClass("com.solrezo.install.Tool");//实例化一个驱动
        // Calls the native helper with the current activity to open this app's detail settings
        // screen.
        installTool.CallStatic("goAppDetailSettingIntent", SolnenexAdManager.GetActivity());

    }


    #endregion

    #region 结算逻辑
    /// <summary>
    /// 打开结算界面
    /// </summary>
    /// <param name="power">功率</param>
    /// <param name="Iswin">输赢</param>
    /// <param name="awaitTime">等待时间</param>
    /// <returns></returns>
    public IEnumerator GoSettlement(float power,bool iswin=false,float awaitTime=0)
    {
        // While a settlement is pending, later GoSettlement calls finish without effect. The flag
        // clears only after the panel opens, so one awaitTime delay blocks all others.
        if (!IsSettlement)
        {
            IsSettlement = true;

            yield return new WaitForSeconds(awaitTime);
            // Gold is power times 0.4, truncated; for example, power 250 adds 100 gold.
            GameDataManager.Get.AddGlod((int)GoldFormula(power));

            // The logged value comes from a separate DiamondAwardRange call, not the one passed to
            // the panel.
            Debug.Log(DiamondAwardRange());
            UIManager.Get.OpenUI<SettlementPanel>(new SettlementPanelData
            {
                Iswin = iswin,
                hbMoney = DiamondAwardRange()
            });
            UIManager.Get.GetPanel<HomeMainPlane>().RefreshLevelGrade_text();
            IsSettlement = false;
            // zhuanhuan runs once per instance, on the first settlement past level 3; checkNewUser
            // runs on every settlement.
            if (GameDataManager.Get.GameDataModel.LevelGrade > 3&&!IsSInit)
            {
                IsSInit = true;
                AdManager.Get.zhuanhuan();
            }
            AdManager.Get.checkNewUser();
        }
    }
    #endregion
    #region 文件自动生成脚本封装
    public void Test()
    {
        Tool.Zhuanwenjian(Text.text);
    }

#endregion
    #region 时间
    private string TimeConversion(float num)
    {
        // Minutes are unpadded and seconds use two digits; for example, 125 gives "2:05".
        return string.Format("{0}:{1}", (int)(num / 60), (num % 60).ToString("00"));
    }

    /// <summary>
    /// 计时器方法
    /// </summary>
    /// <param name="time"></param>
    /// <param name="downTimeText"></param>
    /// <param name="Onconpont"></param>
    /// <returns></returns>
    public Coroutine StartDownTimer(float time, Text downTimeText, System.Action Onconpont = null)
    {
        // Updates the text once per second with the remaining time through DownTimer.
        return StartCoroutine(DownTimer(time, (t) => { downTimeText.text = TimeConversion(t); }, Onconpont));
    }
    /// <summary>
    /// 循环函数
    /// </summary>
    /// <param name="loopTime">循环时间</param>
    /// <param name="action">最先触发</param>
    /// <returns></returns>
    public static IEnumerator LoopFun(float loopTime, System.Action action = null)
    {
        // Never ends by itself; it stops only when the coroutine is stopped or its owning
        // MonoBehaviour is disabled or destroyed.
        while (true)
        {
            action?.Invoke();
            yield return new WaitForSeconds(loopTime);
        }
    }


    /// <summary>
    /// 计时器
    /// </summary>
    /// <param name="time"></param>
    /// <param name="Updateaction"></param>
    /// <param name="Onconpont"></param>
    /// <returns></returns>
    public IEnumerator DownTimer(float time, System.Action<float> Updateaction = null, System.Action Onconpont = null)
    {
         // The do-while calls Updateaction at least once, even for time at or below zero. For time
         // 3, it reports 3, 2 and 1 one second apart, and Onconpont fires after the third wait.
         do
        {

            Updateaction.Invoke(time);
            yield return new WaitForSeconds(1);
            time -= 1;
        } while (time > 0);
        
        Onconpont?.Invoke();
    }


    #endregion

    #region 微信授权回调


    /// <summary>
    /// 微信登入授权回调
    /// </summary>
    public void GetCode(string str)
    {
        Debug.Log("code " + str);
        // A null code or either refusal string counts as a cancel: the auth flag clears and no
        // login request is sent.
        if (str == null || str.Equals("拒绝了") || str.Equals("取消了"))
        {
            IsOpenSing = false;
            Tooltip.ShowTooltip("登入已取消");
            return;
        }
        // On success the login panel is cleared, ciliu and sendTTcb(10) are called, and players
        // who are not old users get OpenHbPanel.
        HttpTool.Get.WXSion(str, () => {
        IsOpenSing = false;
            UIManager.Get.ClearUI<WXLoginPlane>();
            AdManager.Get.ciliu();
            HttpTool.Get.sendTTcb(10);

            if (!GameDataManager.Get.GameDataModel.IsOldUser)
            {
                UIManager.Get.OpenUI<OpenHbPanel>();
            }
        });
    }

    #endregion
    #region 各种计算方法

    /// <summary>
    /// 分数计算公式
    /// </summary>
    /// <param name="rank">名次*难度</param>
    /// <returns></returns>
    public float ScoreComputationalFormula(float rank)
    {
        // Computes (50 + 10*(role level - 1) + 5*(weapon grade + speed level)) * rank. For role
        // level 3, weapon 2, speed 4 and rank 1.5, that is (50 + 20 + 30) * 1.5 = 150.
        return (50 + 10 * (GameDataManager.Get.GameDataModel.GetCurrRole().levelGrade - 1) + ScoreComputationalFormula(GameDataManager.Get.GameDataModel.GetCurrRole().EquipWeapon.grade, GameDataManager.Get.GameDataModel.GetCurrRole().speedAttribute.level)) * rank;
    }
    /// <summary>
    /// 分数计算公式
    /// </summary>
    /// <param name="wraponGrade">武器攻击等级</param>
    /// <param name="speedGrade">速度等级</param>
    /// <returns></returns>
    float ScoreComputationalFormula(int wraponGrade, int speedGrade)
    {
        return (5 * (wraponGrade + speedGrade));
    }

    /// <summary>
    /// 金币计算公式
    /// </summary>
    /// <param name="num">竞技分数</param>
    /// <returns></returns>
    public float GoldFormula(float num)
    {
        return num * 0.4f;
    }

    /// <summary>
    /// 关卡升级价值计算公式
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public float LevelNumValueFormula(int grade)
    {
        // Up to level 50 this is 100 + 20*(grade-1); above 50 it is 150 + 30*(grade-1). For
        // example, grade 4 at level 60 gives 240.
        return 50 * (GameDataManager.Get.GameDataModel.LevelGrade > 50 ? 3f : 2) + (GameDataManager.Get.GameDataModel.LevelGrade > 50 ? 30f : 20) * (grade - 1);
    }

    /// <summary>
    /// 离线收益公式
    /// </summary>
    /// <param name="minute">离线时间</param>
    /// <returns></returns>
    public int OfflineEarningsFormula(int minute)
    {
        // Minutes are capped at 120 and each minute earns 5 + 3*(grade-1). At grade 3, 200 minutes
        // offline gives 120 * 11 = 1320.
        minute = minute >= 120 ? 120 : minute; //离线时间是否超过2小时

        return minute * (5 + (GameDataManager.Get.GameDataModel.GetCurrRole().OfflineEarningsGrade - 1) * 3);
    }

    /// <summary>
    /// 升级消耗钻石价值
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public int UpgradeCostFormula(int grade)
    {
        // For grade 2 this is (50 + 10 + 20) * 0.4 = 32.
        return (int)((50 + 10 * (grade - 1) + ScoreComputationalFormula(grade, grade)) * 0.4f);
    }

    #region Diamond计算方法
    /// <summary>
    /// 钻石随机数范围
    /// </summary>
    /// <returns></returns>
    public int DiamondAwardRange()
    {
        // Tiers use LevelGrade-1. New players at 5 or below get the max band and old players at 5
        // or below get the min band. Below 20 gets max, below 51 gets centre, and everything else
        // gets min, each scaled by the coin factor. For example, level 30 gives 29, which falls in
        // the centre band.
        if ((GameDataManager.Get.GameDataModel.LevelGrade - 1) <= 5 && !GameDataManager.Get.GameDataModel.IsOldUser)
        {
            return (int)(newDiamondMaxAward.Range() * GetCoinFactor());
        }
        else if ((GameDataManager.Get.GameDataModel.LevelGrade - 1) <= 5)
        {
            return (int)(newDiamondMinAward.Range() * GetCoinFactor());
        }
        else if ((GameDataManager.Get.GameDataModel.LevelGrade - 1) < 20)
        {
            return (int)(newDiamondMaxAward.Range() * GetCoinFactor());
        }
        else if ((GameDataManager.Get.GameDataModel.LevelGrade - 1) < 51)
        {
            return (int)(newDiamondCentreAward.Range() * GetCoinFactor());
        }
        else
        {
            return (int)(newDiamondMinAward.Range() * GetCoinFactor());
        }
    }
    [HideInInspector]
    public ArticleScope newDiamondMaxAward
    {
        get
        {
            return _newDiamondMaxAward;
        }
        set
        {
            _newDiamondMaxAward = value;
        }
    }
    [HideInInspector]
    public ArticleScope _newDiamondMaxAward =new ArticleScope(30, 32);

    [HideInInspector]
    public ArticleScope newDiamondMinAward
    {
        get
        {
            return _newDiamondMinAward;
        }
        set
        {
            _newDiamondMinAward = value;
        }
    }
    [HideInInspector]
    public ArticleScope _newDiamondMinAward = new ArticleScope(22, 24);
    [HideInInspector]
    public ArticleScope newDiamondCentreAward
    {
        get
        {
            return _newDiamondCentreAward;
        }
        set
        {
            _newDiamondCentreAward = value;
        }
    }
    [HideInInspector]
    public ArticleScope _newDiamondCentreAward = new ArticleScope(25, 27);
    /// <summary>
    /// 设置配置钻石奖励范围
    /// </summary>
    /// <param name="id"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    public void SetDiamondAward(int id,float min,float max)
    {
        // Id 1 sets the min band, 2 the centre band and 3 the max band; any other id is ignored.
        switch (id)
        {
            case 1:
                newDiamondMinAward = new ArticleScope(min, max);
                break;
            case 2:
                newDiamondCentreAward = new ArticleScope(min, max);
                break;
            case 3:
                newDiamondMaxAward = new ArticleScope(min, max);
                break;
            default:
                break;
        }
    }
    #endregion
    /// <summary>
    /// 获得邮件获得前5金额
    /// </summary>
    /// <returns></returns>
    public int Top5DiamondAward
    {
        get
        {
            return (int)(80f* GetCoinFactor());
        }
    }
    public static int OneHBAward
    {
        get
        {
            return 2000;
        }
    }
    /// <summary>
    /// 红包最大值范围
    /// </summary>
    public static ArticleScope HBMoneyMaxAward
    {
        get
        {
            // A new range is built on each read, so it always uses the current coin factor.
            return new ArticleScope(150f * GetCoinFactor(), 170f * GetCoinFactor());
        }
    }
    /// <summary>
    /// 红包最小值范围
    /// </summary>
    public static ArticleScope HBMoneyMinAward
    {
        get
        {
            return new ArticleScope(100f * GetCoinFactor(), 120f * GetCoinFactor());
        }
    }
    /// <summary>
    /// 获取红包值
    /// </summary>
    public static int HBMoneyAward
    {
        get
        {
            // Uses the same new-player test as DiamondAwardRange: non-old players at LevelGrade-1
            // of 5 or below draw from the 150–170 band.
            if ((GameDataManager.Get.GameDataModel.LevelGrade - 1) <= 5 && !GameDataManager.Get.GameDataModel.IsOldUser)
            {
                return (int)HBMoneyMaxAward.Range();
            }
            else
            {
                return (int)HBMoneyMinAward.Range();
            }
        }
    }


    /// <summary>
    /// 在线奖励最大值范围
    /// </summary>
    public static ArticleScope OnLineMaxMoneyAward
    {
        get
        {
            return new ArticleScope(120f * GetCoinFactor(), 160f * GetCoinFactor());
        }
    }
    /// <summary>
    /// 在线奖励最小值范围
    /// </summary>
    public static ArticleScope OnLineMinMoneyAward
    {
        get
        {
            return new ArticleScope(100f* GetCoinFactor(), 150f*GetCoinFactor());
        }
    }

    /// <summary>
    /// 泡泡红包小值
    /// </summary>
    public static ArticleScope BubbleHBMinAward
    {
        get
        {
            return new ArticleScope(10f * GetCoinFactor(), 15f * GetCoinFactor());
        }
    }
    /// <summary>
    /// 泡泡红包最大值
    /// </summary>
    public static ArticleScope BubbleHBMaxAward
    {
        get
        {
            return new ArticleScope(20f * GetCoinFactor());
        }
    }

    public static int HBCheatsAward
    {
        get
        {
            return (int)(200f* GetCoinFactor());
        }
    }


    /// <summary>
    /// 签到奖励
    /// </summary>
    public static List<int> SingInAward
    {
        get
        {
            // Seven scaled, truncated values; with a factor of 1.5 they become 75, 75, 90, 90,
            // 120, 120, 150.
            List<int> list = new List<int>();
            list.Add((int)(50f* GetCoinFactor()));
            list.Add((int)(50f* GetCoinFactor()));
            list.Add((int)(60f* GetCoinFactor()));
            list.Add((int)(60f* GetCoinFactor()));
            list.Add((int)(80f* GetCoinFactor()));
            list.Add((int)(80f * GetCoinFactor()));
            list.Add((int)(100f * GetCoinFactor()));
            return list;
        }
    }

    /// <summary>
    /// 自然奖励
    /// </summary>
    public static List<int> OnlineRewards
    {
        get
        {
            List<int> list = new List<int>();
            list.Add((int)(30f * GetCoinFactor()));
            list.Add((int)(30f * GetCoinFactor()));
            list.Add((int)(35f * GetCoinFactor()));
            list.Add((int)(40f * GetCoinFactor()));
            return list;
        }
    }


    #region 天降红包
    /// <summary>
    /// 天降红包范围
    /// </summary>
    public static ArticleScope TianjiangHbAward
    {
        get
        {
            return new ArticleScope(5f * GetCoinFactor(), 10f * GetCoinFactor());
        }
    }
    #endregion
    /// <summary>
    /// 根据关卡数获得金币系数
    /// </summary>
    /// <returns></returns>
    public static float coinFactor = 1;
    public static float coinFactor50 = 1;
    public static float GetCoinFactor()
    {
        // Levels up to 50 use coinFactor and higher levels use coinFactor50. Both default to 1, so
        // scaled rewards equal their base values until one is changed.
        if(GameDataManager.Get.GameDataModel.LevelGrade <= 50)
        {
            return coinFactor;
        }
        else
        {
            return coinFactor50;
        }
    }
    /// <summary>
    /// 泡泡概率
    /// </summary>
    public static float BubbleProbability = 0.8f;

    #endregion

    #region AD冷却记录
    /// <summary>
    /// 打开开始界面广告
    /// </summary>
    public static int keyActionADNum
    {
        get {
            // The first read stores 0 in PlayerPrefs, so later reads and the setter share one
            // persisted counter.
            if (!PlayerPrefs.HasKey("keyActionADNum"))
            {
                PlayerPrefs.SetInt("keyActionADNum", 0);
            }
            return PlayerPrefs.GetInt("keyActionADNum");
        }
        set {
            PlayerPrefs.SetInt("keyActionADNum", value);
        }
    }

    public static int EveryDayMaxAdNum = 35;
    #endregion
    #region 提现次数记录
    /// <summary>
    /// 提现所需次数记录
    /// </summary>
    public static int OneWithdrawNeedAdNum = 2;

    /// <summary>
    /// 提现所需看广告次数
    /// </summary>
    public static Dictionary<int, int> WithdrawAdNeedNum = new Dictionary<int, int>
    {
        {30,8 },
         {50,14 },
          {100,28 },
        {200,56 },
         {500,170 },
          {1000,340 }
    };

    public static float AdsnyTime = 14;

    #endregion

    #region 注册时间
    public static string registerTime
    {
        get
        {
            // The first read stores the current timestamp, so the earliest access fixes the
            // registration time; the setter overwrites it.
            if (!PlayerPrefs.HasKey("registerTime"))
            {
                double timestamp = Tool.GetTimeStamp();
                PlayerPrefs.SetString("registerTime", timestamp +"");
            }
            return PlayerPrefs.GetString("registerTime");
        }
        set
        {
            PlayerPrefs.SetString("registerTime", value);
        }
    }
    #endregion

    #region 网络无网模式判断
    public const string NoWifiToolitpStr = "此功能暂未开启";
    /// <summary>
    /// 是否有网边判断用并进行后台静默授权
    /// </summary>
    public static bool IsHaveWifi=true;
    /// <summary>
    /// 是否免广告
    /// </summary>
    public static bool IsExemptAd = false;
    #endregion


    #region 数据更新时间退出应用时间戳记录
    /// <summary>
    /// 退出应用同步数据接口
    /// </summary>
    public static bool IsOneUp = false;
    public void TestSync()
    {
        // Setting both flags before Start runs prevents Start from raising IsNeedSync.
        IsSyncData = IsSyncTime = true;
    }

    /// <summary>
    /// 是否同步完了数据
    /// </summary>
    public static bool IsSyncData = false;
    /// <summary>
    /// 是否同步完成了时间
    /// </summary>
    public static bool IsSyncTime = false;
    /// <summary>
    /// 是否需要向服务器那新要数据
    /// </summary>
    public static bool IsNeedSync = false;
    #endregion


    #region 领取提现每日上线
    /// <summary>
    /// 每日最多提现3次
    /// </summary>
    public const int EverydayWithdrawMaxNum=3;
    /// <summary>
    /// 每日兑换券兑换上线
    /// </summary>
    public const int EverydayTicketMaxNum = 300;
    #endregion

    private void Update()
    {
    }

    public void chongzhi()
    {
        CsjAdManager.Get.ShowExpressRewardAd();
    }
}
