/*
 * Rotates rewarded, interstitial, feed and splash ads across several ad platforms, and keeps a
 * persisted view counter for each platform. Each platform is a Number whose count lives in an
 * AdModel. That model is read lazily through JsonTool and written back by Save. The priority array
 * orders those Numbers, and currPriority, also stored in AdModel, points at the current slot.
 * ShowRewardAd checks the network, a busy flag and a daily cap, then after a short delay lets
 * SelectAd pick a platform; GetReward is the completion path that records the view, reports it and
 * runs the caller's callback. Download-task ads use separate lists that InitializeAllAd builds, so
 * it must run before ShowDownLoadTaskReward.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 广告管理类：2025.8
/// </summary>
public class AdManager : UnityDoDesSingle<AdManager>
{

    private const bool ISOPENAD = true;

    private bool xiaoadUp;
    /// <summary>
    /// Reads true only when the stored flag is set and LocationTool allows download tasks, so
    /// setting true can still read back false.
    /// </summary>
    public bool adUp
    {
        get { return UnityDoDesSingle<LocationTool>.Get.IsCanOpenDownLoadTask && xiaoadUp; }
        set { xiaoadUp = value; }
    }
    public int kvInter = 1;
    public bool adFeed = true;
    public int adFeedNum = 10;

    /// <summary>
    /// Eight-slot platform order indexed by currPriority; SetRank rewrites it, and getNext and
    /// NextAd walk it circularly.
    /// </summary>
    Number[] priority;
    public bool IsCsjDownLoadTaskCanShow = true;

    /// <summary>
    /// Busy flag that makes a second ShowRewardAd return early; it is cleared by the delayed step
    /// in ShowRewardAd, by the cap check, or by GetReward.
    /// </summary>
    public bool isBeReawrd;
    /// <summary>
    /// Caller callback stored by ShowRewardAd; GetReward invokes it once and then nulls it, so one
    /// request cannot reward twice.
    /// </summary>
    public System.Action RewardAction;

    void Awake()
    {
        // Building the array through the properties creates every Number here. GetNumber,
        // SetEachNum and SetMaxTime read the backing fields directly and depend on this having
        // run.
        priority = new Number[8]
        {
           this.CsjNumber,this.SolnenexNumber,this.YlhNumber,this.KsNumber,this.SigmobNumber,this.OneWayNumber,this.KVNumber,this.ToponNumber
        };
    }

    /// <summary>
    /// Kept in AdModel so the slot survives restarts; every assignment saves the model at once.
    /// </summary>
    int currPriority
    {
        get
        {
            return AdModel.currPriority;
        }
        set
        {
            AdModel.currPriority = value;
            Save();
        }
    }

    private int playNum = 0;

    AdModel adModel;
    public AdModel AdModel
    {
        get
        {
            // Loaded once on first access; refreshAD replaces it with a fresh instance.
            if (adModel == null)
            {

                adModel = JsonTool.Read<AdModel>();
            }
            return adModel;
        }
    }

    Number csjNumber;
    Number solnenexNumber;
    Number ylhNumber;

    Number ksNumber;

    Number sigmobNumber;
    Number oneWayNumber;

    Number kVNumber;

    Number toponNumber;

    public Number CsjNumber
    {
        get
        {
            if (csjNumber == null)
            {
                // Arguments are target count, name and AdId. The name must match the strings
                // switched on in Number.currNum and realShowReward, and AdId equals this
                // platform's starting slot in priority.
                csjNumber = new Number(3, "CsjNumber", 0);
            }
            return csjNumber;
        }
        set { csjNumber = value; }
    }

    public Number SolnenexNumber
    {
        get
        {
            if (solnenexNumber == null)
            {
                solnenexNumber = new Number(5, "SolnenexNumber", 1);
            }
            return solnenexNumber;
        }
        set { solnenexNumber = value; }
    }

    public Number YlhNumber
    {
        get
        {
            if (ylhNumber == null)
            {
                ylhNumber = new Number(1, "YlhNumber", 2);
            }
            return ylhNumber;
        }
        set { ylhNumber = value; }
    }

    public Number KsNumber
    {
        get
        {
            if (ksNumber == null)
            {
                ksNumber = new Number(1, "KsNumber", 3);
            }
            return ksNumber;
        }
        set { ksNumber = value; }
    }

    public Number SigmobNumber
    {
        get
        {
            if (sigmobNumber == null)
            {
                // The name is spelled "SigMobNumber", which is the key Number.currNum and
                // realShowReward expect; any other spelling makes currNum read -1.
                sigmobNumber = new Number(1, "SigMobNumber", 4);
            }
            return sigmobNumber;
        }
        set { sigmobNumber = value; }
    }

    public Number OneWayNumber
    {
        get
        {
            if (oneWayNumber == null)
            {
                oneWayNumber = new Number(1, "OneWayNumber", 5);
            }
            return oneWayNumber;
        }
        set { oneWayNumber = value; }
    }

    public Number KVNumber
    {
        get
        {
            if (kVNumber == null)
            {
                kVNumber = new Number(1, "KVNumber", 6);
            }
            return kVNumber;
        }
        set { kVNumber = value; }
    }

    public Number ToponNumber
    {
        get
        {
            if (toponNumber == null)
            {
                toponNumber = new Number(1, "ToponNumber", 7);
            }
            return toponNumber;
        }
        set { toponNumber = value; }
    }
    /// <summary>
    /// 当前广告
    /// </summary>
    Number CurrAd
    {
        get
        {
            // Stays in range because NextAd wraps currPriority back to 0 after 7.
            return priority[currPriority];
        }
    }

    /// <summary>
    /// UI查询
    /// </summary>
    /// <returns></returns>
    Number GetNumber(int name)
    {
        // Maps the platform ids used by SetRank back to instances; any id outside 0 to 6 falls to
        // the Topon entry.
        switch (name)
        {
            case (0): return csjNumber;
            case (1): return solnenexNumber;
            case (2): return ylhNumber;
            case (3): return ksNumber;

            case (4):

                return sigmobNumber;
            case (5):

                return oneWayNumber;
            case (6):

                return kVNumber;

            default: return toponNumber;
        }
    }
    /// <summary>
    /// 设置权重
    /// </summary>
    /// <param name="CsjIndex">穿山甲响应程度，3（0，1，2）</param>
    /// <param name="SolnenexIndex">优量汇联盟响应程度，3（3，4，5）</param>
    /// <param name="YlhIndex">优量汇原生响应程度，3（6，7，8）</param>
    public void SetRank(int CsjIndex, int SolnenexIndex, int YlhIndex, int KsIndex = 0, int SigmobIndex = 10, int OneWayIndex = 110, int KVIndex = 100, int ToponIndex = 2)
    {
        CurrAd.ToString();
        // Each entry pairs a weight with a platform id. With SetRank(3, 2, 1) and the defaults the
        // weights are Csj 3, Solnenex 2, Ylh 1, Ks 0, Sigmob 10, OneWay 110, KV 100 and Topon 2.
        // The resulting order is OneWay, KV, Sigmob, Csj, then Solnenex and Topon in an
        // unspecified order because List.Sort is not stable, then Ylh and Ks.
        List<adrand> l = new List<adrand>
        {
            new adrand {index = CsjIndex, name = 0 },
            new adrand {index = SolnenexIndex, name =1},
            new adrand {index = YlhIndex, name =2},
            new adrand {index = KsIndex , name =3},
            new adrand {index = SigmobIndex , name =4},// Sigmob
            new adrand {index = OneWayIndex , name =5},//OneWay
            new adrand {index = KVIndex , name =6},
             new adrand {index = ToponIndex , name =7},
        };
        List<adrand> toSort = l;

        // The comparison is negated, so higher weights come first.
        toSort.Sort((x, y) => { return -(x.index.CompareTo(y.index)); });

        int count = 0;
        for (int q = 0; q < toSort.Count; q++)
        {

            // currPriority is left unchanged, so after reordering CurrAd can point at a different
            // platform.
            priority[q - count] = GetNumber(toSort[q].name); ;

        }


    }
    /// <summary>
    /// Circular step: index 7 becomes 0.
    /// </summary>
    private int getNext(int index)
    {
        index++;
        if (index >= priority.Length)
        {
            index = 0;
        }
        return index;
    }
    private int getPre(int index)
    {
        index--;
        if (index <= 0)
        {
            index = priority.Length - 1;
        }
        return index;
    }
    /// <summary>
    /// Skips forward past slots whose count has reached their target. For example, from index 7, if
    /// slot 0 is at 3/3 and slot 1 is at 2/5, it returns slot 1.
    /// </summary>
    private Number getNextNumber(int index)
    {
        index = getNext(index);
        if (priority[index].currNum >= priority[index].targetNum)
        {
            Debug.Log("newreward getNextNumber inner" + index);
            return getNextNumber(index);
        }
        else
        {

            return priority[index];
        }

    }
    /// <summary>
    /// 设置权重
    /// </summary>
    /// <param name="CsjIndex">穿山甲响应程度，3（0，1，2）</param>
    /// <param name="SolnenexIndex">优量汇联盟响应程度，3（3，4，5）</param>
    /// <param name="YlhIndex">优量汇原生响应程度，3（6，7，8）</param>
    public void SetEachNum(int CsjIndex, int SolnenexIndex, int YlhIndex, int KsIndex, int SigmobIndex = 1, int OneWayIndex = 10, int KVIndex = 100, int ToponIndex = 100)
    {
        // The target is how many views a platform gets before CutRule moves on. This writes the
        // backing fields, so Awake must have run first.
        csjNumber.targetNum = CsjIndex;
        solnenexNumber.targetNum = SolnenexIndex;
        ylhNumber.targetNum = YlhIndex;
        ksNumber.targetNum = KsIndex;
        sigmobNumber.targetNum = SigmobIndex;
        oneWayNumber.targetNum = OneWayIndex;
        kVNumber.targetNum = KVIndex;
        toponNumber.targetNum = ToponIndex;


    }
    /// <summary>
    /// 设置权重
    /// </summary>
    /// <param name="CsjIndex">穿山甲响应程度，3（0，1，2）</param>
    /// <param name="SolnenexIndex">优量汇联盟响应程度，3（3，4，5）</param>
    /// <param name="YlhIndex">优量汇原生响应程度，3（6，7，8）</param>
    public void SetMaxTime(int CsjIndex, int SolnenexIndex, int YlhIndex, int KsIndex, int SigmobIndex = 1800, int OneWayIndex = 1800, int KVIndex = 1800, int ToponIndex = 100)
    {
        // maxTime is the window in seconds that CutRule measures from the oldest recorded view.
        csjNumber.maxTime = CsjIndex;
        solnenexNumber.maxTime = SolnenexIndex;
        ylhNumber.maxTime = YlhIndex;
        ksNumber.maxTime = KsIndex;
        sigmobNumber.maxTime = SigmobIndex;
        oneWayNumber.maxTime = OneWayIndex;
        kVNumber.maxTime = KVIndex;
        toponNumber.maxTime = ToponIndex;


    }

    /// <summary>
    /// 重置广告次数
    /// </summary>
    private void refreshAdNum()
    {
        Debug.Log("newreward refreshAdNum");
        foreach (Number num in priority)
        {
            // AdId is compared with a slot index, so the current platform is excluded only while
            // priority keeps the order Awake gave it.
            if (num.AdId != currPriority && num.currNum >= num.targetNum)
            {
                Debug.Log("newreward refreshAdNum" + num.AdId);
                num.currNum = 0;
            }
        }
    }

    /// <summary>
    /// 判断纯量是否达到最大值
    /// </summary>
    void CutRule()
    {
        // Sliding-window check once the current platform hits its target. If the oldest view
        // (adTime[0]) is older than maxTime, that view is dropped and the count drops by one, so
        // the platform stays current. Otherwise the rotation moves on. Example: target 3, maxTime
        // 1800, oldest view 2000 s ago, so the count goes 3 to 2; at 1000 s ago it calls NextAd.
        if (CurrAd.currNum >= CurrAd.targetNum)
        {
            string time = AdModel.adTime[0];
            // Parses the string GetReward wrote with DateTime.Now.ToString(); both use the current
            // culture.
            DateTime adTime1 = Convert.ToDateTime(time);
            if (DateTime.Now.Subtract(adTime1).TotalSeconds > CurrAd.maxTime)
            {
                AdModel.adTime.Remove(time);
                CurrAd.currNum -= 1;
                Save();
                Debug.Log($"没有在规定时间内达到广告请求上线，当前平台{CurrAd.ToString()}已看广告次数减一，从新设置新的第一次观看广告时间:{DateTime.Now.Subtract(adTime1).TotalSeconds}-----{CurrAd.targetNum}");
            }
            else
            {
                // NextAd(false) already clears adTime and saves, so the next two lines repeat
                // that.
                NextAd(false);
                AdModel.adTime = new List<string>();
                Save();
                Debug.Log($"规定时间内达到广告请求上线，切换到下一个平台{CurrAd.ToString()}----{CurrAd.targetNum}");
            }

        }
        else
        {
            Debug.Log("没有达到这个平台时间内最大请求上线！:" + CurrAd.targetNum);
        }
    }

    /// <summary>
    /// 弹窗结束后的播放，用于解决广告播放关闭后播放音乐，卡顿等问题
    /// </summary>
    public void Close()
    {
        // Clears IsOpenSing 0.2 s later; PostVerify and ShowFullScreenVideoAd are what set it
        // true.
        StartCoroutine(Tool.DelayedAction(() =>
        {
            GameManager.IsOpenSing = false;
        }, 0.2f));

    }

    /// <summary>
    /// 向服务器验证广告发送状态
    /// </summary>
    /// <param name="adid"></param>
    public void PostVerify(int adid)
    {
        GameManager.IsOpenSing = true;
        HttpTool.Get.PostVerify(adid);
    }
    /// <summary>
    /// 成功播放广告回调
    /// </summary>
    public void GetReward(int adPlat)
    {
        // Reports the view, verifies it with the server and refreshes the ecpm data at once.
        // Storage, counters and the caller callback follow after 0.5 s.
        isBeReawrd = false;
        StatisticsManager.Get.SendAdEvent(CurrAd.ToString());
        PostVerify(adPlat);
        EcpmRewardedManager.Get.RefreshEcpm();
        StartCoroutine(Tool.DelayedAction(() =>
        {
            // This timestamp is what CutRule later reads as adTime[0].
            AdModel.adTime.Add(DateTime.Now.ToString());
            //播放完成
            isBeReawrd = false;
            isDownLoadTask = false;

            //发送新的广告次数
            HttpTool.Get.SendAds();
            StatisticsManager.Get.SendEvent();//统计最后一次观看广告数量
            // isresidue is the value stored by the most recent ShowRewardAd call.
            GameDataManager.Get.Subtract(isresidue);
            TaskManager.Get.RefreshTask(new TaskArgs() { sign = "adv", amount = 1 });
            RewardAction?.Invoke();
            RewardAction = null;
            isBeReawrd = false;
            Save();
        }, 0.5f));
    }

    /// <summary>
    /// 预加载广告
    /// </summary>
    public void LoadRewardAd()
    {
    }

    /// <summary>
    /// 初始化广告SDK
    /// </summary>
    public void InitializeAllAd()
    {
        // The guard makes repeat calls no-ops. InitDownLoadTaskConfig here builds the lists that
        // ShowDownLoadTaskReward indexes.
        if (isInit) return;
        isInit = true;
        ATSDKManager.Get.Init();
        //初始化穿山甲程序化
        CsjAdManager.Get.InitAd();

        EcpmRewardedManager.Get.InitAllPlatform();
        InitDownLoadTaskConfig();
    }

    /// <summary>
    /// 展示开屏广告
    /// </summary>
    public void ShowSplashAd()
    {
        // Pauses background audio, then calls ShowSpl on the object GetActivity returns.
        AudioManager.Get.PauseBg();
        CsjAdManager.Get.GetActivity().Call("ShowSpl");
    }
    bool isresidue;
    /// <summary>
    /// 展示激励广告
    /// </summary>
    public void ShowRewardAd(System.Action action = null, bool isresidue = false)
    {
        // The gates run in this order: network, busy flag, daily cap, then exemption.
        if (!GameManager.IsHaveWifi)
        {
            Tooltip.ShowTooltip("此功能暂未开启");
            return;
        }
        Debug.Log("可以看广告吗-广告是否在播放--" + !isBeReawrd);
        if (isBeReawrd)
        {
            return;
        }
        // The flag is set before the cap check, so every early return below must clear it; the
        // exempt path leaves clearing to GetReward.
        isBeReawrd = true;
        this.isresidue = isresidue;
        RewardAction = action;
        // Uses >, so a request is still allowed when the count equals the cap. With a cap of 50,
        // watched 50 is allowed and watched 51 is refused.
        if (GameDataManager.Get.GameDataModel.DayLookAdSumNum > GameManager.EveryDayMaxAdNum)
        {
            isBeReawrd = false;
            Tooltip.ShowTooltip("今日广告次数已用完！");
            return;
        }
        Debug.Log("今天已经看了" + GameDataManager.Get.GameDataModel.DayLookAdSumNum);
        if (GameManager.IsExemptAd)
        {
            // No ad is shown; the reward path runs directly with the current platform's AdId.
            GetReward(CurrAd.AdId);
            Debug.Log("免广告");
            return;
        }
        // The busy flag clears when SelectAd runs, not when the ad closes.
        StartCoroutine(Tool.DelayedAction(() =>
        {
            isBeReawrd = false;
            SelectAd();
        }, 0.5f));
        HttpTool.Get.GetPassportNow();
        Debug.Log("选择展示的广告");
    }
    public void ShowFullScreenVideoAd()
    {

        // Nothing is shown below grade 2. From grade 2 to 5 it shows on alternate calls: with the
        // flag false it shows and the flag becomes true, and the next call skips and resets it.
        // From grade 6 both branches show, so every call shows.
        int grade = GameDataManager.Get.GameDataModel.LevelGrade;
        if (grade >= 2)
        {
            if (fullScreenEnmu)
            {
                if (grade >= 6)
                {
                    StartCoroutine(Tool.DelayedAction(() =>
                    {
                        GameManager.IsOpenSing = true;

                        ShowInterstitialAd();
                        Debug.Log("SETT----展示插屏广告");
                    }, 1));
                }
            }
            else
            {
                StartCoroutine(Tool.DelayedAction(() =>
                {
                    GameManager.IsOpenSing = true;

                    ShowInterstitialAd();
                    Debug.Log("SETT----展示插屏广告");
                }, 1));
            }
            fullScreenEnmu = !fullScreenEnmu;
        }
    }

    private bool fullScreenEnmu = false;
    private int feeAdShowNum = 0;
    private int showFeeEnum = 0;
    public bool IsSolnenexDownLoadTaskCanShow;
    public bool IsOneWayDownLoadTaskCanShow;

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterstitialAd()
    {
        CsjAdManager.Get.ShowExpressInterstitialAd();
    }

    /// <summary>
    /// 展示信息流广告
    /// </summary>
    public void ShowFeedAd(bool FeeEnum)
    {
        ATSDKManager.Get.nativeScenes.showNative();
    }
    public void DisFeedAd()
    {
        ATSDKManager.Get.nativeScenes.cleanView();
    }

    /// <summary>
    /// 展示激励广告-最优逻辑，穿山甲展示概率优先增加，补差价
    /// </summary>
    private void SelectAd()
    {
        Debug.Log("newreward SelectAd" + CurrAd.AdId);
        // The threshold is floor(totalMoney / 30), raised to 2 only when that is 0. With money 95
        // the threshold is 3, so csjCbk 2 goes to Csj. With money 20 the threshold is 2, so csjCbk
        // 2 takes the ecpm path. With money 45 the threshold stays 1.
        float money = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.totalMoney;
        int callback = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.csjCbk;
        float requiredCallbacks = Mathf.Floor(money / 30);
        Debug.Log("newreward验证穿山甲回调" + money + ":" + callback + ":" + requiredCallbacks);
        if (callback < (requiredCallbacks == 0 ? 2 : requiredCallbacks))
        {
            bool shown = UnityDoDesSingle<CsjAdManager>.Get.ShowExpressRewardAd();
            Debug.Log("newreward 穿山甲回调不够，优先播放穿山甲");
            if (!shown)
            {
                Tooltip.ShowTooltip("广告未加载,请再次点击");
            }
        }
        else
        {
            // If ecpm has nothing to show, Csj is tried once with no tooltip on failure.
            bool show = EcpmRewardedManager.Get.ShowEcpmRewarded();

            if (!show)
            {
                Debug.Log("Ecpm--- ecpm没有可展示的广告 展示一次穿山甲");
                UnityDoDesSingle<CsjAdManager>.Get.ShowExpressRewardAd();
            }
        }
    }

    /// <summary>
    /// 平台播放广告
    /// 返回播放情况
    /// </summary>
    bool realShowReward(Number ad)
    {
        Debug.Log("newreward播放:" + ad + " 次数:" + ad.currNum + "/" + ad.targetNum);
        bool show = false;
        // Dispatches on the Number's name; an unrecognised name returns false.
        switch (ad.ToString())
        {
            case "CsjNumber": show = UnityDoDesSingle<CsjAdManager>.Get.ShowExpressRewardAd(); Debug.Log("Current 广告平台  : CsjNumber"); break;
            case "SolnenexNumber": show = SolnenexAdManager.Get.ShowRewardVideoAd(); Debug.Log("Current 广告平台  : SolnenexNumber"); break;
            case "YlhNumber": show = YlhAdManager.ShowReweadVideoAd(); Debug.Log("Current 广告平台  : YlhNumber"); break;
            case "KsNumber": show = KsAdManager.Get.ShowReweadVideoAd(); Debug.Log("Current 广告平台  : KsNumber"); break;
            case "SigMobNumber": show = SigMobAdManager.Get.ShowRewardVideoAd(); Debug.Log("Current 广告平台  : SigMobNumber"); break;
            case "OneWayNumber": show = OneWaySDK.showRewardedAd(); Debug.Log("Current 广告平台  : OWNumber"); break;
            case "KVNumber": show = KlevinManager.ShowRewardVideoAd(); Debug.Log("Current 广告平台  : KVNumber"); break;
            case "ToponNumber": show = ATSDKManager.Get.ShowRewardVideoAd(); Debug.Log("Current 广告平台  : ToponNumber"); break;
            default:
                break;
        }

        return show;
    }
    /// <summary>
    /// 切换广告
    /// </summary>
    public void NextAd(bool isload = true)
    {
        // Resets the count of the platform being left, advances the slot with wraparound and
        // clears the view times. The currPriority setter and Save each persist the model.
        CurrAd.currNum = 0;
        currPriority += 1;
        // 7 is the last slot of the eight-entry priority array.
        if (currPriority > 7)
        {
            currPriority = 0;
        }
        AdModel.adTime = new List<string>();
        Save();
        if (isload)
        {
            LoadRewardAd();
        }
    }

    public void refreshAD()
    {
        // Resets every count, the slot and the view times to defaults, then persists them.
        adModel = new AdModel();
        Save();
    }

    public void Save()
    {
        JsonTool.Save(AdModel);
    }


    public bool adId
    {
        get
        {
            // Stored in PlayerPrefs as 1 for true and 0 for false.
            return PlayerPrefs.GetInt("AdId", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("AdId", value == true ? 1 : 0);
        }
    }
    public void checkNewUser()
    {
        Debug.Log("checkNewUser 头条api转化开始");
        HttpTool.Get.sendADTT();
        // The counter keeps rising, so once it reaches 10, every call within 86400 seconds of
        // registerTime sends sendTTcb(25) again after 2 s. Both timestamps are compared as
        // seconds.
        GameManager.keyActionADNum++;
        double t = Tool.GetTimeStamp();//sign 时间戳
        double t1 = double.Parse(GameManager.registerTime);
        Debug.Log("checkNewUser" + (t - t1));
        if (GameManager.keyActionADNum >= 10)
        {
            if (t - t1 <= 3600 * 24)
            {
                StartCoroutine(Tool.DelayedAction(() =>
                 {
                     HttpTool.Get.sendTTcb(25);
                 }, 2));
                Debug.Log("checkNewUser 头条api转化成功");
            }
        }
    }
    public int activeTime
    {
        get
        {
            return PlayerPrefs.GetInt("activeTime", -1);
        }
        set
        {
            PlayerPrefs.SetInt("activeTime", value);
        }
    }
    public void ciliu()
    {
        if (activeTime == -1)
        {
            // Stores a day number, ticks divided by ticks per day. It is written only once, so
            // only the day right after it matches below. Example: first day 739000, next day
            // 739001 gives a difference of 1 and the event fires; two days later the difference is
            // 2 and nothing happens. Every call on that next day fires again.
            activeTime = (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay);
        }
        else
        {
            if ((int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay) - activeTime==1)
            {
                StartCoroutine(Tool.DelayedAction(() =>
                {
                    HttpTool.Get.sendTTcb(6);
                }, 2));
                TalkingDataGA.OnEvent("次留");
            }
        }
    }
    public void zhuanhuan()
    {
        HttpTool.Get.sendTTcb(0);
    }
    public bool isDownLoadTask;
    public void ShowDownLoadTaskReward()
    {
        // If any platform is enabled, the current index is tried; a disabled one advances and
        // retries through DownLoadTaskLoadError. Because one of the three is enabled, the chain
        // stops within three steps.
        if (IsCsjDownLoadTaskCanShow || IsSolnenexDownLoadTaskCanShow || IsOneWayDownLoadTaskCanShow)
        {
            if (downLoadTaskSwitchList[DownLoadTaskRewardInedx]())
            {
                // Records the index: 0 is Csj, 1 is Solnenex, 2 is OneWay.
                UnityDoDesSingle<DownLoadTaskTool>.Get.StartTaskPlatform = DownLoadTaskRewardInedx;
                DownLoadTaskList[DownLoadTaskRewardInedx].Invoke();
                Debug.Log("展示下载任务广告--" + DownLoadTaskRewardInedx);
                isDownLoadTask = true;
            }
            else
            {
                DownLoadTaskLoadError();
            }
        }
    }
    public void NextDownLoadTaskReward()
    {
        DownLoadTaskRewardInedx++;
        // Wraps to 0 after the last list entry.
        if (DownLoadTaskRewardInedx >= DownLoadTaskList.Count)
        {
            DownLoadTaskRewardInedx = 0;
        }
    }
    public void DownLoadTaskLoadError()
    {
        NextDownLoadTaskReward();
        ShowDownLoadTaskReward();
    }
    int DownLoadTaskRewardInedx;
    List<System.Action> DownLoadTaskList;
    List<Func<bool>> downLoadTaskSwitchList;
    bool isInit, b;
    private void InitDownLoadTaskConfig()
    {
        // The two lists are parallel: entry i is shown only when switch i returns true. The
        // lambdas read the flags at call time, so later flag changes take effect.
        DownLoadTaskList = new List<Action>() { CsjAdManager.Get.DirectShowRewardVideoAd, SolnenexAdManager.Get.DirectShowRewardVideoAd, OneWaySDK.DirectShowRewardVideoAd };
        downLoadTaskSwitchList = new List<Func<bool>> { () => IsCsjDownLoadTaskCanShow, () => IsSolnenexDownLoadTaskCanShow, () => IsOneWayDownLoadTaskCanShow };
    }

    private struct adrand
    {
        /// <summary>
        /// Weight used for sorting in SetRank.
        /// </summary>
        public int index;
        /// <summary>
        /// Platform id that GetNumber maps back to a Number.
        /// </summary>
        public int name;
    }
}

/// <summary>
/// 广告类
/// </summary>
[Serializable]
public class AdModel
{

    //播放到第几个广告
    public int currPriority = 0;
    /// <summary>
    /// Per-platform view counts; Number.currNum reads and writes them by name.
    /// </summary>
    public int csjNum = 0;
    public int solnenexNum = 0;
    public int ylhNum = 0;
    public int ksNum = 0;
    public int sigmobNum = 0;
    public int oneWayNum = 0;
    public int kVNum = 0;
    public int toponNum = 0;
    /// <summary>
    /// View times as strings, oldest first, appended by GetReward and trimmed from the front by
    /// CutRule.
    /// </summary>
    public List<string> adTime = new List<string>();
}
