/*
 * Shows a reward dialog for gold, red-packet coins or a hint count, and uses the GetEnmu mode to
 * decide when the reward is credited. The reward can be credited when the panel opens, on a
 * confirm click, only after a rewarded ad, or as a choice between an ad-doubled and a base amount.
 * Open reads an AwardPanelData, picks the icon and amount text, clears getAward's listeners and
 * then adds a hide-the-panel listener before the mode-specific ones, so the panel closes before
 * any crediting listener runs. Hide dismisses the feed ad requested in Open, flips adEnum and
 * cancels a pending interstitial. Callers hook in through the data object: the two Front actions
 * run just before an ad, and GetAction receives the red-packet amount granted.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 注!!!!才有管理器才能读取广告!!!
/// </summary>
public class AwardPanelData : BaseUIData
{
    /// <summary>
    /// Red-packet coin amount, credited through AddHb. It is displayed only when Gold is not
    /// positive.
    /// </summary>
    public int hbMoney;
    public int Gold;
    /// <summary>
    /// When positive, it replaces the amount text. In Direct and Confirm mode it is also added to
    /// the stored hint counter on click.
    /// </summary>
    public int Tooltip;
    /// <summary>
    /// Runs in Common mode just before the doubling rewarded ad is requested.
    /// </summary>
    public System.Action AdCommonFront;
    /// <summary>
    /// Runs in Ads mode just before the required rewarded ad is requested.
    /// </summary>
    public System.Action AdAdsFront;
    public System.Action<int> GetAction;//给金额放出去
    public GetEnmu getEnmu = GetEnmu.Common;
    /// <summary>
    /// In Confirm mode this gates both the follow-up video flow and the crediting of Gold and
    /// hbMoney. With false, a click only updates hints and runs GetAction.
    /// </summary>
    public bool isOpenTian = true;

}
/// <summary>
/// 奖励页面
/// </summary>
public class AwardPanel : BaseUI
{
    public Button back;
    public Button getAward;
    public Button minGetAward;
    public Text awardNum_text;
    public Text tishiyue_text;

    public Image awardIcon;
    /// <summary>
    /// Indexed 0 for gold, 1 for red-packet coins and 2 for anything else, so at least three
    /// sprites are needed.
    /// </summary>
    public Sprite[] icons;
    /// <summary>
    /// Button face per mode: 0 Common, 1 Direct, 2 Ads, 3 Confirm.
    /// </summary>
    public Sprite[] get_but_icon;

    /// <summary>
    /// Holds the delayed interstitial started in Confirm mode. It is cleared when the interstitial
    /// fires or when Hide stops it.
    /// </summary>
    Coroutine coroutine;

    /// <summary>
    /// 枚举
    /// </summary>
    bool adEnum;

    /// <summary>
    /// 是开启左边feedad还是开插行屏
    /// </summary>
    int isopenFeedIndex = 0;
    /// <summary>
    /// 广告禁用
    /// </summary>
    bool isRandOpenAd = false;
    /// <summary>
    /// Multiplier for Common mode when the player watches the ad. For example, Gold 50 with
    /// multiple 2 credits 100.
    /// </summary>
    public int multiple = 2;

    #region test
    public override string UIPrefabName
    {
        get => "AwardPanel";
    }

    public override string UIDescribe
    {
        get => "通用的奖励页面";
    }

    public override void Init()
    {
        base.Init();
        // Registered once here, whereas getAward's listeners are rebuilt on every Open.
        back.onClick.AddListener(() => { UIManager.Get.HideUI<AwardPanel>(); });

    }


    #endregion

    #region 重写方法Override

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        // With no data, only base.Open runs, and the content and listeners from the previous Open
        // stay as they were.
        if (data == null)
        {
            return;
        }
        var mydata = data as AwardPanelData;



        if (mydata.getEnmu == GetEnmu.Confirm)//过场景广告
        {
            // Delayed by 0.1 s through a stored coroutine so that Hide can cancel it if the panel
            // closes first.
            coroutine = StartCoroutine(Tool.DelayedAction(() => { AdManager.Get.ShowInterstitialAd(); coroutine = null; }, 0.1f));
        }
        else
        {
            // isRandOpenAd is set false here, so Hide takes its unconditional dismissal branch.
            AdManager.Get.ShowFeedAd(adEnum);
            isRandOpenAd = false;
        }


        #region 内容更改

        // Removes callbacks from an earlier Open so they can't fire or credit a second time.
        getAward.onClick.RemoveAllListeners();

        // Gold takes precedence over hbMoney: with Gold 10 and hbMoney 5, the gold icon and "10"
        // are shown.
        if (mydata.Gold > 0)
        {
            awardIcon.sprite = icons[0];
            tishiyue_text.gameObject.SetActive(false);
        }
        else if (mydata.hbMoney > 0)
        {
            awardIcon.sprite = icons[1];
            tishiyue_text.gameObject.SetActive(true);
            // Shows the player's current total balance and its converted value, not the amount
            // being awarded.
            tishiyue_text.text = $"当前余额：{GameDataManager.Get.HbMoney}红包币≈{Tool.ConvertRMB(GameDataManager.Get.HbMoney)}元";
        }
        else
        {
            awardIcon.sprite = icons[2];
            tishiyue_text.gameObject.SetActive(false);
        }
        awardIcon.SetNativeSize();
        // Same precedence as the icon, except that a positive Tooltip overrides this text on the
        // next line.
        awardNum_text.text = mydata.Gold > 0 ? mydata.Gold.ToString() : mydata.hbMoney.ToString();
        if(mydata.Tooltip>0)
        awardNum_text.text = mydata.Tooltip.ToString();


        //添加回调到事件
        getAward.onClick.AddListener(() => {  UIManager.Get.HideUI<AwardPanel>(); });//关闭首要
        #endregion
        switch (mydata.getEnmu)
        {
            case GetEnmu.Direct:
            case GetEnmu.Confirm:
                #region 按钮管理
                // Direct uses face 1 and Confirm uses face 3.
                getAward.GetComponent<Image>().sprite = get_but_icon[mydata.getEnmu==GetEnmu.Direct?1:3];
                if (mydata.getEnmu == GetEnmu.Direct)
                {
                    // Direct credits as soon as the panel opens, so the click only handles hints
                    // and the callback.
                    GameDataManager.Get.AddGlod(mydata.Gold);
                    GameDataManager.Get.AddHb(mydata.hbMoney);
                }
                // Hiding back and minGetAward leaves getAward as the only way to close the panel.
                back.gameObject.SetActive(false);
                minGetAward.gameObject.SetActive(false);
                getAward.onClick.AddListener(() => {
                    if(mydata.Tooltip>0)
                    {
                        // The hint counter starts from 5 if it was never saved. For example, 5
                        // plus Tooltip 3 stores 8, and then the game view is refreshed.
                        int i = PlayerPrefs.GetInt("提示次数",5);
                        i += mydata.Tooltip;
                        PlayerPrefs.SetInt("提示次数", i);
                        FindDifferentCoreCtr.Ins.RefView();
                    }
                    mydata.GetAction?.Invoke(mydata.hbMoney);//任务的回调
                    // Only Confirm with isOpenTian continues to the video flow and credits the
                    // reward here, because Direct already credited on open.
                    if (mydata.getEnmu == GetEnmu.Confirm&&mydata.isOpenTian)
                    {

                        // On an even LevelGrade, an HbAwardPanel of the tianjiang type opens with
                        // a random amount and runs the full-screen video from its callback. On an
                        // odd grade, the video plays straight away.
                        if(GameDataManager.Get.GameDataModel.LevelGrade % 2 == 0)
                        {
                            UIManager.Get.OpenUI<HbAwardPanel>(new HbAwardPanelData() { AwardEnum = HbAwardEnum.tianjiang, GetAction = () => { AdManager.Get.ShowFullScreenVideoAd(); },hbNum=(int)GameManager.TianjiangHbAward.Range() });
                        }
                        else
                        {
                            AdManager.Get.ShowFullScreenVideoAd();
                        }
                        GameDataManager.Get.AddGlod(mydata.Gold);
                        GameDataManager.Get.AddHb(mydata.hbMoney);
                    }
                
                });//入账啊
                #endregion
                break;
            case GetEnmu.Ads:
                #region 回调修改2//回调修改3
                // In Ads mode, crediting happens only inside the rewarded ad's completion
                // callback.
                getAward.GetComponent<Image>().sprite = get_but_icon[2];
                minGetAward.gameObject.SetActive(false);
                getAward.onClick.AddListener(() =>
                {
                   

                    mydata.AdAdsFront?.Invoke();//执行看广告前命令

                    AdManager.Get.ShowRewardAd(() => {
                        GameDataManager.Get.AddGlod(mydata.Gold);
                        GameDataManager.Get.AddHb(mydata.hbMoney);
                        mydata.GetAction?.Invoke(mydata.hbMoney);
                    });//入账啊
                });
                // back stays hidden and is re-enabled after 2 s as the way to decline.
                StartCoroutine(Tool.DelayedOpenGo(back.gameObject, 2f));
                back.gameObject.SetActive(false);
                #endregion
                break;
            case GetEnmu.Common:
                #region 按钮管理
                // Common mode offers the doubled reward through getAward's ad, or the base reward
                // through minGetAward, which appears after 2 s.
                getAward.GetComponent<Image>().sprite = get_but_icon[0];
                minGetAward.onClick.RemoveAllListeners();
                back.gameObject.SetActive(false);
                minGetAward.gameObject.SetActive(false);
                StartCoroutine(Tool.DelayedOpenGo(minGetAward.gameObject, 2f));
                getAward.onClick.AddListener(() => {

                    mydata.AdCommonFront?.Invoke();
                    AdManager.Get.ShowRewardAd(() => {
                        // With Gold 30, hbMoney 0 and multiple 2, this credits 60 gold, and
                        // GetAction receives 0.
                        GameDataManager.Get.AddGlod(mydata.Gold*multiple);
                        GameDataManager.Get.AddHb(mydata.hbMoney*multiple);
                        mydata.GetAction?.Invoke(mydata.hbMoney* multiple);
                    });//入账啊

                });
                // Credits the base amounts, closes the panel, then reports the unmultiplied
                // hbMoney.
                minGetAward.onClick.AddListener(() => {
                    GameDataManager.Get.AddGlod(mydata.Gold);
                    GameDataManager.Get.AddHb(mydata.hbMoney);
                    UIManager.Get.HideUI<AwardPanel>();
                    mydata.GetAction?.Invoke(mydata.hbMoney);//任务的回调
                });
                #endregion
                break;
        }
    }
    /// <summary>
    /// Dismisses the feed ad, flips adEnum so the next Open requests the other variant, and stops
    /// any interstitial still waiting.
    /// </summary>
    public override void Hide()
    {
        base.Hide();


        if (isRandOpenAd)
        {
            // Reached only when isRandOpenAd is true. In that case the feed ad is dismissed only
            // when isopenFeedIndex is 1 or adUp is false.
            if (isopenFeedIndex == 1 || !AdManager.Get.adUp)
            {
                AdManager.Get.DisFeedAd();
                adEnum = !adEnum;
            }
        }
        else
        {
            AdManager.Get.DisFeedAd();
            adEnum = !adEnum;
            if (coroutine != null)
            {
                // Cancels the 0.1 s interstitial from Confirm mode if it hasn't fired yet.
                StopCoroutine(coroutine);
            }
            coroutine = null;
        }
    }
    #endregion
}

/// <summary>
/// Common offers an ad-doubled or a base reward; Direct credits on open; Ads credits only after a
/// rewarded ad; Confirm credits on click and schedules an interstitial on open.
/// </summary>
public enum GetEnmu
{
    Common,
    Direct,
    Ads,
    Confirm
}
