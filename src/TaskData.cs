using System.Collections.Generic;
[System.Serializable]
public class TaskArgs
{
    public string sign;
    public int amount;
}
[System.Serializable]
public class TaskCondition
{
    public int nowAmount;
    public int targetAmount;
    public string conditionSign;
    public bool isFinish;
}
[System.Serializable]
/// <summary>
/// 任务数据类
/// </summary>
public class Task
{
    /// <summary>
    /// 任务标识Id
    /// </summary>
    public int id;
    /// <summary>
    /// 任务标识Sign
    /// </summary>
    public string sign;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 是否已经领取任务
    /// </summary>
    public bool IsGet;
    public TaskTest GetTaskData
    {
        get
        {
            return GameDataManager.Get.GetTask(id);
        }
    }
    public int awardGold;
    public int hbMoney;

    /// <summary>
    /// 是否达到目标
    /// </summary>
    public List<TaskCondition> condition = new List<TaskCondition>();

    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<TaskCondition> award=new List<TaskCondition> ();

}
