/*
 * Drives the end-of-level results panel, set up fresh on each Open from a SettlementPanelData that
 * carries the win flag, a red-packet amount (hbMoney) and a gold amount (rewarnum). A loss turns
 * the panel into a restart screen that only returns to the main scene. A win shows one of two
 * reward layouts: red-packet coins when hbMoney is non-zero and red packets are enabled, otherwise
 * gold. Delayed coroutines reveal the claim buttons and may show a feed ad, and Hide cancels them.
 * Button handlers capture the data passed to Open, so each Open clears the old listeners before
 * adding new ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanel : BaseUI
{
    public override string UIPrefabName { get => "SettlementPanel"; }

    public override string UIDescribe { get => "结算页面"; }

    public Sprite[] winloseSprite;
    public Sprite[] awardTotipSprite;
    public Sprite[] AwardMultiplicitySprite;
    public Sprite restart;

    public Button three;
    public Button next;

    public Button next2;
    public Button putonglingqu;

    public Slider tootip_slider;

    public Image headimage;

    public Image awardImage;

    public Text rewardNum_text;

    public Text tootipt_text;

    public Text AwardMultiplicity_text;
    public Text tishiqian_text;

    Vector3 point;
    Vector3 threepoint;




    public override void Init()
    {
        base.Init();
        // Replaces any inspector assignment with the Text under the three button, which later
        // shows the remaining daily count.
        AwardMultiplicity_text = three.GetComponentInChildren<Text>();
        // Cached once so later Opens can put the text and button back after the loss layout moves
        // the button.
        point = rewardNum_text.transform.localPosition;
        threepoint = three.transform.localPosition;
    }

    /// <summary>
    /// Maps a reward multiplier to a sprite slot, for example multiplier 3 gives index 1.
    /// </summary>
    public int getIndex(int index)
    {
        return index - 2;
    }

    /// <summary>
    /// The feed ad waits one unit when reward ads are up and starts at once otherwise.
    /// </summary>
    float ShowFeedAdDelayTime => UnityDoDesSingle<AdManager>.Get.adUp ? 1 : 0;
    Coroutine showNextDelay;
    Coroutine feedAdDelay;
    int isopenFeedIndex;
    public override void Open(BaseUIData data)
    {
        base.Open(data);
        SettlementPanelData mdata = data as SettlementPanelData;
        // The panel can be opened many times, so old handlers are cleared here; otherwise one
        // click would run every earlier reward.
        three.onClick.RemoveAllListeners();
        next.onClick.RemoveAllListeners();
        next2.onClick.RemoveAllListeners();
        putonglingqu.onClick.RemoveAllListeners();
        // These buttons start hidden and are shown later by the delayed coroutines in the win
        // branch.
        next.gameObject.SetActive(false);
        putonglingqu.gameObject.SetActive(false);

        next2.gameObject.SetActive(UnityDoDesSingle<AdManager>.Get.adUp);
        bool isopenHb = false;
        // Counts the levels left in the current block of five. A win uses LevelGrade - 1, so on a
        // win with LevelGrade 8 it computes 7 % 5 = 2 and 5 - 2 = 3. A remainder of 0 gives 5,
        // which means this level finishes the block.
        int levelsToHb = 5 - ((mdata.Iswin ? UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 : UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade) % 5);
        if (levelsToHb != 5)
        {
            tootipt_text.text = $"还差{levelsToHb}关可领取红包";
        }
        else
        {
            tootipt_text.text = "通过本关可领取红包";
            // This flag is captured by the claim callbacks, so the red-packet panel opens after
            // claiming only when this level completes the block.
            isopenHb = true;
        }
        rewardNum_text.gameObject.SetActive(true);
        // Restores the cached position, because a previous loss may have left the button raised by
        // 150.
        three.transform.localPosition = threepoint;
        if (mdata.Iswin)
        {

            if (UnityDoDesSingle<AdManager>.Get.adUp)
            {
                // The handle is kept so Hide can stop this reveal if the panel closes before the
                // delay ends.
                showNextDelay = StartCoroutine(Tool.DelayedAction(() =>
                {
                    next.gameObject.SetActive(true);
                }, 4));
            }
            else
            {
                StartCoroutine(Tool.DelayedOpenGo(putonglingqu.gameObject, 2));
            }

            // A feed ad is scheduled only after level 6 or when reward ads are down.
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade > 6 || !UnityDoDesSingle<AdManager>.Get.adUp)
            {
                feedAdDelay = StartCoroutine(Tool.DelayedAction(() =>
                {
                    // Random.Range with int bounds returns 0 or 1. When ads are up, the feed ad
                    // shows on about half the wins; when ads are down, it always shows.
                    isopenFeedIndex = UnityEngine.Random.Range(0, 2);
                    if (isopenFeedIndex == 0 || !UnityDoDesSingle<AdManager>.Get.adUp)
                    {
                        UnityDoDesSingle<AdManager>.Get.ShowFeedAd(adEnum);
                    }
                    
                }, ShowFeedAdDelayTime));
            }
            headimage.sprite = winloseSprite[0];
            tootip_slider.gameObject.SetActive(true);
            // Shows blocks of five already passed, for example levelsToHb 3 gives 2. When
            // levelsToHb is 5 the bar is shown full at 5 instead of empty.
            tootip_slider.value = (5 - levelsToHb) == 0 ? 5 : (5 - levelsToHb);

        }
        else
        {

            // The loss layout moves the three button up 150 and uses it as a restart button. The
            // early return skips all reward wiring below it.
            three.transform.localPosition = (threepoint + new Vector3(0, 150, 0));
            headimage.sprite = winloseSprite[1];
            rewardNum_text.gameObject.SetActive(false);
            three.GetComponent<Image>().sprite = restart;
            tishiqian_text.gameObject.SetActive(false);
            tootip_slider.gameObject.SetActive(false);
            tootipt_text.gameObject.SetActive(false);
            AwardMultiplicity_text.enabled = false;
            three.onClick.AddListener(() =>
            {
                GameManager.Ins.GoMain();
            });
            next2.onClick.AddListener(() => { GameManager.Ins.GoMain(); });
            return;
        }
        if (mdata.hbMoney != 0 && UnityDoDesSingle<GameDataManager>.Get.IsOpenHB)
        {
            tishiqian_text.gameObject.SetActive(true);
            tishiqian_text.text = string.Format
                ("当前余额：{0}红包币≈{1}元", UnityDoDesSingle<GameDataManager>.Get.HbMoney, Tool.ConvertRMB(UnityDoDesSingle<GameDataManager>.Get.HbMoney));
            tootipt_text.gameObject.SetActive(true);
            awardImage.sprite = awardTotipSprite[1];
            awardImage.SetNativeSize();
            int num = 0;
            // The multiplier comes back as the return value and the remaining count through num. A
            // num of -1 hides the count text.
            int multiplier = UnityDoDesSingle<GameDataManager>.Get.GetAwardMultiplicity(out num);
            Debug.Log("几倍" + multiplier);
            AwardMultiplicity_text.enabled = true;
            // The multiplier picks the sprite through getIndex, so it must be at least 2 for the
            // index to stay in range.
            three.GetComponent<Image>().sprite = AwardMultiplicitySprite[getIndex(multiplier)];

            AwardMultiplicity_text.gameObject.SetActive(!(num == -1));
            AwardMultiplicity_text.text = $"今日剩余{num}次";
            three.onClick.AddListener(() =>
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.PassHBCoinVideo);
                // The multiplied payout, mdata.hbMoney * multiplier, is opened in AwardPanel only
                // from the reward-ad callback.
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
                {
                    GameManager.Ins.GoMain(true);
                    UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData
                    {
                        hbMoney = mdata.hbMoney * multiplier,
                        getEnmu = GetEnmu.Confirm,
                        GetAction = (int hb) =>
                        {
                            if (isopenHb)
                            {
                                UnityDoDesSingle<UIManager>.Get.OpenUI<OpenHbPanel>();
                            }
                        }
                    }, UILevel.Default);
                }, true);
            });
            next.onClick.AddListener(() =>
            {
                 GameManager.Ins.GoMain(true);
                //一倍
                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData
                {
                    hbMoney = mdata.hbMoney,
                    getEnmu = GetEnmu.Confirm,
                    GetAction = (int hb) =>{
                        if (isopenHb)
                        {
                            UnityDoDesSingle<UIManager>.Get.OpenUI<OpenHbPanel>();
                        }
                    }                 
                }, UILevel.Default);
            });
            // Both buttons forward to whatever listeners next holds when they are clicked, so they
            // always pay the single amount.
            putonglingqu.onClick.AddListener(next.onClick.Invoke);
            next2.onClick.AddListener(next.onClick.Invoke);
            Debug.Log(mdata.hbMoney);
            rewardNum_text.text = mdata.hbMoney.ToString(); 
            // Restores the reward text to its cached position.
            rewardNum_text.transform.localPosition = point;
        }
        else
        {

            tishiqian_text.gameObject.SetActive(false);
            tootip_slider.gameObject.SetActive(false);
            tootipt_text.gameObject.SetActive(false);
            awardImage.sprite = awardTotipSprite[0];
            awardImage.SetNativeSize();
            // This branch uses the sprite slot for multiplier 3 directly and hides the count text.
            three.GetComponent<Image>().sprite = AwardMultiplicitySprite[1];
            AwardMultiplicity_text.enabled = false;
            three.onClick.AddListener(() =>
            {
                Debug.Log(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade.ToString());
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId((mdata.Iswin) ?
                    (StatisticsConfig.EventId.PassNoHBCoinRewardVideo) :
                    (StatisticsConfig.EventId.PassFailNoHBCoinRewardVideo));
                // A completed reward ad adds three times the gold, for example rewarnum 50 gives
                // 150. When red packets are on, it first reopens this panel with a fresh amount
                // from DiamondAwardRange, which sends the next Open into the red-packet layout
                // whenever that amount is non-zero.
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
                {
                    if (UnityDoDesSingle<GameDataManager>.Get.IsOpenHB == false || !mdata.Iswin)
                        GameManager.Ins.GoMain();
                    else if (mdata.Iswin)
                    {
                        UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>(new SettlementPanelData
                        {
                            Iswin = mdata.Iswin,
                            hbMoney = GameManager.Ins.DiamondAwardRange()
                        }, UILevel.Default);
                    }

                    UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum*3);
                }, false);
            });
            // Same routing as the ad path, but it adds rewarnum only once.
            next.onClick.AddListener(() =>
            {
                if (UnityDoDesSingle<GameDataManager>.Get.IsOpenHB == false || !mdata.Iswin)
                    GameManager.Ins.GoMain();
                else if (mdata.Iswin)
                {
                    UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>(new SettlementPanelData
                    {
                        Iswin = mdata.Iswin,
                        hbMoney = GameManager.Ins.DiamondAwardRange()
                    }, UILevel.Default);
                }
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum);
            });
            next2.onClick.AddListener(() =>
            {
                //下一级
                if (UnityDoDesSingle<GameDataManager>.Get.IsOpenHB == false || !mdata.Iswin)
                    GameManager.Ins.GoMain();
                else if (mdata.Iswin)
                {
                    UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>(new SettlementPanelData
                    {
                        Iswin = mdata.Iswin,
                        hbMoney = GameManager.Ins.DiamondAwardRange()
                    }, UILevel.Default); 
                }
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(mdata.rewarnum);
            });
            putonglingqu.onClick.AddListener(next.onClick.Invoke);
            // The reward image is resized after its sprite is swapped, because the two award
            // sprites can differ in size.
            awardImage.SetNativeSize();
            rewardNum_text.text = mdata.rewarnum.ToString();
        }
    }
    /// <summary>
    /// Passed to ShowFeedAd by the delayed feed-ad action.
    /// </summary>
    bool adEnum = true;
    public override void Hide()
    {
        base.Hide();
        // Stops pending reveals and the feed-ad timer so nothing appears after the panel is
        // hidden, then dismisses any feed ad already on screen.
        if (showNextDelay != null)
        {
            StopCoroutine(showNextDelay);
            showNextDelay = null;
        }
        if (feedAdDelay != null)
        {
            StopCoroutine(feedAdDelay);
            feedAdDelay = null;
        }
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
    }
}
