/*
 * Shows a reward amount from HbAwardPanelData and pays it out through one of three buttons. Each
 * button then hides the panel and invokes the caller's GetAction. The award type picks the header
 * sprite and which ad is shown. Hide closes the feed ad that Open started for the award type.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum HbAwardEnum
{
    award,//开宝箱获得
    tianjiang,//天降钱袋
    qipao,//游戏气泡
    rocket,//火箭红包
    libaomi,//礼包秘籍

}

public class HbAwardPanelData : BaseUIData
{
    public int hbNum;
    public int multiple = 1;
    public System.Action GetAction;
    public HbAwardEnum AwardEnum;
}
public class HbAwardPanel : BaseUI
{
    /// <summary>
    /// Indexed by the AwardEnum value, so it needs one sprite per enum member, in declared order.
    /// </summary>
    public Sprite[] AwardEnumSprites;
    public override string UIPrefabName => base.UIPrefabName;
    public override string UIDescribe => base.UIDescribe;
    public Text hb_text;
    public Button get_button;
    public Button duobei_button;
    [UnityEngine.Serialization.FormerlySerializedAs("zhijeiGet_button")]
    public Button fangqiGet_button;
    public Image tianJiangGo;
    HbAwardPanelData mydata;
    public override void Init()
    {
        base.Init();

    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // data must be an HbAwardPanelData. Otherwise the as-cast yields null and the next line
        // throws.
        mydata = data as HbAwardPanelData;
        tianJiangGo.sprite = AwardEnumSprites[(int)mydata.AwardEnum];
        // Only award, tianjiang and qipao show an ad; rocket and libaomi show none.
        switch (mydata.AwardEnum)
        {
           
            case HbAwardEnum.award:
                UnityDoDesSingle<CsjAdManager>.Get.ShowExpressFeedAd();
                break;
            case HbAwardEnum.tianjiang:
                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd();//全屏广告
                break;
            case HbAwardEnum.qipao:
                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd();//全屏广告
                break;
        }

        // A multiple of 1 hides both the double and the give-up buttons, leaving only get_button.
        duobei_button.gameObject.SetActive(mydata.multiple != 1);

        fangqiGet_button.gameObject.SetActive(false);

        if (mydata.multiple != 1)
        {
            StartCoroutine(Tool.DelayedOpenGo(fangqiGet_button.gameObject, 2));
        }

        hb_text.text = mydata.hbNum.ToString();
        // Listeners are cleared first because Open runs on every show, and the buttons would
        // otherwise keep handlers bound to earlier data.
        get_button.onClick.RemoveAllListeners();
        fangqiGet_button.onClick.RemoveAllListeners();
        duobei_button.onClick.RemoveAllListeners();
        get_button.onClick.AddListener(() =>
        {

            UnityDoDesSingle<GameDataManager>.Get.AddHb(mydata.hbNum);
            UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();
            mydata.GetAction?.Invoke();
        });
        fangqiGet_button.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();
            mydata.GetAction?.Invoke();
        });
        // Pays the multiplied amount only after the reward ad succeeds; for example, 50 with a
        // multiple of 3 adds 150. The give-up button adds nothing.
        duobei_button.onClick.AddListener(() =>
        {
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
            {
                UnityDoDesSingle<GameDataManager>.Get.AddHb(mydata.hbNum * mydata.multiple);
                UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();
                mydata.GetAction?.Invoke();
            },false);
        });
    }

    public override void Hide()
    {
        base.Hide();
        // Only the award type started a feed ad in Open, so only it removes one here.
        if (mydata.AwardEnum == HbAwardEnum.award)
        {

            UnityDoDesSingle<CsjAdManager>.Get.DisFeedAd();
        }

    }
}
