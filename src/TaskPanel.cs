/*
 * Builds the task list UI by creating one row per task reported by TaskManager and showing two
 * count badges. Init first hooks AddTask to TaskManager's AcceptTaskRefreshView and installs the
 * badge callback, and only then asks TaskManager to refresh all task views, so rows and badges
 * exist for that first refresh. AddTask puts rows for daily tasks under everyParent and other rows
 * under parent, and gives each row a GameDataManager getter that matches its list.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : BaseUI
{
    public GameObject tentaskGo;
    public GameObject taskGo;
    public GameObject lineTotip;
    public GameObject evertTotip;
    public Transform parent;
    public Transform everyParent;
    bool isopen;
    public override string UIPrefabName
    {
        get;
    }
    public override string UIDescribe
    {
        get;
    }
    public override void Init()
    {
        base.Init();
        isopen = true;
        Initialize();
        // The first count drives lineTotip and the second drives evertTotip; a count of zero or
        // less hides its badge instead of showing "0".
        UnityDoDesSingle<TaskManager>.Get.LineOrEvertRefreshTaskTotip = (l, e) =>
         {
             if (l > 0)
             {
                 lineTotip.SetActive(true);
                 lineTotip.GetComponentInChildren<Text>().text = l.ToString();
             }
             else
             {
                 lineTotip.SetActive(false);
             }
             if (e > 0)
             {
                 evertTotip.SetActive(true);
                 evertTotip.GetComponentInChildren<Text>().text = e.ToString();
             }
             else
             {
                 evertTotip.SetActive(false);
             }
         };
        UnityDoDesSingle<TaskManager>.Get.RefreshAllTaskView();
    }
    public void Initialize()
    {
        // Each call adds one more subscription, so calling this twice would create every later
        // task row twice.
        UnityDoDesSingle<TaskManager>.Get.AcceptTaskRefreshView += AddTask;
    }
    public GameObject AddTask(Task task, bool isevery)
    {
        GameObject go;
        if (isevery)
        {
            // Task id 1000 in the daily list gets the tentaskGo prefab; every other daily task
            // gets the plain taskGo prefab.
            if (task.id == 1000)
            {
                go = Instantiate(tentaskGo, everyParent);
            }
            else
            {
                go = Instantiate(taskGo, everyParent);
            }
            go.GetComponent<TaskGo>().GetTaskData = UnityDoDesSingle<GameDataManager>.Get.GetEverydayTask;
        }
        else
        {
            go = Instantiate(taskGo, parent);
            go.GetComponent<TaskGo>().GetTaskData = UnityDoDesSingle<GameDataManager>.Get.GetTask;
        }
        go.GetComponent<TaskGo>().InitRefresh(task);
        go.GetComponent<TaskGo>().BindAction();
        return go;
    }
    public void BindAllGoAction()
    {
        // Passing true also finds inactive rows, so every TaskGo in the loaded scenes gets its
        // actions bound again.
        var list = FindObjectsOfType<TaskGo>(true);
        foreach (var item in list)
        {
            item.BindAction();
        }
    }
}
