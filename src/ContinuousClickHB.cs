/*
 * Runs a tap-to-fill red-packet mini game: each pointer release advances a slider, and every
 * MaxClickNum taps complete a round that may grant a red-packet amount and bumps a per-day counter
 * kept in PlayerPrefs. At the first tap of a round GetAward rolls which reward event applies, and
 * MidwayRandEvent may fire that event once on a later tap of the same round. A once-per-second
 * coroutine blinks a hint hand, shown for 30 ticks and hidden for 60, and every tap restarts the
 * hidden phase. Once the daily counter passes the limit taken from AdManager, rounds still run but
 * only show warning panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ContinuousClickHB : MonoBehaviour
{
    Slider _slider;
    Transform _button;
    ParticleSystem _effects;
    GameObject xShou;
    /// <summary>
    /// Taps made in the current round, 0 to MaxClickNum; zero marks the start of a new round in
    /// ClickEvent.
    /// </summary>
    int currClickNum;
    /// <summary>
    /// Set once the midway event has fired this round, so MidwayRandEvent fires at most once per
    /// round; cleared when the round completes.
    /// </summary>
    bool iThisMidwayRandEvent;
    /// <summary>
    /// True when this round's midway event opened the red-packet panel with an amount; the
    /// round-end bonus is then skipped.
    /// </summary>
    bool iAwardHb;
    List<Action<int>> MidwayRandEventList;
    List<Action<int>> AwardRandEventList;
    /// <summary>
    /// Keyed by the daily award number 1 to 10; each list holds percentage weights for the four
    /// entries of AwardRandEventList, in the same order, summing to 100.
    /// </summary>
    Dictionary<int, List<int>> AwardNumEventProbabilityAwardConfig;
    Dictionary<int, ArticleScope> AwardConfig;
    ArticleScope randHb;
    Text addhbNum_text;
    /// <summary>
    /// Set in Awake to the latest instance.
    /// </summary>
    public static ContinuousClickHB ins;
    Coroutine guan;
    Coroutine kai;
    Coroutine shou;
    public bool IsStop;
    /// <summary>
    /// Seconds counted in the shown (Kai) and hidden (Guan) hand phases; both reset whenever the
    /// phase changes.
    /// </summary>
    int currKaiTime;
    int currGuanTime;
    bool isGuan;
    Action<int> awardAction;
    bool isCanShow = true;
    bool isKai = true;
    int award = -1;
    /// <summary>
    /// Index into AwardRandEventList chosen at the start of the round, or -1 when the daily limit
    /// is passed.
    /// </summary>
    int awardIndex = -1;
    /// <summary>
    /// Cycles the past-the-limit warnings in MidwayRandEvent: starting at 1 it yields two "don't
    /// keep clicking" panels, then one upper-limit panel, and repeats.
    /// </summary>
    int index = 1;

    /// <summary>
    /// Toggles the parent object, which holds the whole widget, and skips the call when it already
    /// has the wanted state.
    /// </summary>
    public void SetActive(bool active)
    {
        if (transform.parent.gameObject.activeSelf != active)
        {
            transform.parent.gameObject.SetActive(active);
        }
    }
    void ShowHBUpperLimitPlane(int hbnun = 0)
    {
        Debug.Log("可获得的红包币以达到上限！");
        UnityDoDesSingle<UIManager>.Get.OpenUI<ContinuousClickPanel>(new ContinuousClickData(), UILevel.Default);
    }
    void ShowDontKeepClickingPlane(int hbnum)
    {
        Debug.Log("请勿连续点击");
        UnityDoDesSingle<UIManager>.Get.OpenUI<ContinuousClickPanel>(null, UILevel.Default);
    }
    void ShowAwardHBNumPanle(int hbnum)
    {
        Debug.Log("打开奖励红包页面奖励--红包币" + hbnum.ToString());
        UnityDoDesSingle<UIManager>.Get.OpenUI<HbAwardPanel>(new HbAwardPanelData() { hbNum = hbnum }, UILevel.Default);
    }
    /// <summary>
    /// Grants hbnum immediately: floats a red "+N" label up 450 units in 0.4 s, clears and hides it
    /// at the 1.5 s mark, plays the coin-fly animation toward the home screen's red-packet text and
    /// adds the amount. A zero amount returns before any of this.
    /// </summary>
    void NotPlane(int hbnum)
    {
        Debug.Log("不打开页面直接给奖励--红包币" + hbnum.ToString());
        if (hbnum == 0)
        {
            return;
        }
        addhbNum_text.text = "+" + hbnum.ToString();
        addhbNum_text.gameObject.SetActive(true);
        addhbNum_text.transform.localPosition = new Vector3(0f, 0f, 0f);
        addhbNum_text.color = Color.red;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(addhbNum_text.transform.DOLocalMoveY(450f, 0.4f, false));
        sequence.Insert(1.5f, addhbNum_text.DOColor(Color.clear, 0.01f)).OnComplete(() =>
        {
            addhbNum_text.gameObject.SetActive(false);
        });
        UnityDoDesSingle<UIManager>.Get.OpenUI<PropsPanel>(null, UILevel.Default).MoneyCollectionAnimation(transform.GetComponent<RectTransform>(), UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().hbMoney_text.GetComponent<RectTransform>(), 10);
        UnityDoDesSingle<GameDataManager>.Get.AddHb(hbnum);
    }
    /// <summary>
    /// Ignores the amount and only schedules an interstitial ad after InterstitialAdDelayedTime.
    /// </summary>
    void NotPlaneShowInterstitialAd(int hbnum)
    {
        StartCoroutine(ShowInterstitialAdDelayed());
    }
    /// <summary>
    /// Builds the event tables; it must run before the first tap, since GetAward indexes them. The
    /// coin factor is read once here, so amounts keep the factor present at Start.
    /// </summary>
    void EventConfig()
    {
        MidwayRandEventList = new List<Action<int>>()
        {
            ShowDontKeepClickingPlane,
            ShowAwardHBNumPanle,
            NotPlaneShowInterstitialAd
        };
        AwardRandEventList = new List<Action<int>>()
        {
            ShowDontKeepClickingPlane,
            ShowAwardHBNumPanle,
            NotPlane,
            NotPlaneShowInterstitialAd
        };
        // Example: award 2 uses {0,50,50,0}, so half the rounds pick the red-packet panel and half
        // the direct grant; awards 5 and 10 always pick the "don't keep clicking" panel, and award
        // 8 always the interstitial.
        AwardNumEventProbabilityAwardConfig = new Dictionary<int, List<int>>()
        {
            { 1, new List<int>() { 0, 0, 100, 0 } },
            { 2, new List<int>() { 0, 50, 50, 0 } },
            { 3, new List<int>() { 0, 100, 0, 0 } },
            { 4, new List<int>() { 0, 0, 100, 0 } },
            { 5, new List<int>() { 100, 0, 0, 0 } },
            { 6, new List<int>() { 0, 100, 0, 0 } },
            { 7, new List<int>() { 0, 100, 0, 0 } },
            { 8, new List<int>() { 0, 0, 0, 100 } },
            { 9, new List<int>() { 0, 100, 0, 0 } },
            { 10, new List<int>() { 100, 0, 0, 0 } }
        };
        AwardConfig = new Dictionary<int, ArticleScope>()
        {
            { 1, new ArticleScope(30f * GameManager.GetCoinFactor()) },
            { 2, new ArticleScope(30f * GameManager.GetCoinFactor()) },
            { 3, new ArticleScope(30f * GameManager.GetCoinFactor()) },
            { 4, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 5, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 6, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 7, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 8, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 9, new ArticleScope(20f * GameManager.GetCoinFactor()) },
            { 10, new ArticleScope(20f * GameManager.GetCoinFactor()) }
        };
        // Amount range for the round-end bonus and for the midway red-packet panel, from 20 to 30
        // times the coin factor.
        randHb = new ArticleScope(20f * GameManager.GetCoinFactor(), 30f * GameManager.GetCoinFactor());
    }
    /// <summary>
    /// Persisted 1-based number of the next daily award (default 1). The setter caps stored values
    /// at limit+1, so with a limit of 5, assigning 9 stores 6; any value above the limit means
    /// today's awards are used up.
    /// </summary>
    private int CurrDayMaxAwardNum
    {
        get { return PlayerPrefs.GetInt("CurrDayMaxAwardNum", 1); }
        set { PlayerPrefs.SetInt("CurrDayMaxAwardNum", value > ContinuousClickHBConfig.EveryDayMaxAwardNum ? ContinuousClickHBConfig.EveryDayMaxAwardNum + 1 : value); }
    }
    /// <summary>
    /// Starts hidden; the IsCanShow setter is what reveals the widget.
    /// </summary>
    private void Awake()
    {
        ins = this;
        transform.parent.gameObject.SetActive(false);
    }
    void Start()
    {
        xShou = transform.Find("xShou").gameObject;
        xShou.SetActive(false);
        _effects = transform.Find("喷红包币特效").GetComponent<ParticleSystem>();
        _slider = transform.Find("Slider").GetComponent<Slider>();
        _button = transform.Find("ContinuousClickHBBut");
        addhbNum_text = transform.Find("Text").GetComponent<Text>();
        addhbNum_text.color = Color.clear;
        addhbNum_text.gameObject.SetActive(false);
        // Press shrinks the button to 0.8 and release pops it to 1.3; only the release counts as a
        // tap.
        EventTrigger trigger = _button.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry pointerDown = new EventTrigger.Entry();
        pointerDown.eventID = EventTriggerType.PointerDown;
        EventTrigger.Entry pointerUp = new EventTrigger.Entry();
        pointerUp.eventID = EventTriggerType.PointerUp;
        pointerDown.callback.AddListener((BaseEventData e) =>
        {
            _button.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.1f);
        });
        pointerUp.callback.AddListener((BaseEventData e) =>
        {
            _button.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.1f);
            ClickEvent();
        });
        trigger.triggers.Add(pointerDown);
        trigger.triggers.Add(pointerUp);
        _slider.maxValue = ContinuousClickHBConfig.MaxClickNum;
        EventConfig();
        // With today's awards already used, the hint hand never starts.
        if (CurrDayMaxAwardNum >= ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            xShou.SetActive(false);
            return;
        }
        shou = StartCoroutine(ShouUpdate());
    }
    public bool IsCanShow
    {
        get { return isCanShow; }
        // The widget is visible only while both this flag and AdManager's adFeed are true.
        set { isCanShow = value; SetActive(value && UnityDoDesSingle<AdManager>.Get.adFeed); }
    }
    /// <summary>
    /// Called after each tap to jump into the hidden phase with fresh counters, so the hint stays
    /// off for 60 seconds after the last tap.
    /// </summary>
    public void HideXshou()
    {
        isGuan = true;
        isKai = false;
        currGuanTime = currKaiTime = 0;
    }
    /// <summary>
    /// Ticks once a second and ends when the daily count reaches the limit; the hand only blinks
    /// while the DayCustomsClearance pref is at least 3 and IsCanShow is true.
    /// </summary>
    IEnumerator ShouUpdate()
    {
        while (CurrDayMaxAwardNum < ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            if (PlayerPrefs.GetInt("DayCustomsClearance", 0) >= 3 && IsCanShow)
            {
                if (isKai)
                {
                    Kai();
                }
                // Checked after Kai, so when Kai finishes its 30th tick, Guan runs in the same
                // tick and counts it as hidden tick 1.
                if (isGuan)
                {
                    Guan();
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
    void Kai()
    {
        if (isKai)
        {
            currKaiTime++;
            xShou.SetActive(true);
            if (currKaiTime >= 30)
            {
                isKai = false;
                isGuan = true;
                currGuanTime = currKaiTime = 0;
            }
        }
    }
    void Guan()
    {
        if (isGuan)
        {
            currGuanTime++;
            xShou.SetActive(false);
            if (currGuanTime >= 60)
            {
                isKai = true;
                isGuan = false;
                currGuanTime = currKaiTime = 0;
            }
        }
    }
    void ClickEvent()
    {
        Debug.Log("今日已领取次数" + CurrDayMaxAwardNum.ToString());
        // Past the limit the hint coroutine is stopped, but the tap still goes on to fill the
        // slider.
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            if (shou != null) StopCoroutine(shou);
            xShou.SetActive(false);
        }
        _effects.Play();
        // The first tap of a round rolls the round's event and amount once; later taps reuse
        // awardAction and awardIndex.
        if (currClickNum == 0)
        {
            awardIndex = GetAward(CurrDayMaxAwardNum, out awardAction, out award);
            iAwardHb = false;
        }
        currClickNum++;
        _slider.value = currClickNum;
        if (currClickNum >= ContinuousClickHBConfig.MaxClickNum)
        {
            UnityDoDesSingle<StatisticsManager>.Get.SendEvent(StatisticsConfig.EventId.ContinuousClicksRedNum);
            // The bonus is skipped when the midway event already showed the red-packet panel
            // (iAwardHb is only set together with iThisMidwayRandEvent), and also when the limit
            // is passed.
            if (!iThisMidwayRandEvent || !iAwardHb)
            {
                if (CurrDayMaxAwardNum <= ContinuousClickHBConfig.EveryDayMaxAwardNum)
                {
                    NotPlane((int)randHb.Range());
                }
            }
            iThisMidwayRandEvent = false;
            currClickNum = 0;
            // Counts the finished round even past the limit; the property setter keeps the stored
            // value at limit+1.
            CurrDayMaxAwardNum += 1;
            _slider.value = currClickNum;
        }
        else
        {
            MidwayRandEvent(currClickNum);
        }
        HideXshou();
    }
    /// <summary>
    /// Returns the chosen index into AwardRandEventList together with its action, or -1 with a null
    /// action when the limit is passed; hbAward is read from AwardConfig by day number.
    /// </summary>
    int GetAward(int dayAwardNum, out Action<int> action, out int hbAward)
    {
        action = null;
        hbAward = 0;
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            return -1;
        }
        hbAward = (int)AwardConfig[dayAwardNum].Range();
        List<int> probabilities;
        if (AwardNumEventProbabilityAwardConfig.TryGetValue(dayAwardNum, out probabilities))
        {
            // Sequential draw: entry i wins with chance probabilities[i]/remaining, then its
            // weight leaves the pool, which gives each entry its own weight out of 100. Trace
            // {0,50,50,0}: index 0 never wins (draw < 0); index 1 wins when Range(0,100) < 50;
            // otherwise remaining is 50, and Range(0,50) < 50 always picks index 2.
            int remaining = 100;
            for (int i = 0; i < probabilities.Count; i++)
            {
                if (UnityEngine.Random.Range(0, remaining) < probabilities[i])
                {
                    action = AwardRandEventList[i];
                    return i;
                }
                remaining -= probabilities[i];
            }
        }
        return -1;
    }
    void MidwayRandEvent(int clickNum)
    {
        // Values 0 or 1 suppress the event, so from MidwayRandEventStartIndex to MaxClickNum-2 it
        // fires with a one-in-three chance, while the tap at MaxClickNum-1 forces it if it has not
        // fired yet.
        int rand = UnityEngine.Random.Range(0, 3);
        // Direct-grant rounds (index 2) have no midway event; their reward is the round-end bonus.
        if (awardIndex == 2)
        {
            return;
        }
        // && binds tighter than ||, so the random skip applies only when this is not the last tap
        // before completion.
        if (clickNum < ContinuousClickHBConfig.MidwayRandEventStartIndex || iThisMidwayRandEvent || (rand == 0 || rand == 1) && clickNum != ContinuousClickHBConfig.MaxClickNum - 1)
        {
            return;
        }
        // Past the limit, GetAward left awardAction null, so only warning panels are shown.
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            if (index > 2)
            {
                ShowHBUpperLimitPlane(0);
                index = 0;
            }
            else
            {
                ShowDontKeepClickingPlane(0);
            }
            index++;
            iThisMidwayRandEvent = true;
            return;
        }
        // Only the red-packet panel event receives an amount; the other events get 0 and ignore
        // it.
        awardAction.Invoke(awardIndex == 1 ? (int)randHb.Range() : 0);
        if (awardIndex == 1)
        {
            iAwardHb = true;
        }
        iThisMidwayRandEvent = true;
    }
    static IEnumerator ShowInterstitialAdDelayed()
    {
        // Waits InterstitialAdDelayedTime, 0.4 s by default, before showing the ad.
        yield return new WaitForSeconds(ContinuousClickHBConfig.InterstitialAdDelayedTime);
        Debug.Log("展示插屏");
        UnityDoDesSingle<CsjAdManager>.Get.ShowExpressInterstitialAd();
    }
    public class ContinuousClickHBConfig
    {
        /// <summary>
        /// Daily round limit, read from AdManager's adFeedNum on every access, so it follows
        /// changes during play.
        /// </summary>
        public static int EveryDayMaxAwardNum
        {
            get { return UnityDoDesSingle<AdManager>.Get.adFeedNum; }
        }
        /// <summary>
        /// Taps per round; also the slider's maximum.
        /// </summary>
        public static int MaxClickNum = 8;
        /// <summary>
        /// First tap count at which a midway event may fire.
        /// </summary>
        public static int MidwayRandEventStartIndex = 3;
        public static float InterstitialAdDelayedTime = 0.4f;
    }
}
