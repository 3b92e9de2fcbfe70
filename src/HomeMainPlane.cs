/*
 * Main screen panel. Init wires each feature button to open its panel through UIManager, ties the
 * gold and money texts to GameDataManager events and requests the icon texture when online. Open
 * refreshes which optional buttons show and brings up MenuPanel. Most buttons are refused with a
 * tooltip while GameManager.Ins.IsSettlement is set, and several also need GameManager.IsHaveWifi.
 * GoWorkPanle reads hongdian3 and Withdrawbut from this panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 主界面
/// </summary>
public class HomeMainPlane : BaseUI
{
    public override string UIPrefabName => "MainPlane";
    public override string UIDescribe => "游戏主界面";
    public Text glod_text;
    public Text hbMoney_text;
    public Text levelGrade_text;
    public Text hbTootip_text;
    public RawImage icon;
    public Button start;
    public Button openMy;
    public Button signBut;
    public Button lotteryBut;
    public Button gowordBut;
    public Button Withdrawbut;
    public Button mijiBut;
    public Button downloadtaskbut;
    public Transform upmenu;
    public Transform powerSlider;
    public Transform head;
    public Transform onelineAward;
    UpgradeMenu upgradeMenu;
    private Vector3 upPoint;
    private Vector3 powerPoint;
    private Vector3 headPoint;
    private Vector3 signButPoint;
    private Vector3 onelineAwardPoint;
    private Vector3 lotteryButPoint;
    private Vector3 gowordPoint;
    private Vector3 mijiButPoint;
    private Vector3 downloadtaskPoint;

    public GameObject hongdian1, hongdian2, hongdian3, hongdian4;

    private bool isCanStartGame = false;
    public override void Init()
    {
        base.Init();

        start.onClick.AddListener(() =>
        {
            StartGame();
        });
        // Shared gate pattern: a level being settled blocks the click first, and then a missing
        // connection shows the not-open tooltip instead of opening the panel.
        signBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UnityDoDesSingle<UIManager>.Get.OpenUI<SinginCanvas>();
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }
        });
        lotteryBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UnityDoDesSingle<UIManager>.Get.OpenUI<LuckTurntableCanvas>();
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }
        });
        gowordBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UnityDoDesSingle<UIManager>.Get.OpenUI<GoWorkPanle>();
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }
        });
        // Hidden here when offline. GoWorkPanle's UpdateGame also sets its visibility from
        // IsHaveWifi.
        if (!GameManager.IsHaveWifi)
        {
            Withdrawbut.gameObject.SetActive(false);
        }
        Withdrawbut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UnityDoDesSingle<UIManager>.Get.GetPanel<MenuPanel>().OpenWPanel(UnityDoDesSingle<GuideManager>.Get.IBeStart);
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }
        });
        // Assigns the same event object, so openMy runs Withdrawbut's listener, and a listener
        // added later to either button fires for both.
        openMy.onClick = Withdrawbut.onClick;
        mijiBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UnityDoDesSingle<UIManager>.Get.OpenUI<CheatsPanel>(new CheatsPanelData
                {
                    IHave = GameManager.Ins.JudgeInstall()
                });
            else
            {
                Tooltip.ShowTooltip("此功能暂未开启");
            }
        });
        // Unlike the other feature buttons, this one has no connection check.
        downloadtaskbut.onClick.AddListener(()=> {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            UnityDoDesSingle<UIManager>.Get.OpenUI<DownLoadTaskPanel>();
        });


        // The texts follow these update events from here on; Init sets no starting value for them.
        UnityDoDesSingle<GameDataManager>.Get.GlodUpdateAction += (n) =>
        {
            glod_text.text = n.ToString();
        };
        UnityDoDesSingle<GameDataManager>.Get.HbMoneyUpdateAction += (n) =>
        {
            hbMoney_text.text = n.ToString();
        };
        RefreshLevelGrade_text();
        if (GameManager.IsHaveWifi)
        {
            // The fetched texture is kept on GameDataManager.WxIcon before being shown. Later
            // changes arrive through refreshWxData.
            UnityDoDesSingle<HttpTool>.Get.WXGetIcon(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WxIconUrl, (t) => { UnityDoDesSingle<GameDataManager>.Get.WxIcon = t; icon.texture = UnityDoDesSingle<GameDataManager>.Get.WxIcon; });
        }
        UnityDoDesSingle<HttpTool>.Get.refreshWxData += (s, t) => { icon.texture = t; };
        // A missing LuckyDrow key counts as 10, so hongdian1 shows on first run.
        if (PlayerPrefs.GetInt("LuckyDrow", 10) > 0)
        {
            hongdian1.SetActive(true);
        }
        else
        {
            hongdian1.SetActive(false);
        }

    }
    public void RefreshLevelGrade_text()
    {
        levelGrade_text.text = string.Format("第{0}关", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
        // Levels left until the next multiple of 5. Grade 7 gives 5 - 2 = 3. Grade 10 gives 5 - 0
        // = 5, which means passing the current level earns the reward.
        int num = 5 - (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade % 5);
        if (num != 5)
        {
            hbTootip_text.text = string.Format("还差{0}关可领取红包", num);
        }
        else
        {
            hbTootip_text.text = string.Format("通过本关可领取红包");
        }
    }
    public override void Open(BaseUIData data)
    {
        base.Open(data);
        isCanStartGame = false;
        // mijiBut appears only when JudgeInstall is false and LevelGrade is at least 7.
        mijiBut.gameObject.SetActive(!GameManager.Ins.JudgeInstall() && UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade >= 7 );
        start.transform.parent.gameObject.SetActive(true);

        UnityDoDesSingle<UIManager>.Get.OpenUI<MenuPanel>(null, UILevel.Middle);
        // Same rule as RefreshDownloadtaskbut: WithdrawNum of at least 2000 and LocationTool
        // allowing the task. Keep both in step.
        downloadtaskbut.gameObject.SetActive(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum >= 2000 && UnityDoDesSingle<LocationTool>.Get.IsCanOpenDownLoadTask);
        start.transform.parent.gameObject.SetActive(false);
        ContinuousClickHB.ins.IsCanShow = true;
    }
    public void RefreshDownloadtaskbut()
    {
        downloadtaskbut.gameObject.SetActive(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum >= 2000 && UnityDoDesSingle<LocationTool>.Get.IsCanOpenDownLoadTask);
    }
    public void StartGame()
    {
        // Returns at once unless isCanStartGame is true, and Open resets it to false.
        if (!isCanStartGame) return ;
        // Reaching MaxPassLevelNum still passes; only a count above it is refused.
        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.PassLevelNum > UnityDoDesSingle<GameDataManager>.Get.MaxPassLevelNum)
        {
            Tooltip.ShowTooltip("已达到今日关卡上限！");
            return;
        }
        if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
        {
            UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
        }
        if (!GameManager.IsOneUp)
        {
            GameManager.IsOneUp = true;
        }
        // MenuPanel's Hide only slides the bar down before the level start is reported.
        UnityDoDesSingle<UIManager>.Get.HideUI<MenuPanel>();
        UnityDoDesSingle<StatisticsManager>.Get.StartLevel( UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
    }
}
