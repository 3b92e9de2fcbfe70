/*
 * The back button hides this canvas, and each Open starts a coroutine through Tool.DelayedAction
 * that shows an interstitial ad after a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinginCanvas : BaseUI
{
    public Button back;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() => {
            UnityDoDesSingle<UIManager>.Get.HideUI<SinginCanvas>();
        });
    }


    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        StartCoroutine(Tool.DelayedAction(() => {
            UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd();
        },1f));
    }
}
