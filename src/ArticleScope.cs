//物品范围类
using UnityEngine;
[System.Serializable]
public struct ArticleScope
{
    public float startScope;//时间范围基于时间
    public float endScope;

    //构造函数
    public ArticleScope(float startScope,float endScope)
    {
        this.endScope = endScope;
        this.startScope = startScope;
    }
    /// <summary>
    /// Makes a one-point range, so Contain is true only for that value and Range returns it.
    /// </summary>
    public ArticleScope(float Scope)
    {
        endScope = Scope;
        startScope = Scope;
    }
    //是否包含
    public bool Contain(float num)
    {
        // Both ends are inclusive. If startScope exceeds endScope nothing passes; for example,
        // start 5 and end 2 rejects 3.
        if (num <= endScope && num >= startScope)
            return true;
        else
            return false;
    }

    //获取范围内随机数
    public float Range()
    {
        Debug.Log(string.Format("startScope{0}endScope{1}", startScope, endScope));
        // Orders the ends first, so a reversed scope such as start 5, end 2 still draws between 2
        // and 5.
        return Random.Range(startScope >= endScope ? endScope : startScope, startScope >= endScope ? startScope : endScope);                 
    }

  
}
