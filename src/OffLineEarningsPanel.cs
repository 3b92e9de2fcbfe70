/*
 * Offers the offline gold amount passed in OffLineEarningsData, credited once through get or
 * tripled through threeGet after a reward ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class OffLineEarningsData : BaseUIData
{
    public int gold;
}

public class OffLineEarningsPanel : BaseUI
{
    public Button threeGet;//三倍领取
    public Button get;//领取
    public Text goldText;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        var uiData = data as OffLineEarningsData;
        goldText.text = uiData.gold.ToString();
        // Listeners are added on each Open and cleared in Hide, so they capture the current uiData
        // and do not stack across openings.
        threeGet.onClick.AddListener(() =>
        {
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.OfflineGoldVideo);
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() =>
            {
                // Credited only inside the ad callback; a gold of 100 adds 300.
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(uiData.gold * 3);
                UnityDoDesSingle<UIManager>.Get.HideUI<OffLineEarningsPanel>();
            });
        });

        get.onClick.AddListener(() =>
        {
            UnityDoDesSingle<GameDataManager>.Get.AddGlod(uiData.gold);
            UnityDoDesSingle<UIManager>.Get.HideUI<OffLineEarningsPanel>();
        });
    }

    public override void Hide()
    {
        base.Hide();
        threeGet.onClick.RemoveAllListeners();
        get.onClick.RemoveAllListeners();
    }
}
