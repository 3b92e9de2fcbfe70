/*
 * Wraps a C# object as a java.lang.Runnable proxy, so Java calling run() runs the subclass's
 * Run().
 */
using UnityEngine;

namespace Tencent.GDT
{
    internal abstract class Runnable : AndroidJavaProxy
    {
        internal Runnable() : base("java.lang.Runnable") {
        }
        public abstract void Run();
        public void run()
        {
            Run();
        }
    }
}
