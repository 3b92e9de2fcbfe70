/*
 * Describes one withdraw tier; its use count persists in PlayerPrefs under a key built from the
 * id, such as "3withdrawNum" for id 3.
 */
using UnityEngine;
using LitJson;
public class WithdrawWayConfig
{
    /// <summary>
    /// 提现方式ID
    /// </summary>
    public int id;
    /// <summary>
    /// 可提现金额 
    /// </summary>
    public int canWithdrawWayMoney;
    /// <summary>
    /// 是否可以无限提
    /// </summary>
    public bool isInfinite;
    /// <summary>
    /// 达到次数解锁下一档
    /// </summary>
    public int unlockNum = 1;
    public int withdrawNum
    {
        get
        {
            return PlayerPrefs.GetInt($"{id}withdrawNum", 0);
        }
        set
        {
            PlayerPrefs.SetInt($"{id}withdrawNum", value);
        }
    }

    public GetNeedTicket NeedTicket;

    public int GetTargetNeedTicket()
    {
        // NeedTicket must be assigned before this is called, since the delegate is invoked
        // directly.
        return NeedTicket(withdrawNum);
    }
    /// <summary>
    /// 是否解锁下一档
    /// </summary>
    public bool IsUnlockNext(out int cha)
    {
        // cha is the number of uses still needed, negative once passed; ids above 6 always report
        // unlocked.
        cha = unlockNum - withdrawNum;
        if (id > 6)
        {
            return true;
        }

        if (withdrawNum >= unlockNum)
        {
            return true;
        }
        return false;
    }

    public bool IsCanWithdraw()
    {
        // Repeatable tiers always pass; other tiers pass only before their first use.
        return isInfinite || withdrawNum < 1;
    }
}

/// <summary>
/// Maps a tier's current use count to its ticket price.
/// </summary>
public delegate int GetNeedTicket(int num);
