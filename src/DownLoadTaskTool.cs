/*
 * Runs a time-limited task that counts as done when the number of installed apps grows. StartTask
 * records the current app count and a deadline 30 minutes ahead, saves them and shows an ad.
 * JudgeTask later compares the live app count with the saved one before the deadline, and clears
 * the deadline after it passes. GetAward opens a 1000 award panel whose claim increases the
 * completed count, resets the task and sends statistics events, while IsAccomplish pushes every
 * change to refreshView.
 */
using System;

using UnityEngine;

public class DownLoadTaskTool : UnityDoDesSingle<DownLoadTaskTool>
{
    DownLoadTaskModel downLoadTaskModel;
    /// <summary>
    /// Loaded from JsonTool on first access and cached; Save writes this same instance back.
    /// </summary>
    DownLoadTaskModel DownLoadTaskModel
    {
        get
        {
            if(downLoadTaskModel==null)
            {
                downLoadTaskModel= JsonTool.Read<DownLoadTaskModel>();
            }
            return downLoadTaskModel;
        }
    }
    public int StartTaskPlatform
    {
        get
        {
            // -1 means no platform is recorded; in GetAward, 0 selects one start event and any
            // other value selects the other.
            return PlayerPrefs.GetInt("StartTaskPlatform", -1);
        }
        set
        {
            PlayerPrefs.SetInt("StartTaskPlatform", value);
        }
    }
    bool proceedTask;
    bool isAccomplish;
    public Action<bool> refreshView;
    public Action refreshCiShuView;
    public bool IsAccomplish
    {
        get
        {
          return isAccomplish;
        }
        set
        {
            isAccomplish = value;
            refreshView?.Invoke(isAccomplish);
            Debug.Log("刷新下载任务页面按钮");
        }
    }
    public void StartTask()
    {
        if (!proceedTask)
        {
            // The limit of 5 is checked against the completion count kept in GameDataModel.
            if(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AccomplishDownLoadTaskNum >= 5)
            {
                Tooltip.ShowTooltip("今日次数达到上限，明日再试");
            }
            else
            {
                // The deadline is stored as DateTime.ToString text and read back with
                // DateTime.Parse in JudgeTask, both using the current culture.
                DownLoadTaskModel.dueDataTime = (DateTime.Now.AddMinutes(30)).ToString();
                DownLoadTaskModel.AppNum = Tool.GetAppSumNum();
                Debug.Log("APP数量"+ DownLoadTaskModel.AppNum.ToString());
                Save();
                Debug.Log(DownLoadTaskModel.dueDataTime);
                UnityDoDesSingle<AdManager>.Get.ShowDownLoadTaskReward();
            }
        }
    }
    public void JudgeTask()
    {
        
        if(IsAccomplish)
        {
            // Assigning again re-fires refreshView so the view shows the finished state without
            // recomputing it.
            IsAccomplish = true;
            return;
        }
        if (!string.IsNullOrEmpty(DownLoadTaskModel.dueDataTime))
        {
            if (DateTime.Now < DateTime.Parse(DownLoadTaskModel.dueDataTime))
            {
                Debug.Log("判断下载任务是否完成时APP数量" + Tool.GetAppSumNum().ToString());
                // Example: 40 apps saved at start and 41 now counts as done; an equal or lower
                // count leaves the task open.
                if (DownLoadTaskModel.AppNum < Tool.GetAppSumNum())
                {

                    IsAccomplish = true;

                }
                else
                {
                    IsAccomplish = false;
                    Save();
                }
            }
            else
            {
                // Past the deadline the task is dropped, so a new StartTask is needed.
                DownLoadTaskModel.dueDataTime = "";
                IsAccomplish = false;
                Save();

            }
        }
    }
    public void GetAward()
    {
     
            UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
            {
                hbMoney = 1000,
              getEnmu=GetEnmu.Direct,
                GetAction = (hb) =>
                 {
                    UnityDoDesSingle<GameDataManager>.Get.GameDataModel.AccomplishDownLoadTaskNum++;
                    JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                    UnityDoDesSingle<UIManager>.Get.GetPanel<DownLoadTaskPanel>().refreshCiShuView();
                    DownLoadTaskModel.dueDataTime = "";
                    IsAccomplish = false;
                    Save();
                    UnityDoDesSingle<StatisticsManager>.Get.SendEvent(StatisticsConfig.EventId.DownLoadTaskNum);
                    if (StartTaskPlatform != -1)
                    {
                        UnityDoDesSingle<StatisticsManager>.Get.SendEvent(StartTaskPlatform == 0 ? StatisticsConfig.EventId.StartDownLoadWNTaskNum: StatisticsConfig.EventId.StartDownLoadSOLNENEXTaskNum);
                    }
                }
            });
         
    }
    void Save()
    {
        JsonTool.Save(DownLoadTaskModel);
    }
    
}
