/*
 * Panel for a download task run by DownLoadTaskTool. The start button claims the award when the
 * tool reports IsAccomplish, and otherwise starts the task. The button sprite follows
 * IsAccomplish, both on Open and through the refreshView callback set in Init.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class DownLoadTaskPanel : BaseUI
{
    public Button back;
    public Button start;
    public Text tooltip;
    public Sprite s, get;
    public override void Init()
    {
        base.Init();
        start.onClick.AddListener(Click);
        back.onClick.AddListener(() => { 
            UnityDoDesSingle<UIManager>.Get.HideUI<DownLoadTaskPanel>();
        });
        // refreshView is assigned rather than added to, so this replaces any handler set before.
        UnityDoDesSingle<DownLoadTaskTool>.Get.refreshView = (b) => {
            start.GetComponent<Image>().sprite = b ? get : s;
        };
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        start.GetComponent<Image>().sprite = UnityDoDesSingle<DownLoadTaskTool>.Get.IsAccomplish ? get : s;
        refreshCiShuView();
        StartCoroutine(Tool.DelayedAction(()=> {
            UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd();
        },1));
    }
    public void refreshCiShuView()
    {
        // Remaining count is 5 minus the tasks done today in the data model. For example, with 2
        // done the text shows 3.
        tooltip.text = string.Format("今日剩余{0}次",5- UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AccomplishDownLoadTaskNum);
    }
    private void Click()
    {
        if (UnityDoDesSingle<DownLoadTaskTool>.Get.IsAccomplish)
        {
            UnityDoDesSingle<DownLoadTaskTool>.Get.GetAward();
        }
        else
        {
            StartTask();
        }
    }
    private void StartTask()
    {
        UnityDoDesSingle<DownLoadTaskTool>.Get.StartTask();
    }
}
