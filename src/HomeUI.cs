/*
 * Defines the home screen UI, naming its prefab "HomeUI" and, at each lifecycle step, running the
 * BaseUI behaviour first and then logging a debug message.
 */
using UnityEngine;

/// <summary>
/// HomeUI脚本
/// </summary>
public class HomeUI : BaseUI
{
    public override string UIPrefabName => "HomeUI";
    public override string UIDescribe => "";

    public override void Init()
    {
        base.Init();
        Debug.Log("UI初始化了额 ");
    }
    public override void Clear()
    {
        base.Clear();
        Debug.Log("被删除");
    }
    public override void Hide()
    {
        base.Hide();
        Debug.Log("被关闭");
    }
    public override void Open(BaseUIData data)
    {
        base.Open(data);
        Debug.Log("被打开");
    }
}
