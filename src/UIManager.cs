/*
 * Singleton that opens panels by type, loading a prefab named after the class from Resources and
 * placing it on a UIRoot layer. One instance per type is cached in ExistUI and reused on later
 * opens. A stack records open order for hiding the most recent panel. Awake must find the UIRoot
 * before any panel is first opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : UnityDoDesSingle<UIManager>
{
    public const string UIPrefabPath = "UIPrefab/";//UI预制体存放位置

    /// <summary>
    /// Keyed by the requested type T, so one instance exists per panel type until ClearUI removes
    /// it.
    /// </summary>
    private Dictionary<Type, BaseUI> ExistUI = new Dictionary<Type, BaseUI>();//已经存在过的UI
    /// <summary>
    /// Every open pushes, even for a panel already on the stack, so the same panel can appear more
    /// than once.
    /// </summary>
    private Stack<BaseUI> Stack = new Stack<BaseUI>();//栈用做UI管理

    UIRoot uIRoot;

    private void Awake()
    {
        uIRoot = FindObjectOfType<UIRoot>();
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    public T OpenUI<T>(BaseUIData data = null, UILevel uILevel = UILevel.Default) where T : BaseUI
    {
        Type type = typeof(T);
        if (ExistUI.TryGetValue(type, out BaseUI ui))
        {
            OpenUI(ui, data);
            return ui as T;
        }
        else
        {
            // The prefab must be named exactly like the class and carry a BaseUI component of type
            // T; otherwise the cast gives null and Init throws.
            GameObject temp = Resources.Load<GameObject>(UIPrefabPath + type.Name);
            temp = uIRoot.AddUI(temp, uILevel);
            T panel = temp.GetComponent<BaseUI>() as T;
            panel.Init();
            OpenUI(panel, data);
            // Cached only after Init and Open succeed, so a failure there leaves nothing
            // registered.
            ExistUI.Add(type, panel);
            return panel;
        }
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI<T>() where T : BaseUI
    {
        Type type = typeof(T);
        if (ExistUI.TryGetValue(type, out BaseUI ui))
        {
            HideUI(ui);
        }
        else
        {
            Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
        }
    }
    /// <summary>
    /// 清除UI
    /// </summary>
    public void ClearUI<T>() where T : BaseUI
    {
        Type type = typeof(T);
        if (ExistUI.TryGetValue(type, out BaseUI ui))
        {
            ClearUI(ui);
        }
        else
        {
            Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
        }
    }
    /// <summary>
    /// 隐藏栈最后的UI
    /// </summary>
    public void HideStackLastUI()
    {
        if (Stack.Count <= 0) return;
        // Pops and hides the top entry whether or not it is still visible.
        Stack.Pop().Hide();
    }


    /// <summary>
    /// 获取面板
    /// </summary>
    public T GetPanel<T>() where T : BaseUI
    {
        Type type = typeof(T);
        if (ExistUI.TryGetValue(type, out BaseUI ui))
        {
            return ui as T;
        }

        Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
        // A panel never opened is built, then hidden at once; HideUI pops it again because it was
        // just pushed.
        var panel = OpenUI<T>(null);
        HideUI<T>();
        return panel;
    }

    private void OpenUI(BaseUI ui, BaseUIData data = null)
    {
        ui.Open(data);
        Stack.Push(ui);
    }
    private void HideUI(BaseUI ui)
    {
        ui.Hide();
        // Pops only when this panel is on top; otherwise it stays stacked and a later
        // HideStackLastUI hides it again.
        if (Stack.Count > 0 && Stack.Peek() == ui)
        {
            Stack.Pop();
        }
    }
    private void ClearUI(BaseUI ui)
    {
        ui.Clear();
        // Destroys only when the top panel matches by GameObject name, and then forgets it so a
        // later open makes a new one. Otherwise Clear runs and the object remains.
        if (Stack.Count > 0 && Stack.Peek().name == ui.name)
        {
            Stack.Pop();
            Destroy(ui.gameObject);
            ExistUI.Remove(ui.GetType());
        }
    }
}

/// <summary>
/// Selects which UIRoot parent transform a new panel is placed under.
/// </summary>
public enum UILevel
{
    Default,
    Top,
    Middle
}
