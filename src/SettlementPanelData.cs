/*
 * Carries rewarnum, hbMoney and the Iswin flag as opening data for a panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanelData : BaseUIData
{
    public int rewarnum;
    public int hbMoney;
    public bool Iswin;
}
