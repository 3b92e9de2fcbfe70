/*
 * Shows an express feed ad when opened and removes it on Hide. The hide button closes the panel
 * through UIManager, and maxGo is visible only when Open receives non-null data.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ContinuousClickPanel : BaseUI
{
    public override string UIPrefabName => null;

    public override string UIDescribe => null;

    public Button hide_button;
    public Transform maxGo;
    public override void Init()
    {
        hide_button.onClick.AddListener(() => {
            UnityDoDesSingle<UIManager>.Get.HideUI<ContinuousClickPanel>();
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        maxGo.gameObject.SetActive(data!=null);
        UnityDoDesSingle<CsjAdManager>.Get.ShowExpressFeedAd();
    }

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<CsjAdManager>.Get.DisFeedAd();
    }
}
