/// <summary>
/// 任务子类脚本
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A single row in the task list. InitRefresh binds the row to a Task and fills in its text, award
/// and progress. After BindAction, TaskManager events update progress, completion state and sibling
/// order, but only for the matching id. The "tenGet" task loops through a countdown, a rewarded ad
/// and a Confirm AwardPanel until its target is reached.
/// </summary>
public class TaskGo : MonoBehaviour
{
    public delegate TaskTest GetTaskdelegate(int a);
    /// <summary>
    /// Faces: 0 unfinished, 1 claimable, 2 claimed, 3 counting down, 4 ready to watch.
    /// </summary>
    public Sprite[] getAwardButSprite;
    public Text describe;
    public Text award;
    public Text toState;
    public Text downTimeText;
    public Button getAward;
    public Slider schedule;
    private Task mytask;
    /// <summary>
    /// Wait in seconds between tenGet rounds, used once nowAmount is above 0.
    /// </summary>
    private float countDown = 120F;
    /// <summary>
    /// Used with the row's task id for award amounts and isMustLookAds. It must be set before
    /// non-tenGet rows refresh.
    /// </summary>
    public GetTaskdelegate GetTaskData;

    /// <summary>
    /// Set true when the tenGet countdown ends. It enables the ad click and adds one to the badge
    /// count in TaskManager.RefreshTotip.
    /// </summary>
    public bool isLook = false;

    Coroutine coroutine;
    //报时器

