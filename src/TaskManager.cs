/*
 * Keeps the principal and everyday task lists stored in GameDataManager's task model and drives
 * the task rows through events. RefreshTask feeds a progress signal to each everyday task and to
 * TenEveryTask via RefreshData. CheackFinishTask then raises the view events, and
 * RefreshTaskHierarchy reorders the rows. RefreshAllTaskView must run after AcceptTaskRefreshView
 * is set, because it creates the rows and the TenEveryTask row that reordering needs. Each data
 * change is saved to JSON, and badge counts are the number of finished but unclaimed tasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 任务管理器
/// </summary>
public class TaskManager : UnityDoDesSingle<TaskManager>
{
    /// <summary>
    /// 跟新刷新任务试图回调
    /// </summary>
    /// <param name="t"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public delegate GameObject RefreshView(Task t,bool b);
    /// <summary>
    /// The TenEveryTask row. RefreshTaskHierarchy moves it to the top, so it must exist before any
    /// reordering.
    /// </summary>
    private GameObject TenTaskgo;
    private TaskGo tenTask;      

    /// <summary>
    /// Row factory; the bool is true for everyday tasks. RefreshAllTaskView uses the returned
    /// object directly.
    /// </summary>
    public RefreshView AcceptTaskRefreshView;

    /// <summary>
    /// Reads and writes go to GameDataManager's shared task model.
    /// </summary>
    public GameTaskModel TaskModel
    {
        set { UnityDoDesSingle<GameDataManager>.Get.GameTaskModel = value; }
        get {
            return UnityDoDesSingle<GameDataManager>.Get.GameTaskModel;
        }
    }
    private List<Task> principaltasks
    {
        get => TaskModel.principalTask;
    }//主要的
    private List<Task> everydaytasks
    {
        get => TaskModel.everydayTask;
    }//每日的

    /// <summary>
    /// 刷新更改任务，例如任务总数
    /// </summary>
    /// <param name="taskId"></param>
    public void AcceptTask(int taskId,bool isEvery=false)
    {
        //从数据表中Id来添加
        if (isEvery)
        {
            Task t = GameDataManager.Get.GetEverydayTaskModel(taskId);
            // Task doesn't override equality, so the task is skipped only when the same instance
            // is already in the list.
            if (!everydaytasks.Contains(t))
            {
                everydaytasks.Add(t);
                Save();
            }
        }
        else
        {
            Task t = GameDataManager.Get.GetPrincipalTaskModel(taskId);
            if (!principaltasks.Contains(t))
            {

                principaltasks.Add(t);
                Save();

            }
        }
        
        // Sent even when nothing was added, so the badge stays current.
        RefreshTaskTotip?.Invoke(FinishTaskNum());
    }

    /// <summary>
    /// Each TaskGo subscribes to these events and ignores tasks with other ids.
    /// </summary>
    public System.Action<Task,bool> RefreshTaskView;//刷新内容啊
    public System.Action<Task> RefreshFinishTaskView;//刷新完成
    public System.Action<Task> RefreshNoFinishTaskView;//刷新未完成
    public System.Action<Task,bool> GetTaskGo;//领取完毕
    public System.Action<Task, int> RefreshHierarchy;//刷新子物体顺序
    public System.Action<int> RefreshTaskTotip;//刷新标签提示(任务总数)
    /// <summary>
    /// Receives the principal and everyday badge counts separately; the everyday count includes the
    /// tenGet bonus.
    /// </summary>
    public System.Action<int,int> LineOrEvertRefreshTaskTotip;//刷新标签提示(任务总数)
    private void RefreshTaskHierarchy()
    {
        List<Task> sortedTasks = everydaytasks;
        // Sorts the stored everyday list itself by progress ratio, highest first. For example, 3/5
        // = 0.6 comes before 1/4 = 0.25.
        sortedTasks.Sort((x, y) => { return -((float)x.condition[0].nowAmount / x.condition[0].targetAmount).CompareTo((float)y.condition[0].nowAmount / y.condition[0].targetAmount); });

        int j = 0;
        // The first pass gives unfinished, unclaimed tasks consecutive sibling indexes 0, 1, 2 and
        // so on.
        for (int i = 0; i < sortedTasks.Count; i++)
        {
            if (sortedTasks[i].IsGet == false && sortedTasks[i].condition[0].isFinish == false)//无法领取的，未完成的
            {
                RefreshHierarchy?.Invoke(sortedTasks[i], j);
                j++;
            }
        }
        // The second pass sends claimed rows to the bottom and finished, unclaimed rows to the
        // top, above the unfinished block.
        for (int i = 0; i < sortedTasks.Count; i++)
        {
            if (sortedTasks[i].IsGet == true)
            {
                GetTaskGo?.Invoke(sortedTasks[i], false);
            }
            else if (sortedTasks[i].condition[0].isFinish == true)
            {
                GetTaskGo?.Invoke(sortedTasks[i], true);
            }

        }
        // Runs last so the TenEveryTask row ends up above every other row.
        TenTaskgo.transform.SetAsFirstSibling();
    }

    //计算完成的任务数//把下面的数传出去


    public void RefreshTotip()
    {
        int i = 0;
        // tenTask is null until RefreshAllTaskView has created it, so the bonus is then 0.
        if (tenTask != null)
        { 
            if (tenTask.isLook)
            {
                i++;
            }
        }
        RefreshTotip(i);
    }
    public void RefreshTotip(int i=0)
    {
        RefreshTaskTotip?.Invoke(FinishTaskNum()+i);
        LineOrEvertRefreshTaskTotip?.Invoke(FinshLineTaskNum(principaltasks), FinshLineTaskNum(everydaytasks) + i);
    }

    public void AcceptTenEveryTask()
    {
        // Installs the config template only when the stored TenEveryTask has no conditions.
        if (TaskModel.TenEveryTask.condition.Count == 0)
        {
            TaskModel.TenEveryTask = Config.TenEveryTask;
            Save();
        }
    }

    private int FinishTaskNum()
    {
        return FinshLineTaskNum(everydaytasks);
    }
    /// <summary>
    /// Counts tasks whose first condition is finished and not yet claimed. For example, three
    /// finished with one claimed gives 2.
    /// </summary>
    private int FinshLineTaskNum(List<Task> tasks)
    {
        int num = 0;
        foreach (var item in tasks)
        {
            if (item.condition[0].isFinish && !item.IsGet)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Creates a row for every stored task and applies its state. It then creates the TenEveryTask
    /// row, reorders the rows, and finally sets claimed rows to InGet so their claimed state wins.
    /// </summary>
    public void RefreshAllTaskView()//启动后手动调用
    {
        foreach (var item in principaltasks)
        {
            GameObject go = AcceptTaskRefreshView?.Invoke(item,false);
            if (item.IsGet)//领取
            {
                getAwardGoList.Add(go);
            }
            else
            {
                CheackFinishTask(item);
            }
        }
        Debug.Log("刷新任务试图" + everydaytasks.Count);

        foreach (var item in everydaytasks)
        {
            GameObject go = AcceptTaskRefreshView?.Invoke(item, true);

            if (item.IsGet)//领取
            {
                getAwardGoList.Add(go);
            }
            else if (item.condition[0].isFinish && !item.IsGet)
            {
                go.transform.SetAsFirstSibling();
                CheackFinishTask(item);
            }
            else
            {
                CheackFinishTask(item);
            }
        }

        // The TenEveryTask row is created only once per manager, even if this method runs again.
        if (!tenTaskViewCreated)
        {
            tenTaskViewCreated = true;
            TenTaskgo = AcceptTaskRefreshView?.Invoke(TaskModel.TenEveryTask, true);
            tenTask = TenTaskgo.GetComponent<TaskGo>();
            TenTaskgo.transform.SetAsFirstSibling();

            CheackFinishTask(TaskModel.TenEveryTask);
        }

        RefreshTaskHierarchy();

        foreach (var item in getAwardGoList)
        {
            item.GetComponent<TaskGo>().InGet();
        }
    }



    /// <summary>
    /// Rebinds all rows, syncs every everyday row to its stored Task with isSync true, and then
    /// reorders.
    /// </summary>
    public void RefreshAllTask()
    {
        UIManager.Get.GetPanel<TaskPanel>().BindAllGoAction();
        foreach (var item in everydaytasks)
        {
            CheackFinishTask(item,true);
        }
        RefreshTaskHierarchy();
        CheackFinishTask(TaskModel.TenEveryTask, true);//刷新物体和观察检测等
    }
    private bool tenTaskViewCreated = false;
    public void RefreshTask(TaskArgs args)
    {
        // Without a network connection, no progress is recorded.
        if (!GameManager.IsHaveWifi)
        {
            return;
        }


        foreach (var item in everydaytasks)
        {
            RefreshData(item, args);//数据调整
            CheackFinishTask(item);//执行物体和观察检测等
        }
        RefreshTaskHierarchy();//重新排序
        // TenEveryTask is updated after the reordering and is not part of the sort.
        RefreshData(TaskModel.TenEveryTask, args);//数据调整
        CheackFinishTask(TaskModel.TenEveryTask);//执行物体和观察检测等
    }

    private void RefreshData(Task item, TaskArgs args)//刷新时执行
    {
        foreach (var condition in item.condition)//遍历
        {
            if (args.sign == condition.conditionSign)//签名检测
            {
                // Only conditions still below target change. For example, 4/5 plus 3 clamps to 5/5
                // and is marked finished, and a negative amount can't drop progress below 0.
                if (condition.nowAmount < condition.targetAmount)//进度检测
                {
                    condition.nowAmount += args.amount;//增加完成次数
                    if (condition.nowAmount < 0)
                    {
                        condition.nowAmount = 0;
                    }
                    //试图方面--在检测函数做
                    if (condition.nowAmount >= condition.targetAmount)//完成目标
                    {
                        condition.nowAmount = condition.targetAmount;
                        condition.isFinish = true;
                    }
                    else
                    {
                        condition.isFinish = false;
                    }
                    Save();
                }
            }
        }
    }
    /// <summary>
    /// Raises RefreshTaskView first. An unfinished condition raises NoFinish and stops, a claimed
    /// task stops silently, and otherwise the task is treated as finished and the badge refreshes.
    /// </summary>
    private void CheackFinishTask(Task item,bool isSync=false)
    {
        //检测函数//试图操作
        RefreshTaskView?.Invoke(item, isSync);
        foreach (var cs in item.condition)//刷新视图试图
        {
            if (!cs.isFinish)
            {
                RefreshNoFinishTaskView?.Invoke(item);//完成前其中一个试图
                return;
            }
            else if(item.IsGet)
            {
                return;
            }
        }
        FinishTask(item);
        RefreshTotip();
    }


    /// <summary>
    /// 完成任务就调用
    /// </summary>
    /// <param name="item"></param>
    private void FinishTask(Task item)
    {
        RefreshFinishTaskView?.Invoke(item);
    }

    /// <summary>
    /// 领取奖励函数
    /// </summary>
    /// <param name="item"></param>
    public  void GetAward(Task item)
    {
        // Marks IsGet on the matching stored entry; a task found in neither list isn't marked, but
        // the badge still refreshes.
        if(principaltasks.Contains(item))
        {

            principaltasks[principaltasks.IndexOf(item)].IsGet = true;
            Save();
        }
        else if(everydaytasks.Contains(item))
        {

            everydaytasks[everydaytasks.IndexOf(item)].IsGet = true;
            Save();
        }
        RefreshTotip();
    }

    /// <summary>
    /// Rows collected by RefreshAllTaskView to be set to the claimed state after reordering.
    /// </summary>
    private List<GameObject> getAwardGoList = new List<GameObject>();

    #region test
    public void Save()
    {
        // Writes the whole task model to JSON.
        JsonTool.Save<GameTaskModel>(TaskModel);
    }
    #endregion
}
