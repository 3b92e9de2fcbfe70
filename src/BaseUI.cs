/*
 * Base for UI panels: Open and Hide only switch the GameObject on and off, while Init and Clear
 * are empty hooks for subclasses.
 */
using UnityEngine;

public abstract class BaseUI : MonoBehaviour
{
    public virtual string UIPrefabName { get { return null; } }//UI 预制体的名字
    public virtual string UIDescribe { get { return null; } }//UI描述

    public virtual void Init() { }


    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    public virtual void Open(BaseUIData data = null)
    {
        gameObject.SetActive(true);
    }
    public virtual void Clear() { }
}
