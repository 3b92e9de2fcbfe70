/*
 * Runs a repeating online-reward countdown whose state, the OnLineNumModel record, is persisted
 * through JsonTool under its type name. Init restores the remaining seconds from the saved end
 * time, Refresh counts down one unit per call and flags the reward ready at zero, and Receive uses
 * up one of the remaining claims and schedules the next end time. The first claim, while the count
 * still has its default of 8, has no wait; later claims wait 60 seconds.
 */
using System;
using UnityEngine;

public class OnLineAward : UnityDoDesSingle<OnLineAward>
{
    private OnLineNumModel onLineNumModel;

    public OnLineNumModel OnLineNumModel
    {
        get
        {
            if (onLineNumModel == null) onLineNumModel = JsonTool.Read<OnLineNumModel>();
            return onLineNumModel;
        }
        set
        {
            onLineNumModel = value;
            // Assigning a new model saves it straight away.
            JsonTool.Save(this.OnLineNumModel);
        }
    }

 
    private int residueDegree
    {
        get
        {
            return this.OnLineNumModel.residueDegree;
        }
        set
        {
            this.OnLineNumModel.residueDegree = value;
            JsonTool.Save(this.OnLineNumModel);
        }
    }

    private int intervalTime
    {
        get
        {
            // 8 matches the record's default count, so only an unused record gets a zero wait.
            if (residueDegree == 8)
            {
                return 0;
            }
            else
            {
                return 60;
            }
        }
    }


    public float Init()
    {
        // 小于等于0 则取了
        if (this.OnLineNumModel.currTime <= 0)
        {
            this.OnLineNumModel.currTime = intervalTime;
            IsAccomplish = false;
        }
        //  小于当前时间 则完成了任务
        else if (Convert.ToDateTime(this.OnLineNumModel.getTime) < DateTime.Now)
        {
            // A saved end time already in the past means the wait ran out while the app was away,
            // so the reward is ready at once.
            this.IsAccomplish = true;
            this.onLineNumModel.currTime = 0;

        }
        else
        {
            Debug.Log(Convert.ToDateTime(this.OnLineNumModel.getTime));
            //计算时差
            TimeSpan ts = Convert.ToDateTime(this.OnLineNumModel.getTime).Subtract(DateTime.Now);
            this.IsAccomplish = false;
            Debug.Log(ts.TotalSeconds);
            // Remaining time is the gap to the saved end time truncated to whole seconds; 90.7
            // seconds left gives 90.
            this.onLineNumModel.currTime = (int)ts.TotalSeconds;
        }
        return this.OnLineNumModel.currTime;
    }



    public bool IsAccomplish;


    /// <summary>
    /// 计数时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool Refresh(out float time)
    {
        time = 0;
        if (IsAccomplish)
        {
            return IsAccomplish;
        }
        this.OnLineNumModel.currTime--;
        //倒计时0秒
        if (this.OnLineNumModel.currTime <= 0)
        {
            this.OnLineNumModel.currTime = intervalTime;
            this.IsAccomplish = true;

        }
        time = this.OnLineNumModel.currTime;
        JsonTool.Save(this.OnLineNumModel);
        // With no claims left this returns false even at zero, though the countdown state has
        // already been saved.
        if (residueDegree <= 0)
        {
            return false; 
        }
        return IsAccomplish;

    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    public void Receive()
    {
        if (IsAccomplish)
        {
            //重置这次的数据
            this.Init();
            // The count drops before the next end time is computed, so intervalTime is read after
            // the decrement: claiming from the default 8 leaves 7 and sets the end time 60 seconds
            // from now. With no claims left the end time is pushed to the maximum date instead.
            if (residueDegree > 0)
            {
                // 减1次 
                residueDegree -= 1; 
                // 设置下一次的时间
                this.onLineNumModel.getTime = DateTime.Now.AddSeconds(intervalTime).ToString();
                Debug.Log("保存的结束事件" + this.onLineNumModel.getTime);
                JsonTool.Save(this.onLineNumModel);
            }
            else
            {
                // 设置下一次的时间
                this.onLineNumModel.getTime = DateTime.MaxValue.ToString();
                JsonTool.Save(this.onLineNumModel);
            }

        }
    }
    public int GetresidueDegree()
    {
        return this.residueDegree;
    }

}
