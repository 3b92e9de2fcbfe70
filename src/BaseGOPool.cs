/*
 * Recycles instances of one prefab. Get takes an idle instance from a queue, or instantiates a new
 * one, resets its transform under a parent and tracks it as active. Remove moves it back to the
 * idle queue, deactivated and reparented to the pool transform, or destroys it once the idle queue
 * is over capacity. Init must run and a prefab must be set before any Get that has to instantiate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 游戏对象池  基类
/// </summary>
public class BaseGOPool
{

    /// <summary>
    /// Idle, deactivated instances waiting for reuse. This is a non-generic Queue, so entries are
    /// cast back to GameObject when dequeued.
    /// </summary>
    protected Queue m_queue_false;
    /// <summary>
    /// Instances handed out by Get and not yet returned through Remove.
    /// </summary>
    protected List<GameObject> m_queue_true;

    protected int m_maxCount; //容量
    protected GameObject m_prefab;
    protected string m_poolName;
    protected Transform m_trans;//父物体Transform
    protected const int m_defaultMaxCount = 10;// 默认的最大容量


    public BaseGOPool()
    {
        m_maxCount = m_defaultMaxCount;
        m_queue_false = new Queue();
        m_queue_true = new List<GameObject>();
    }

    public GameObject prefab
    {
        set { m_prefab = value; }
    }

    public int maxCount
    {
        set { m_maxCount = value; }
    }

    public virtual void Init(string poolName, Transform trans)
    {
        this.m_poolName = poolName;
        this.m_trans = trans;
    }

    public virtual GameObject Get(Vector3 posint, float lifetime = 1f, Transform parant = null)
    {
        // A negative lifetime returns null without touching either collection.
        if (lifetime < 0) return null;
        GameObject go;
        if (m_queue_false.Count > 0)
            go = m_queue_false.Dequeue() as GameObject;
        else
        {
            go = Object.Instantiate(m_prefab);
            go.SetActive(false);
        }
        // Falls back to the pool's own transform when no parent is given. Position, rotation and
        // scale are then overwritten in the local space of the new parent, so the kept world
        // position does not survive.
        go.transform.SetParent(parant ?? m_trans,true);
        go.transform.localPosition = posint;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        m_queue_true.Add(go);
        go.SetActive(true);
        return go;
    }
    public GameObject Get(Vector3 posint,Transform panret, float lifetime)
    {
        GameObject go = Get(posint, lifetime);
        go.transform.SetParent(panret);
        return go;
    }
    /// <summary>
    /// 回收
    /// </summary>
    public virtual void Remove(GameObject obj)
    {
        if (m_queue_false.Contains(obj)) return;
        m_queue_true.Remove(obj);
        // The capacity check runs before enqueueing, so up to m_maxCount + 1 idle objects are
        // kept. With the default of 10, objects are queued while 0 to 10 are waiting, and the
        // twelfth is destroyed.
        if (m_queue_false.Count > m_maxCount)// 经过计算再回收
        {
            GameObject.Destroy(obj);
            return;
        }
        m_queue_false.Enqueue(obj);
        obj.SetActive(false);
        obj.transform.position = Vector3.zero;
        obj.transform.SetParent(m_trans);
    }

    public virtual void RemoveAll()
    {
        // Works on a copy because Remove deletes from m_queue_true, and a foreach over the list
        // itself would fail when it changes.
        GameObject[] tempArray = new GameObject[m_queue_true.Count];
        m_queue_true.CopyTo(tempArray);
        foreach (GameObject item in tempArray)
        {
            Remove(item);
        }
        tempArray = new GameObject[0];
    }

    public virtual void Destroy()
    {
        foreach (GameObject item in m_queue_false) Object.Destroy(item);
        foreach (GameObject item in m_queue_true) Object.Destroy(item);
        m_queue_true.Clear();
        m_queue_false.Clear();
    }

}
