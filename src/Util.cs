/*
 * Two lazy singleton bases: one for MonoBehaviour components bound to a GameObject named after the
 * type, and one for plain classes created with new.
 */
using UnityEngine;

/// <summary>
/// 与泛型类静态构造函数结合使用的单例基类
/// </summary>
public abstract class UnityDoDesSingle<T> :MonoBehaviour where T : Component
{
    private static T _ins;

    /// <summary>
    /// Unity's bool check on objects treats a destroyed component as false, so a destroyed instance
    /// is looked up again.
    /// </summary>
    public static T Get => _ins ? _ins : _ins=Instance;

    /// <summary>
    /// 获取单例
    /// </summary>
    private static T Instance
    {
            get
            {

                    // The GameObject is found by the type's name, and only a newly created one is
                    // marked DontDestroyOnLoad.
                    var obj = GameObject.Find(typeof(T).Name);
                    if (obj == null)
                    {
                        obj = new GameObject
                        {
                            name = typeof(T).Name
                        };
                        _ins = obj.AddComponent<T>();
                        Object.DontDestroyOnLoad(obj);
                    }
                    else
                    {
                        _ins = obj.GetComponent<T>();
                    }

                return _ins;
            }
    }

}



/// <summary>
/// 自动加载的类基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class ClassSingle<T> where T : new()
{
   static T _get;
    public static T Get {

        get
        {
            // Created on first access and kept in the static field from then on.
            if (_get==null)
            {
                _get = new T();
            }
            return _get;
        }
    
    }

}
