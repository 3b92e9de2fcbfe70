/*
 * Bottom bar of toggles that open and hide the task, turntable, recommend and withdraw panels as
 * each toggle turns on or off. It slides in on Open and out on Hide with a 0.3 s tween. During
 * settlement, a change to any of those four toggles is refused by turning play back on. Opening a
 * panel sets ContinuousClickHB.ins.IsCanShow to false, and turning play on sets it to true. isone
 * carries a one-shot flag from OpenMyPanel or OpenWPanel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : BaseUI
{
    public override string UIPrefabName => "MenuPanel";

    public override string UIDescribe => "下方菜单栏";

    public Toggle task;
    public Toggle my;
    public Toggle play;
    public Toggle recommend;
    public Toggle withdraw;
    public GameObject taskNumTotip;

    Vector3 point;
    public override void Init()
    {
        base.Init();
        // The position at Init is the spot Open tweens back to.
        point = transform.position;
        play.onValueChanged.AddListener((b) =>
        {
            if (b)
            {
                ContinuousClickHB.ins.IsCanShow = true;
                Debug.Log("打开了主页面");
            }
        });

        task.onValueChanged.AddListener((b) =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                // Refuses by forcing play on rather than resetting this toggle; the three handlers
                // below do the same.
                play.isOn = true;
                return;
            }
            if (b)
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<TaskPanel>();
                ContinuousClickHB.ins.IsCanShow = false;
            }
            else
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<TaskPanel>();
            }
        });
        my.onValueChanged.AddListener((b) =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                play.isOn = true;
                return;
            }
            // When LuckyTruntableControllerScript.Close() returns false, the change is undone by
            // forcing my back on.
            if (!LuckyTruntableControllerScript.Close())
            {
                my.isOn = true;
                return;
            }
            if (b)
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<LuckTurntableCanvas>();
                // Clears isone so a flag set by OpenMyPanel does not reach a later withdraw open.
                isone = false;
                ContinuousClickHB.ins.IsCanShow = false;
            }
            else
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<LuckTurntableCanvas>();
            }
        });
        recommend.onValueChanged.AddListener((b) =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                play.isOn = true;
                return;
            }
            if (b)
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<RecommendPanel>();
                ContinuousClickHB.ins.IsCanShow = false;
            }
            else
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<RecommendPanel>();
            }
        });
        withdraw.onValueChanged.AddListener((b) =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                play.isOn = true;
                return;
            }
            if (b)
            {
                // WithdrawPanel gets the current isone, which is then cleared so only this open
                // sees it.
                UnityDoDesSingle<UIManager>.Get.OpenUI<WithdrawPanel>(new WithdrawPanelData { isOne = isone });
                isone = false;
                ContinuousClickHB.ins.IsCanShow = false;
            }
            else
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<WithdrawPanel>();
            }
        });

        // TaskManager pushes the badge count through RefreshTaskTotip.
        UnityDoDesSingle<TaskManager>.Get.RefreshTaskTotip += RefreshTaskTotip;
    }

    private void Update()
    {
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        transform.DOMoveY(point.y, 0.3f).SetEase(Ease.OutCirc);
    }
    /// <summary>
    /// Slides the bar to world y -400 and does not call base.Hide. Open slides it back to the y
    /// saved in Init.
    /// </summary>
    public override void Hide()
    {
        transform.DOMoveY(-400, 0.3f).SetEase(Ease.OutCirc);
    }
    private void RefreshTaskTotip(int num)
    {
        if (num > 0)
        {
            taskNumTotip.SetActive(true);
            taskNumTotip.GetComponentInChildren<Text>().text = num.ToString();
        }
        else
        {
            taskNumTotip.SetActive(false);
        }
    }
    private bool isone = false;

    /// <summary>
    /// Sets isone, then turns my on. If my is already on, no change event fires, so no panel opens
    /// and isone stays set.
    /// </summary>
    public void OpenMyPanel(bool isone = false)
    {
        this.isone = isone;
        my.isOn = true;
    }
    /// <summary>
    /// Same as OpenMyPanel, but for the withdraw toggle; WithdrawPanel receives isone on the next
    /// open.
    /// </summary>
    public void OpenWPanel(bool isone = false)
    {
        this.isone = isone;
        withdraw.isOn = true;
    }
    public void OpenPlayPanel()
    {
        play.isOn = true;
    }




}
public class MyPanelData : BaseUIData
{
    public bool isOne;
}
