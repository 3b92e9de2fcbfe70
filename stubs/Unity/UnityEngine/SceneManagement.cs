// Stand-in for UnityEngine.SceneManagement: a scene is a builder that the start registers by build index and
// name; loading destroys the old scene's objects (but DontDestroyOnLoad ones) at the next frame and runs the builder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{

    public static class SceneManager
    {
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static readonly List<(Scene scene, AsyncOperation op)> pending = new List<(Scene, AsyncOperation)>();

        /// <summary>The start registers each scene's builder, which creates its root objects.</summary>
        public static void Register(int buildIndex, string name, Action build) => scenes.Add((buildIndex, name, build));

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Queue(scenes.FirstOrDefault(s => s.index == sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(scenes.FirstOrDefault(s => s.name == sceneName));

        static AsyncOperation Queue((int index, string name, Action build) s)
        {
            var op = new AsyncOperation();
            if (s.build == null)
            {
                Debug.LogError("Scene couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            pending.Add((new Scene { name = s.name, buildIndex = s.index }, op));
            return op;
        }

        /// <summary>At the start of a frame: a loaded scene switches in once its activation is allowed.</summary>
        internal static void Process()
        {
            foreach (var p in pending.ToArray())
            {
                p.op.progress = 0.9f;
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                foreach (var r in GameObject.roots.ToArray())
                    if (!r.gameObject.dontDestroy) Object.DestroyImmediate(r.gameObject);
                Debug.Log("scene " + p.scene.name + " (" + p.scene.buildIndex + ")");
                Messages.deferred = new List<MonoBehaviour>();
                try { scenes.First(s => s.index == p.scene.buildIndex).build(); }
                finally
                {
                    var woken = Messages.deferred;
                    Messages.deferred = null;
                    foreach (var mb in woken)
                        if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Messages.Wake(mb);
                }
                p.op.Complete();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending.Clear();
        }
    }
}
