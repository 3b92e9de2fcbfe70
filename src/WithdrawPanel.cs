/*
 * Drives the withdrawal screen. It shows the red-packet balance and withdraw tickets, lets the
 * player pick an amount tier with toggles, and sends a WeChat payout through HttpTool when
 * balance, daily count and watched-ad count allow it. Without a login token, the extract button
 * starts WeChat login first, and SetCodeText resumes the withdrawal once the server sign-in
 * callback runs. A successful payout lowers HbMoney, marks the player as an old user, resets the
 * ad count and saves the game data. During the guide, Open parks the extract button under the
 * finger hint, and later clicks and withdrawals put it back.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class WithdrawPanel : BaseUI
{
  
    //提现方式组件
    private List<WithdrawWayConfig> withdrawWayConfigs = new List<WithdrawWayConfig>()
    {
        new WithdrawWayConfig() { id = 1, canWithdrawWayMoney = 30 },
        new WithdrawWayConfig() { id = 2, canWithdrawWayMoney = 50 },
        new WithdrawWayConfig() { id = 3, canWithdrawWayMoney = 100 },
        new WithdrawWayConfig() { id = 4, canWithdrawWayMoney = 200 },
        new WithdrawWayConfig() { id = 5, canWithdrawWayMoney = 500 },
        new WithdrawWayConfig() { id = 6, canWithdrawWayMoney = 1000 }
    };

    //目标提现方式
    private WithdrawWayConfig wayConfig;

    //选择方式组件
    private Toggle[] toggles;

    //手指提示
    public GameObject shou;
    /// <summary>
    /// Opened by Withdraw when too few ads were watched. RefreshAdNumView fills it with the
    /// required and current ad counts.
    /// </summary>
    public GameObject payLose;//看视频弹窗
    /// <summary>
    /// Ticket counterpart of payLose, filled by NewRefreshAdNumView with the required and held
    /// ticket counts.
    /// </summary>
    public GameObject newPayLose;//看视频弹窗
    /// <summary>
    /// 提现红包达到上线
    /// </summary>
    public GameObject tooltipMax;
    /// <summary>
    /// 是不是第一次新手
    /// </summary>
    private bool isone=false;

    public Hint hint;  //红包金额

    public Text Hb_text;//红包金额
    public Text Ticket_text;//提现券
    public Text butTicket_text;//提现所需提现券数量
    public Button extract;
    public Button play;
    public Button back;
    
    public Button record;

    /// <summary>
    /// Original parents of the two buttons, captured in Init so they can be restored after Open
    /// moves extract under the finger hint.
    /// </summary>
    Transform extractParant;
    Transform playParant;

    /// <summary>
    /// Gates the play button; every assignment in this class sets it to true.
    /// </summary>
    bool isOneClick = true;
    /// <summary>
    /// 刷新视频看次数  中间
    /// </summary>
    private bool isRefresh=false;
    /// <summary>
    /// 记录点击到toggle
    /// </summary>
    Toggle uptoggle;
    /// <summary>
    /// 获取选择提现方式组件
    /// </summary>
    private Toggle[] Toggles {
        // Found once and cached. The order of the children decides which toggle index maps to
        // which tier, and RefreshResidueView needs at least six.
        get {
            if (toggles == null)
                toggles = GetComponentsInChildren<Toggle>();
            return toggles;
        }
    }
    private float HBMoney {
        get {
            // Turns HbMoney into a two-decimal display value. For 123456: times 0.0001 is 12.3456,
            // times 100 floors to 1234, and divided by 100 gives 12.34. The final * 1000 / 1000
            // and the string round trip leave it at 12.34.
            return float.Parse((Mathf.Floor((float)(UnityDoDesSingle<GameDataManager>.Get.HbMoney * 0.0001) * 100) / 100f * 1000f / 1000).ToString());
        }
    }

    private bool isWithdrawWay
    {
        get
        {
            // True once today's withdrawal count reaches the daily maximum; Withdraw then refuses
            // with a busy message.
            return UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum >= GameManager.EverydayWithdrawMaxNum;
        }
    }


    public override void Init() {

        base.Init();
        isOneClick = true;

        play.onClick.AddListener(delegate {  
            if (isOneClick)
            {
                GoOnPlay();
            }
        });
        // The lambda reads extractParant and playParant at click time, so setting them after this
        // registration works as long as Init runs before Open reparents extract. Each restored
        // button is placed seven slots from the end of its parent's children.
        extract.onClick.AddListener(() => {
            if (extract.transform.parent!=extractParant)
            {
                extract.transform.SetParent(extractParant);
                extract.transform.SetSiblingIndex(extract.transform.parent.childCount - 7);
            }
            if (play.transform.parent != playParant)
            {
                play.transform.SetParent(playParant);
                play.transform.SetSiblingIndex(play.transform.parent.childCount - 7);
            }
            shou.SetActive(false);
            if (extract.transform.parent != extractParant)
            {
                extract.transform.SetParent(extractParant);
                extract.transform.SetSiblingIndex(extract.transform.parent.childCount - 7);
            }
            shou.SetActive(false);

            // An empty token means no WeChat login yet. The login starts and IsOpenSing is set,
            // and the withdrawal itself runs later from SetCodeText. With a token, Withdraw runs
            // at once, using the guide flag stored by Open.
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token == "")
            {
                
                Debug.Log("登入微信");

                //标记
                GameManager.IsOpenSing = true;
                WXTool.LogIn("GameManager", "GetCode");
            }
            else { Withdraw(isone); }
            isOneClick = true;
        });
        extractParant = extract.transform.parent;
        playParant = play.transform.parent;

        back.onClick.AddListener(() => {
            GoOnPlay();
        });

        // Lets HttpTool trigger a refresh of the ad-count dialog.
        UnityDoDesSingle<HttpTool>.Get.RefreshAdNumView += RefreshAdNumView;

        //退出广告按钮
        payLose.transform.Find("back").GetComponent<Button>().onClick.AddListener(() => {
            payLose.SetActive(false);
        });
        //播放视频，数量增加
        payLose.transform.Find("bg/look").GetComponent<CountDownBut>().ClickAction = () => {
            // Records the statistics event before the reward ad plays. The ad callback only sets
            // isRefresh, which makes the next NewRefreshAdNumView fill in the ticket dialog's
            // counts.
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.WithdrawVideo);
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() => {
                isRefresh = true;
            }, isresidue: false);

        };


        record.onClick.AddListener(delegate {
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("此功能暂未开启");
                return;
            }
            UnityDoDesSingle<UIManager>.Get.OpenUI<RecordPanel>();
        });
    }




    public override void Open(BaseUIData data = null) {
        base.Open(data);
        UnityDoDesSingle<AudioManager>.Get.PauseBg();
            // Queries withdrawal status only when logged in. isSum is true here and false after a
            // payout.
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token != "")
            {
                UnityDoDesSingle<HttpTool>.Get.GetWxIsWithdrawal(isSum: true);
            }

        // Each open resets the selection to the first toggle and to the first tier of the local
        // list (30), whatever was chosen before.
        Toggles[0].isOn = true;
        Toggles[0].GetComponentInChildren<Text>().color = Color.white;
        Hb_text.text = HBMoney.ToString();
        wayConfig = withdrawWayConfigs[0];

        tooltipMax.SetActive(UnityDoDesSingle<GameDataManager>.Get.IsDayWithdrawTicketMax());
        RefreshResidueView();
        ///手指设定  如果isOne为false 手指隐藏
        if (data != null)
        {
            // When data is given, it must be a WithdrawPanelData; any other type makes the cast
            // null, and reading isOne then throws.
            if (!(data as WithdrawPanelData).isOne)
                shou.SetActive(false);
            else
                shou.SetActive(true);
        }
        if (data != null)
        {
            WithdrawPanelData dataT = data as WithdrawPanelData;
            isone = dataT.isOne;
            // Guide case: extract moves under the finger hint as its first child, and play stays
            // where it is.
            if (dataT.isOne)
            {
                shou.SetActive(true);
                extract.transform.SetParent(shou.transform);
                extract.transform.SetAsFirstSibling();
            }
            else
            {
                shou.SetActive(false);
                if (extract.transform.parent != extractParant)
                {
                    extract.transform.SetParent(extractParant);
                    extract.transform.SetSiblingIndex(extract.transform.parent.childCount - 7);
                }
                if (play.transform.parent != playParant)
                {
                    play.transform.SetParent(playParant);
                    play.transform.SetSiblingIndex(play.transform.parent.childCount - 7);
                }
            }
        }
        else
        {
            // No data means no guide: both buttons go back to their saved parents and the hint
            // hides.
            if (extract.transform.parent != extractParant)
            {
                extract.transform.SetParent(extractParant);
                extract.transform.SetSiblingIndex(extract.transform.parent.childCount - 7);
            }
            if (play.transform.parent != playParant)
            {
                play.transform.SetParent(playParant);
                play.transform.SetSiblingIndex(play.transform.parent.childCount - 7);
            }
            shou.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新次数
    /// </summary>
    void RefreshResidueView() {
        // Shows the "Image (4)" child of each of the first six toggles when the matching tier in
        // WithdrawWay.NewWithdrawWayConfigs can still be withdrawn; toggle i pairs with tier i.
        for (int i = 0; i < 6; i++) {
            Toggles[i].transform.Find("Image (4)").gameObject.SetActive(WithdrawWay.NewWithdrawWayConfigs[i].IsCanWithdraw());
        }
    }

    ///<summary>
    ///刷新红包数量
    ///</summary>
    void RefreshHBView() {
        Hb_text.text = HBMoney.ToString();
    }
    /// <summary>
    /// Picks from the local six-entry list, so index must be 0 to 5.
    /// </summary>
    public void Refresh(int index) {
        wayConfig = withdrawWayConfigs[index];
    }

    /// <summary>
    /// Returns whether the toggle's tier was accepted. On refusal, it clears the ticket label and
    /// turns the last accepted toggle back on.
    /// </summary>
    public bool NewRefresh(int index, Toggle toggle)
    {
        // -1 clears the selection. After that, Withdraw shows the busy message and
        // WithdrawByTicket asks for a choice.
        if (index == -1)
        {
            wayConfig = null;
            butTicket_text.text = "";
            return false;
        }
        if (index > 0)//大于0 才会展示extract    判断是不是大于  上一次的金额
        {
            // Balance rule: a tier with canWithdrawWayMoney 50 needs HbMoney of at least 5000.
            // Index 0 skips this check and the unlock check, and is always accepted.
            if (UnityDoDesSingle<GameDataManager>.Get.HbMoney >= WithdrawWay.NewWithdrawWayConfigs[index].canWithdrawWayMoney * 100)
            {
                int remainingNum;
                // Tiers from index 6 up skip the unlock chain. Below that, the previous tier must
                // report IsUnlockNext.
                if (index >= 6)
                {
                    wayConfig = WithdrawWay.NewWithdrawWayConfigs[index];
                    butTicket_text.text = wayConfig.GetTargetNeedTicket().ToString();
                    uptoggle = toggle; return true;
                }
                else if (WithdrawWay.NewWithdrawWayConfigs[index - 1].IsUnlockNext(out remainingNum))//判断 上一次有没有 提现过  没有提现过 本次
                {
                    wayConfig = WithdrawWay.NewWithdrawWayConfigs[index];
                    butTicket_text.text = wayConfig.GetTargetNeedTicket().ToString();
                    uptoggle = toggle; return true;
                }
                // remainingNum comes from the previous tier, whose amount is shown times 0.01, so
                // 50 reads as 0.5.
                Tooltip.ShowTooltip(string.Format("提现{0}次{1}元后可解锁本金额", remainingNum, (WithdrawWay.NewWithdrawWayConfigs[index - 1].canWithdrawWayMoney * 0.01f)));
                butTicket_text.text = "";
                if (uptoggle != null) uptoggle.isOn = true;
                return false;
            }
            else
            {
                Tooltip.ShowTooltip("余额不足");
                if (uptoggle != null) uptoggle.isOn = true;
                return false;
            }
        }
        //第一次反应没有任何的toggle
        wayConfig = WithdrawWay.NewWithdrawWayConfigs[index];
        butTicket_text.text = wayConfig.GetTargetNeedTicket().ToString();
        uptoggle = toggle; return true;
    }

    /// <summary>
    /// Checks run in this order: a selection with enough balance, then the daily limit, then the ad
    /// count. Tiers of 500 or more stop at a busy message before any payment. isone only appears in
    /// the log line.
    /// </summary>
    void Withdraw(bool isone=false) {
        // A null wayConfig passes this test and ends at the busy message further down, not at the
        // balance message.
        if (wayConfig == null || UnityDoDesSingle<GameDataManager>.Get.HbMoney >= wayConfig.canWithdrawWayMoney * 100) {
            if (wayConfig != null) {
                if (!isWithdrawWay)
                {
                    Debug.Log(string.Format("是不是第一次{0}  . 是不是老用户啊{1}   .  今天体现过没{2}", isone, UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser, isWithdrawWay));
                    if (IsCanWithdraw())
                    {
                        if (wayConfig.canWithdrawWayMoney >= 500)
                        {
                            Tooltip.ShowTooltip("当前系统繁忙");
                        }
                        else
                        {
                        // The payout completes asynchronously, and the callback works from the fee
                        // reported back: a fee of 30 subtracts 3000 from HbMoney.
                        UnityDoDesSingle<HttpTool>.Get.WXPay(wayConfig.canWithdrawWayMoney, delegate (int fee) {
                            UnityDoDesSingle<GameDataManager>.Get.HbMoney -= fee * 100;
                            //提现一次就玩家不是第一次进来了
                            RefreshHBView();
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsPay = true;
                            // Resetting the ad count means the next withdrawal needs the full
                            // WithdrawAdNeedNum again.
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum = 0;
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = true;
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawNum++;
                            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);                           
                            UnityDoDesSingle<HttpTool>.Get.UploadingGameData();
                            UnityDoDesSingle<HttpTool>.Get.GetWxIsWithdrawal(isSum: false);
                            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                            Tooltip.ShowTooltip("提现成功");
                            UnityDoDesSingle<HttpTool>.Get.WXQuery();
                            shou.SetActive(false);
                            // Passes the ad token and fee * 0.01 to the activity's SNCCWithdraw
                            // method.
                            UnityDoDesSingle<CsjAdManager>.Get.GetActivity().Call("SNCCWithdraw", UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdToken, fee * 0.01f, "");
                        });
                        }
                    }
                    else
                    {
                        // Too few ads: the dialog opens with isRefresh set, and RefreshAdNumView
                        // fills in the counts.
                        payLose.SetActive(true);
                        isRefresh = true;
                        RefreshAdNumView();
                    }
                }
                else
                {
                    Tooltip.ShowTooltip("系统繁忙！");
                }
            } else {
                Tooltip.ShowTooltip("系统繁忙！");
            }
        } else {
            Tooltip.ShowTooltip("当前余额不足！请继续游戏！");
        }
        // Runs after every branch, even while a payout is still pending, so the guide layout is
        // undone once a withdrawal is attempted.
        if (extract.transform.parent != extractParant)
        {
            extract.transform.SetParent(extractParant);
            extract.transform.SetSiblingIndex(extract.transform.parent.childCount - 7);
        }
        if (play.transform.parent != playParant)
        {
            play.transform.SetParent(playParant);
            play.transform.SetSiblingIndex(play.transform.parent.childCount - 7);
        }
        shou.SetActive(false);
    }

    /// <summary>
    /// Ticket-based withdrawal. It needs a selection, enough balance, today's count below the
    /// maximum, a tier that can still be withdrawn and enough tickets. Ids above 6 stop at a busy
    /// message.
    /// </summary>
    void WithdrawByTicket() {
        if (wayConfig == null) {
            Tooltip.ShowTooltip("你还没有选择要提现的金额");
            return;
        }
        if (UnityDoDesSingle<GameDataManager>.Get.HbMoney >= wayConfig.canWithdrawWayMoney * 100) {
            int ticketNum = wayConfig.GetTargetNeedTicket();
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.DayWithdrawNum < GameManager.EverydayWithdrawMaxNum)
            {
                if (wayConfig.IsCanWithdraw())
                {
                    if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawTicket >= ticketNum)
                    {
                        if (wayConfig.id > 6)
                        {
                            Tooltip.ShowTooltip("当前系统繁忙");
                            return;
                        }
                        // Local copy, so the callback counts the withdrawal against the tier that
                        // was paid even if wayConfig changes while the request is pending.
                        WithdrawWayConfig paidWay = wayConfig;
                        UnityDoDesSingle<HttpTool>.Get.WXPay(wayConfig.canWithdrawWayMoney, delegate (int fee) {
                            UnityDoDesSingle<GameDataManager>.Get.HbMoney -= fee * 100;
                            RefreshHBView();
                            UnityDoDesSingle<HttpTool>.Get.GetWxIsWithdrawal(isSum: false);//判断   HbMoney 发生改变
                            UnityDoDesSingle<HttpTool>.Get.GetGameData(delegate (string data) {
                                //金币数据
                                JsonData jd = JsonMapper.ToObject(data);
                            });
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser = true;
                            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                            Tooltip.ShowTooltip("提现成功");
                            paidWay.withdrawNum += 1;
                            // Updates the ticket label from the current selection and refreshes
                            // the toggle markers, so a tier just withdrawn shows its new state.
                            butTicket_text.text = wayConfig.GetTargetNeedTicket().ToString();
                            RefreshResidueView();//刷新，提现过的不可再次提现 次数刷新
                        });
                    }
                    else
                    {
                        // Not enough tickets: the ticket dialog opens with isRefresh set, so it
                        // shows the required and held counts.
                        newPayLose.SetActive(true);
                        isRefresh = true;
                        NewRefreshAdNumView();
                    }
                }
                else
                {
                    Tooltip.ShowTooltip("您已提现该金额");
                }
            }
            else
            {
                Tooltip.ShowTooltip("每天提现上限3次，请次日再来");
            }
        } else {
            Tooltip.ShowTooltip("当前余额不足！请继续游戏！");
        }
    }

    void NewRefreshAdNumView(int num) {
        // Dialog texts are written only when a refresh was requested. The ticket label and the
        // daily-limit hint update on every call.
        if (isRefresh)
        {
            // Needs a selected tier; the ticket requirement is shown as a float.
            newPayLose.transform.Find("bg/targetNum/Num").GetComponent<Text>().text = string.Format("{0}", (float)wayConfig.GetTargetNeedTicket());
            newPayLose.transform.Find("bg/currNum/cNum").GetComponent<Text>().text = string.Format("{0}", num);
        }
        isRefresh = false;
        Ticket_text.text = num.ToString();
        tooltipMax.SetActive(UnityDoDesSingle<GameDataManager>.Get.IsDayWithdrawTicketMax());//判断是否到达上线

    }
    void NewRefreshAdNumView() {
        NewRefreshAdNumView(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawTicket);
        Ticket_text.text = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.WithdrawTicket.ToString();
    }

    bool IsCanWithdraw() {
        // New users need OneWithdrawNeedAdNum watched ads for any tier. Returning users need the
        // count that WithdrawAdNeedNum maps to the selected tier's canWithdrawWayMoney, so
        // wayConfig must not be null.
        if (!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser)
            return (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum >= GameManager.OneWithdrawNeedAdNum);
        return (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum >= GameManager.WithdrawAdNeedNum[wayConfig.canWithdrawWayMoney] || (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade == 6 && !UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser));
    }

    void RefreshAdNumView(int num) {
        // Builds the line from the tier: canWithdrawWayMoney 30 reads as 0.3 yuan, followed by the
        // ad count chosen by the same new-or-old-user rule as IsCanWithdraw.
        payLose.transform.Find("bg/targetNum").GetComponent<Text>().text = string.Format("{0}", (float)(wayConfig.canWithdrawWayMoney * 0.01)) + string.Format("元提现需要至少{0}", ((!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser) ? GameManager.OneWithdrawNeedAdNum : GameManager.WithdrawAdNeedNum[wayConfig.canWithdrawWayMoney])) + "次观看视频";
        payLose.transform.Find("bg/currNum").GetComponent<Text>().text = string.Format("当前观看<color=red>{0}</color>次", (num));

        // Clears the refresh request made by Withdraw or by the ad callback.
        isRefresh = false;
    }
    void RefreshAdNumView() {
        RefreshAdNumView(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AdSunNum);
    }

    /// <summary>
    /// 继续玩游戏
    /// </summary>
    void GoOnPlay() {
        //回主页
        UnityDoDesSingle<UIManager>.Get.HideUI<WithdrawPanel>();
        // After this panel is hidden, MenuPanel opens the play panel and the home screen opens on
        // top.
        UnityDoDesSingle<UIManager>.Get.GetPanel<MenuPanel>().OpenPlayPanel();
        UnityDoDesSingle<UIManager>.Get.OpenUI<HomeMainPlane>();
    }

    /// <summary>
    /// Loads a WithdrawWay stored as JSON under the key WithdrawWay plus the index. On first use, a
    /// default instance is created and stored, so later calls read it back.
    /// </summary>
    WithdrawWay GetWithdraw(int index) {
        if (PlayerPrefs.HasKey(string.Format("WithdrawWay{0}", index))) {
            return JsonUtility.FromJson<WithdrawWay>(PlayerPrefs.GetString(string.Format("WithdrawWay{0}", index)));
        }
        var w = new WithdrawWay();
        PlayerPrefs.SetString(string.Format("WithdrawWay{0}", index), JsonUtility.ToJson(w));
        return w;
    }

    /// <summary>
    /// 微信登入后 获取Code发送给服务器
    /// </summary>
    /// <param name="str"></param>
    public void SetCodeText(string str) {
        // A null reply, or either the refusal or the cancel reply from login, ends the attempt and
        // clears IsOpenSing.
        if (str != null && !str.Equals("拒绝了") && !str.Equals("取消了"))
        {
            // Once the server sign-in finishes, this refreshes the markers and balance, then
            // retries the withdrawal with the guide flag on.
            UnityDoDesSingle<HttpTool>.Get.WXSion(str, delegate () {
                RefreshResidueView();//再次刷新
                Hb_text.text = HBMoney.ToString();
                Withdraw(true);//调用提现  现金钱已经有的情况下
                GameManager.IsOpenSing = false;
            });

            // The guide advances right after the sign-in request is sent, not after its callback.
            if (UnityDoDesSingle<GuideManager>.Get.IBeStart)
            {
                UnityDoDesSingle<GuideManager>.Get.NextGuideOver();
                return;
            }
        }
        else
        {
            GameManager.IsOpenSing = false;
            Tooltip.ShowTooltip("登入已取消");
        }
    }

    public override void Hide() {
        base.Hide();
    }
}
