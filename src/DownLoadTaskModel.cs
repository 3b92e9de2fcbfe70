/*
 * Persisted state of the download task: the app count and the deadline text recorded when the task
 * starts.
 */
using UnityEngine;

public class DownLoadTaskModel 
{
    public bool AdId;
    public int AppNum;
    public string dueDataTime = "";
}
