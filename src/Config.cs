/*
 * Defines the serializable task records and builds the main-line, daily and ten-video task tables
 * in code. Every property getter creates a fresh dictionary or Task on each read. Rewards
 * therefore follow the current GameManager.GetCoinFactor(), and a caller can change what it
 * receives without affecting later reads. Each reward is a base of 1000 times a per-task rate
 * times the coin factor, truncated to int.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static definition of one task. Only the target field that matches the task's kind is set, and
/// the others stay 0.
/// </summary>
[System.Serializable]
public class TaskTest
{
    public int id;
    public string describe;
    public int play_target_num;
    public int upgrade_target_num;
    public int adv_target_num;
    public int turntable_target_num;
    public int awardGold;
    public int hbMoney;
    /// <summary>
    /// Set only for tasks 104 and 108 in EverydayTaskDic; false for every other entry.
    /// </summary>
    public bool isMustLookAds=false;
}
/// <summary>
/// Serializable holder for lists of the project's Task type, kept apart from the TaskTest
/// definitions below.
/// </summary>
[System.Serializable]
public class GameTaskModel
{
    /// <summary>
    /// 主线任务
    /// </summary>
    public List<Task> principalTask = new List<Task>();
    /// <summary>
    /// 每日任务
    /// </summary>
    public List<Task> everydayTask = new List<Task>();
    /// <summary>
    /// 十个视频任务
    /// </summary>
    public Task TenEveryTask = new Task();
}
/// <summary>
/// Static access point for the task tables; it holds no state of its own.
/// </summary>
public static class Config
{
    /// <summary>
    /// 主线任务 
    /// </summary>
    public static Dictionary<int, TaskTest> PrincipalTaskDic
    {
        get
        {
            // Keys equal each entry's id. Add throws on a duplicate key, so any new entry needs a
            // unique id.
            Dictionary<int, TaskTest> dic = new Dictionary<int, TaskTest>();
            // Reward trace: 1000 * 0.06 is 60, so a coin factor of 2 gives about 120 gold, and the
            // int cast drops any fraction rather than rounding. All fifteen main-line tasks use
            // this same rate; only play_target_num grows, from 5 up to 2000.
            dic.Add(1, new TaskTest() { id = 1, describe = "锻炼5次", play_target_num = 5, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(2, new TaskTest() { id = 2, describe = "锻炼10次", play_target_num = 10, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(3, new TaskTest() { id = 3, describe = "锻炼20次", play_target_num = 20, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(4, new TaskTest() { id = 4, describe = "锻炼30次", play_target_num = 30, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(5, new TaskTest() { id = 5, describe = "锻炼40次", play_target_num = 40, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(6, new TaskTest() { id = 6, describe = "锻炼50次", play_target_num = 50, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(7, new TaskTest() { id = 7, describe = "锻炼60次", play_target_num = 60, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(8, new TaskTest() { id = 8, describe = "锻炼80次", play_target_num = 80, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(9, new TaskTest() { id = 9, describe = "锻炼100次", play_target_num = 100, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(10, new TaskTest() { id = 10, describe = "锻炼150次", play_target_num = 150, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(11, new TaskTest() { id = 11, describe = "锻炼200次", play_target_num = 200, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(12, new TaskTest() { id = 12, describe = "锻炼300次", play_target_num = 300, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(13, new TaskTest() { id = 13, describe = "锻炼500次", play_target_num = 500, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(14, new TaskTest() { id = 14, describe = "锻炼1000次", play_target_num = 1000, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            dic.Add(15, new TaskTest() { id = 15, describe = "锻炼2000次", play_target_num = 2000, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor()) });
            return dic;
        }
    }
    /// <summary>
    /// 每日任务
    /// </summary>
    public static Dictionary<int, TaskTest> EverydayTaskDic
    {
        get
        {
            Dictionary<int, TaskTest> dic = new Dictionary<int, TaskTest>();
            // Daily ids start at 102. Turntable, level and video tasks are told apart by which
            // target field is non-zero.
            dic.Add(102, new TaskTest() { id = 102, describe = "玩大转盘5次", turntable_target_num = 5, awardGold = (int)(1000 * 0.05f * GameManager.GetCoinFactor())});
            dic.Add(103, new TaskTest() { id = 103, describe = "玩大转盘10次", turntable_target_num = 10, awardGold = (int)(1000 * 0.05f * GameManager.GetCoinFactor()) });
            // Task 104 pays the higher 0.16 rate and is marked as needing an ad, while 105 and 106
            // ask for more levels at 0.05. Video task 107 uses 0.06, 108 uses 0.16 with the ad
            // flag, and the rest use 0.05.
            dic.Add(104, new TaskTest() { id = 104, describe = "今日过5关", play_target_num = 5, awardGold = (int)(1000 * 0.16f * GameManager.GetCoinFactor()), isMustLookAds = true});
            dic.Add(105, new TaskTest() { id = 105, describe = "今日过10关", play_target_num = 10, awardGold = (int)(1000 * 0.05f * GameManager.GetCoinFactor()) });
            dic.Add(106, new TaskTest() { id = 106, describe = "今日过30关", play_target_num = 30, awardGold = (int)(1000 * 0.05f * GameManager.GetCoinFactor()) });
            dic.Add(107, new TaskTest() { id = 107, describe = "今日看视频1次", adv_target_num = 1, awardGold = (int)(1000 * 0.06f * GameManager.GetCoinFactor())});
            dic.Add(108, new TaskTest() { id = 108, describe = "今日看视频5次", adv_target_num = 5, awardGold = (int)(1000 * 0.16f * GameManager.GetCoinFactor()), isMustLookAds = true});
            dic.Add(109, new TaskTest() { id = 109, describe = "今日看视频10次", adv_target_num = 10, awardGold = (int)(1000 * 0.05f * GameManager.GetCoinFactor()) });
            return dic;
        }
    }
    /// <summary>
    /// 十个视频任务
    /// </summary>
    public static Task TenEveryTask
    {
        get
        {
            // Built as a Task with one condition, sign "tenGet" and target 10, rather than as a
            // TaskTest. Id 1000 keeps it apart from the main-line and daily ids, and the 0.1 rate
            // gives about 100 gold at factor 1.
            return new Task() { id = 1000, describe = "观看10个视频", condition = new List<TaskCondition>() { new TaskCondition() { conditionSign = "tenGet", targetAmount = 10 } }, awardGold = (int)(1000 * 0.1f * GameManager.GetCoinFactor()) };
        }
    }
}
