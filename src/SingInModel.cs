/*
 * Persisted sign-in streak, last sign-in time and online-reward progress.
 */
using System;

public class SingInModel
{
    public int SingInDayNum;
    public DateTime LastSingInTime;
    public int OnlineTime;
    public int OnlineGetNum;
}
