/*
 * Runs one hb-opening flow. Open hides next, chaiHb and shou2, then uses the player's LevelGrade
 * and IsOldUser to choose between showing the shou hint and revealing next after two seconds.
 * Pressing open either credits GameManager.OneHBAward at once or, for grade 3 and above or old
 * users, credits GameManager.HBMoneyAward only after a reward ad. Both paths show chaiHb, the
 * amount gained, the running total and a feed ad. Hide removes the open listener, sets
 * GameManager.IsOpenFee and closes the feed ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenHbPanel : BaseUI
{
    public GameObject shou;
    public GameObject chaiHb;
    public GameObject shou2;
    public Button next;
    public Button open;
    public Button tixian;
    public Sprite sprite;


    public Text getnum;
    public Text sumnum;

    /// <summary>
    /// Passed to ShowFeedAd and flipped on every Hide, so consecutive openings alternate between
    /// false and true.
    /// </summary>
    private bool adEnum = false;

    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        next.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<OpenHbPanel>();
        });

        tixian.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<OpenHbPanel>();
        });
    }



    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        next.gameObject.SetActive(false);


        chaiHb.gameObject.SetActive(false);
        shou2.SetActive(false);

        // For integer grades this test is the exact complement of the click check below (grade <=
        // 2 and not old user), so shou is shown only when the free award applies.
        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade >= 3 || UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser)
        {
            shou.SetActive(false);
            StartCoroutine(Tool.DelayedOpenGo(next.gameObject, 2f));

        }
        else
        {
            shou.SetActive(true);
        }

        tixian.GetComponent<Image>().sprite = sprite;

        // Added on each Open and removed in Hide, so one listener is active per opening.
        open.onClick.AddListener(() =>
        {
            int hbnum = 0;
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade <= 2 && !UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser)
            {
                hbnum = GameManager.OneHBAward;
                UnityDoDesSingle<GameDataManager>.Get.HbMoney += hbnum;
                chaiHb.SetActive(true);
                shou2.SetActive(true);
                getnum.text = hbnum.ToString();
                // HbMoney is scaled by 0.0001 and shown with two decimals; for example 25000
                // becomes 2.5 and is displayed as 2.50.
                sumnum.text = "累计红包：" + ((float)(UnityDoDesSingle<GameDataManager>.Get.HbMoney * 0.0001)).ToString("0.00");
                UnityDoDesSingle<AdManager>.Get.ShowFeedAd(adEnum);
            }
            else
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.HBVideo);
                // The award is credited only inside the reward-ad callback, so nothing is added
                // unless that callback runs.
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
                {
                    hbnum = GameManager.HBMoneyAward;
                    UnityDoDesSingle<GameDataManager>.Get.HbMoney += hbnum;
                    chaiHb.gameObject.SetActive(true);
                    getnum.text = hbnum.ToString();
                    sumnum.text = "累计红包：" + ((float)(UnityDoDesSingle<GameDataManager>.Get.HbMoney * 0.0001)).ToString("0.00");
                    UnityDoDesSingle<AdManager>.Get.ShowFeedAd(adEnum);
                });
            }

        });

    }

    public override void Hide()
    {
        base.Hide();
        open.onClick.RemoveAllListeners();
        GameManager.IsOpenFee = true;
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
        adEnum = !adEnum;
    }

}
