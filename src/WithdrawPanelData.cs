/*
 * Open data for the withdraw panel, carrying the isOne flag.
 */
using UnityEngine;

public class WithdrawPanelData : BaseUIData
{
    public bool isOne = false;
}
