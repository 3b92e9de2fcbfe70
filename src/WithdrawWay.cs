/*
 * Builds nine withdraw tiers once, in the static constructor, before first use; each pairs an
 * amount with a ticket price. SetPayLevel writes use counts derived from a level, stored in
 * PlayerPrefs through withdrawNum.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
[System.Serializable]
public class WithdrawWay
{
    /// <summary>
    /// Entries are in id order, so index i holds the tier with id i + 1.
    /// </summary>
    public static List<WithdrawWayConfig> NewWithdrawWayConfigs;

    static WithdrawWay()
    {
        List<WithdrawWayConfig> list = new List<WithdrawWayConfig>();
        list.Add(new WithdrawWayConfig()
        {
            id = 1,
            canWithdrawWayMoney = 30,
            isInfinite = true,
            unlockNum = 10,
            NeedTicket = (num) =>
            {
                switch (num)
                {
                    case 0: return 40;
                    case 1: return 120;
                    case 2: return 200;
                    default: return 250;
                }
            }
        });
        // Tiers 2 to 4 are repeatable at a fixed price and keep the default unlockNum of 1.
        list.Add(new WithdrawWayConfig()
        {
            id = 2,
            canWithdrawWayMoney = 50,
            isInfinite = true,
            NeedTicket = (num) =>
        {
            return 410;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 3,
            canWithdrawWayMoney = 100,
            isInfinite = true,
            NeedTicket = (num) =>
        {
            return 820;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 4,
            canWithdrawWayMoney = 200,
            isInfinite = true,
            NeedTicket = (num) =>
        {
            return 1640;
        }
        });
        // Tiers 5 to 9 leave isInfinite false, so IsCanWithdraw allows them only while their count
        // is below 1.
        list.Add(new WithdrawWayConfig()
        {
            id = 5,
            canWithdrawWayMoney = 1000,

            NeedTicket = (num) =>
        {
            return 8200;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 6,
            canWithdrawWayMoney = 2000,

            NeedTicket = (num) =>
        {
            return 16400;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 7,
            canWithdrawWayMoney = 20000,

            NeedTicket = (num) =>
        {
            return 164000;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 8,
            canWithdrawWayMoney = 30000,

            NeedTicket = (num) =>
        {
            return 246000;
        }
        });
        list.Add(new WithdrawWayConfig()
        {
            id = 9,
            canWithdrawWayMoney = 50000,

            NeedTicket = (num) =>
        {
            return 410000;
        }
        });

        NewWithdrawWayConfigs = list;
    }



    public static void SetPayLevel(int level)
    {

        // Covers indices 0 to 5 only, so tiers 7 to 9 are left unchanged.
        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                // Tier 1 count is capped at 10, equal to its unlockNum.
                NewWithdrawWayConfigs[0].withdrawNum = level > 10 ? 10 : level;
                continue;
            }
            // Tier i + 1 is marked used once when level exceeds 9 + i: level 11 sets tier 2 to 1
            // and tier 3 to 0; level 15 sets tiers 2 to 6 to 1.
            NewWithdrawWayConfigs[i].withdrawNum = level > 10 + i - 1 ? 1 : 0;
        }
    }


}