    Coroutine tenCore;
    /// <summary>
    /// Prevents the handlers from being subscribed twice; RemoveAction resets it.
    /// </summary>
    private bool isbanding = false;
    /// <summary>
    /// 刷新任务试图
    /// </summary>
    /// <param name="task"></param>
    public void InitRefresh(Task task)
    {
        // Only the first call stores the task and adds the click listener, and that listener
        // captures this first task. Later calls only refresh the display.
        if (mytask == null)
        {
            mytask = task;
            getAward.onClick.AddListener(() =>
            {
                // The first condition's sign selects the action: play opens the play panel, adv
                // shows a rewarded ad, and turntable opens the wheel.
                if (task.condition[0].conditionSign == "play")
                {
                    UIManager.Get.GetPanel<MenuPanel>().OpenPlayPanel();
                    return;
                }
                
                if (task.condition[0].conditionSign == "adv")
                {
                    AdManager.Get.ShowRewardAd();
                    return;
                }
                if (task.condition[0].conditionSign == "turntable")
                {
                    UIManager.Get.OpenUI<LuckTurntableCanvas>();
                    return;
                }
                    
                // For tenGet, clicks do nothing until the countdown has set isLook.
                if (task.condition[0].conditionSign == "tenGet"&&isLook)
                {
                    StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.TaskDirectWatchVideo);
                    // After the ad, progress goes up by 1 and the reward is credited here. The
                    // Confirm panel uses isOpenTian false, so it shows the reward without
                    // crediting it again.
                    AdManager.Get.ShowRewardAd(() => { TaskManager.Get.RefreshTask(new TaskArgs() { sign = "tenGet", amount = 1});
                        GameDataManager.Get.AddHb(Config.TenEveryTask.awardGold);
                        UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData()
                        {
                            hbMoney = Config.TenEveryTask.awardGold, getEnmu =  GetEnmu.Confirm,
                            GetAction = hb =>
                            {
                                // Ends the loop once the target is reached; otherwise the next
                                // countdown starts.
                                if (mytask.condition[0].nowAmount >= mytask.condition[0].targetAmount)
                                {
                                    return;
                                }
                                StartDownTime();
                            }, isOpenTian = false
                        });
                    });
                }
                
            });
        }

        // Tasks with a different id than the bound task leave the row unchanged.
        if (task.id == mytask.id)
        {
            describe.text = task.describe;

            if (task.condition[0].conditionSign == "tenGet")
            {
                // An unfinished tenGet task starts a new countdown every time the row is
                // refreshed.
                if (!task.condition[0].isFinish)
                {
                    StartDownTime();
                    award.text = task.awardGold.ToString();
                }
            }
            else
            {
                // Other tasks take their amount from GetTaskData, preferring awardGold over
                // hbMoney.
                if (GetTaskData(task.id).awardGold > 0)
                {
                    Debug.Log("刷新任务试图");
                    award.text = GetTaskData(task.id).awardGold.ToString();


                }
                else if (GetTaskData(task.id).hbMoney > 0)
                {
                    award.text = GetTaskData(task.id).hbMoney.ToString();
                }
            }

            // The maximum is set before the value so that the value isn't clamped to an older
            // maximum.
            schedule.maxValue = task.condition[0].targetAmount;
            schedule.value = task.condition[0].nowAmount;
            toState.text = $"{task.condition[0].nowAmount}/{task.condition[0].targetAmount}";

        }
    }


    /// <summary>
    /// Switches the row to the waiting state and refreshes the badge. GameManager's countdown
    /// callback then marks the row watchable, sets face 4 and refreshes the badge again.
    /// </summary>
    void StartDownTime()
    {
        downTimeText.enabled=true;
            isLook = false;
            getAward.GetComponent<Image>().sprite = getAwardButSprite[3];
        TaskManager.Get.RefreshTotip();
        

        // The first round uses a 0 s countdown. For example, nowAmount 0 passes 0, while nowAmount
        // 1 passes 120.
        GameManager.Ins.StartDownTimer(mytask.condition[0].nowAmount==0?0:countDown, downTimeText,()=> {
            downTimeText.enabled = false;
            isLook = true;
            getAward.GetComponent<Image>().sprite = getAwardButSprite[4];
            TaskManager.Get.RefreshTotip();
        });

    }

    /// <summary>
    /// 把总秒数转为x:x
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    string TimeConversion(float num)
    {
        // For example, 125 gives "2:05": (int)(125/60) is 2 and 125 % 60 is 5, padded to "05".
        return $"{(int)(num / 60)}:{((num) % 60).ToString("00")}";
    }
    /// <summary>
    /// 刷新进度
    /// </summary>
    /// <param name="task"></param>
    public void Refresh(Task task,bool isSync=false)
    {
        if (task.id == mytask.id)
        {
            // With isSync true, the row adopts the passed instance, so later claims and tenGet
            // checks read it.
            if (isSync)
            {
                mytask = task;
            }
            schedule.value = task.condition[0].nowAmount;
            toState.text = $"{task.condition[0].nowAmount}/{task.condition[0].targetAmount}";
        }
    }
    /// <summary>
    /// 刷新层级顺序
    /// </summary>
    /// <param name="task"></param>
    /// <param name="index"></param>
    public void RefreshHierarchy(Task task,int index)
    {
        if (task.id == mytask.id)
        {
            // Receives the position TaskManager computed for unfinished, unclaimed tasks.
            transform.SetSiblingIndex(index);
        }
    }
    /// <summary>
    /// 完成任务以及刷新按钮(注意层级顺序)
    /// </summary>
    /// <param name="task"></param>
    public void Accomplish(Task task)//完成后要改变图标  并更改点击事件
    {
        if (task.id == mytask.id)
        {
            // A finished tenGet task goes straight to the claimed state instead of showing a claim
            // button.
            if (task.condition[0].conditionSign == "tenGet")
            {
                downTimeText.enabled = false;
                if (coroutine!=null)
                {
                    StopCoroutine(coroutine);
                }
                downTimeText.enabled = false;
                InGet();
                return;
            }
            // A finished ordinary task moves to the top, and its click now claims the reward
            // through GetAward.
            transform.SetAsFirstSibling();
            getAward.GetComponent<Image>().sprite = getAwardButSprite[1];
            getAward.onClick.RemoveAllListeners();
            getAward.onClick.AddListener(GetAward);
        }
    }
    /// <summary>
    /// 取消完成任务以及刷新按钮（注意层级顺序）
    /// </summary>
    /// <param name="task"></param>
    public void NoAccomplish(Task task)//未完成时改变图标并更改点击事件
    {
      
        if (task.id == mytask.id)
        {
            // tenGet keeps its ad-loop listener, so it is left alone here.
            if (task.condition[0].conditionSign == "tenGet")
            {
                return;
            }
            getAward.GetComponent<Image>().sprite = getAwardButSprite[0];
            getAward.onClick.RemoveAllListeners();
            // Rebuilds the same action listener that InitRefresh adds, but this one captures the
            // passed task.
            getAward.onClick.AddListener(() =>
            {
                if (task.condition[0].conditionSign == "play")
                {
                    UIManager.Get.GetPanel<MenuPanel>().OpenPlayPanel();
                    return;
                }
          
                if (task.condition[0].conditionSign == "adv")
                {
                    AdManager.Get.ShowRewardAd();
                    return;
                }

                if (task.condition[0].conditionSign == "turntable")
                {
                UIManager.Get.OpenUI<LuckTurntableCanvas>();
                    return;
                }

                if (task.condition[0].conditionSign == "tenGet"&&isLook)
                {
                    StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.TaskDirectWatchVideo);
                    AdManager.Get.ShowRewardAd(() =>
                    {
                        TaskManager.Get.RefreshTask(new TaskArgs() { sign = "tenGet", amount = 1 });
                        GameDataManager.Get.AddHb(Config.TenEveryTask.awardGold);
                        UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData()
                        {
                            hbMoney = Config.TenEveryTask.awardGold,
                            getEnmu = GetEnmu.Confirm,
                            GetAction = hb =>
                            {
                                if (mytask.condition[0].nowAmount >= mytask.condition[0].targetAmount)
                                {
                                    return;
                                }
                                StartDownTime();
                            }, isOpenTian = false
                        });
                    });
                }
            });
        }
    }
    public void Unfinished(Task task) 
    {
        if (task.id == mytask.id)
        {
            getAward.GetComponent<Image>().sprite = getAwardButSprite[0];
        }
    }


    /// <summary>
    /// Claimed state: claimed face, moved to the bottom, and the button disabled.
    /// </summary>
    public void InGet()
    {
        //点击后显示领取
        getAward.GetComponent<Image>().sprite = getAwardButSprite[2];
        transform.SetAsLastSibling();
        getAward.interactable = false;
        downTimeText.enabled = false;
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    void GetAward()
    {
        // The first panel uses Ads mode when the task requires a forced video, and Common
        // otherwise, with hbMoney taken from awardGold. Its GetAction marks the task claimed and
        // opens a Confirm panel showing the granted amount hb.
        UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData() { hbMoney=mytask.awardGold, getEnmu = GetTaskData(mytask.id).isMustLookAds ? GetEnmu.Ads:GetEnmu.Common, AdCommonFront=()=> { StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.TaskMultiFoldVideo); }, AdAdsFront = () => { StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.TaskForcedVideo); }, GetAction=hb => {
            TaskManager.Get.GetAward(mytask);
            UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData() { hbMoney = hb, getEnmu = GetEnmu.Confirm, GetAction = a => {
                // Unsubscribing stops later manager events from overwriting this claimed row.
                RemoveAction();
                getAward.GetComponent<Image>().sprite = getAwardButSprite[2];
                //结束事件
                transform.SetAsLastSibling();
                getAward.onClick.RemoveAllListeners();
                
            }, isOpenTian = false });
        } });
    }

    /// <summary>
    /// 一定要按层级顺序改变(完成任务之后)
    /// </summary>
    public void GetGO(Task task,bool b)
    {
        // Claimable rows (b true) go to the top and claimed rows go to the bottom.
        if (task.id == mytask.id)
        {
            if (b)
            {
                transform.SetAsFirstSibling();
            }
            else
            {
                transform.SetAsLastSibling();
            }
        }
    }
    public void BindAction()
    {
        if (!isbanding)
        {
            TaskManager.Get.RefreshTaskView += Refresh;
            TaskManager.Get.RefreshFinishTaskView += Accomplish;
            TaskManager.Get.RefreshNoFinishTaskView += NoAccomplish;
            TaskManager.Get.RefreshHierarchy += RefreshHierarchy;
            TaskManager.Get.GetTaskGo += GetGO;
            isbanding = true;
        }
    }

    void RemoveAction()
    {
        TaskManager.Get.RefreshTaskView -= Refresh;
        TaskManager.Get.RefreshFinishTaskView -= Accomplish;
        TaskManager.Get.RefreshNoFinishTaskView -= NoAccomplish;
        TaskManager.Get.RefreshHierarchy -= RefreshHierarchy;
        TaskManager.Get.GetTaskGo -= GetGO;
        isbanding = false;
    }
}
