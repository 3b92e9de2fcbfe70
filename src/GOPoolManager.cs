/*
 * Keeps named object pools under one scene root. CreatGOPool registers a pool with its own child
 * transform, and the other methods look a pool up by name and forward to its Get, Remove or
 * RemoveAll. A name must be created before use: GetGo logs an error for an unknown name, and the
 * other methods silently do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 池管理
/// </summary>
public class GOPoolManager : UnityDoDesSingle<GOPoolManager>
{
    private Transform m_parentTrans;
    private Dictionary<string, BaseGOPool> m_poolDic = new Dictionary<string, BaseGOPool>();

    /// <summary>
    /// Builds the "Pool" root that every pool transform is parented to; OnDestroy relies on it
    /// existing.
    /// </summary>
    private void Awake()
    {
        m_poolDic = new Dictionary<string, BaseGOPool>();
        GameObject go = new GameObject("Pool");
        m_parentTrans = go.transform;
    }
    /// <summary>
    /// 创建游戏对象池
    /// </summary>
    /// <param name="poolname">池名</param>
    /// <returns></returns>
    public T CreatGOPool<T>(string poolname) where T : BaseGOPool, new()
    {
        // Returns the pool already registered under that name without calling Init again. If that
        // pool was created as another type, the as cast yields null.
        if (m_poolDic.ContainsKey(poolname))//有这个池
        {
            return m_poolDic[poolname] as T;
        }
        GameObject go = new GameObject(poolname);
        go.transform.SetParent(m_parentTrans);
        T pool = new T();
        // Init gives the pool its name and transform. The caller still has to assign the prefab
        // before Get can instantiate anything.
        pool.Init(poolname, go.transform);//初始化池对象
        m_poolDic.Add(poolname, pool);
        return pool;
    }


    /// <summary>
    /// 得到对象
    /// </summary>
    /// <param name="poolName">池名字</param>
    /// <param name="position">对象初始化位置</param>
    /// <param name="lifeTime">生命持续时间</param>
    /// <returns></returns>
    public GameObject GetGo(string poolName, Vector3 position, float lifeTime = 1f, Transform parant = null)
    {
        BaseGOPool basePool;
        if (m_poolDic.TryGetValue(poolName, out basePool))
        {
            return basePool.Get(position, lifeTime, parant);
        }
        else
        {
            Debug.LogError("出现错误此对象池为空----" + poolName);
            return null;
        }
    }

    /// <summary>
    /// 生成对象
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="num"></param>
    public void GenerateGo(string poolName, int num = 1)
    {
        BaseGOPool basePool;
        if (m_poolDic.TryGetValue(poolName, out basePool))
        {
            // Prewarms the pool by creating objects and then returning them. RemoveAll also
            // returns any objects of this pool already in use, and capacity still applies: with
            // maxCount 10 and an empty pool, generating 15 keeps 11 idle and destroys 4.
            for (int i = 0; i < num; i++)
            {
                basePool.Get(Vector3.zero);
            }
            basePool.RemoveAll();
        }
    }

    /// <summary>
    /// 回收
    /// </summary>
    /// <param name="poolName">要回收到的池名</param>
    /// <param name="go">对象</param>
    public void RemoveGo(string poolName, GameObject go)
    {
        BaseGOPool basePool;
        if (m_poolDic.TryGetValue(poolName, out basePool))
        {
            basePool.Remove(go);
        }
    }

    public void RemoveAll(string poolName)
    {
        BaseGOPool basePool;
        if (m_poolDic.TryGetValue(poolName, out basePool))
        {
            basePool.RemoveAll();
        }
    }

    /// <summary>
    /// Destroying the root also destroys its children, including every idle pooled object, because
    /// Remove reparents idle objects to their pool transform.
    /// </summary>
    public void OnDestroy()
    {
        m_poolDic.Clear();
        Destroy(m_parentTrans.gameObject);
    }
}
