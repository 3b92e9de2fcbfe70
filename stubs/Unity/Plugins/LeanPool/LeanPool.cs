// Stands in for the Lean Pool plug-in (Lean.Pool.LeanPool): Spawn reuses a despawned clone of the
// same prefab or instantiates a new one; Despawn deactivates the clone and keeps it for reuse,
// after a delay counted on simulated time (UnityEngine.Host.OnFrame). Host.OnReset forgets all.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        static readonly Dictionary<GameObject, Stack<GameObject>> despawned = new Dictionary<GameObject, Stack<GameObject>>();
        static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        static readonly List<KeyValuePair<GameObject, float>> delayed = new List<KeyValuePair<GameObject, float>>();

        static LeanPool()
        {
            Host.OnFrame += Tick;
            Host.OnReset += () =>
            {
                despawned.Clear();
                prefabOf.Clear();
                delayed.Clear();
            };
        }

        public static GameObject Spawn(GameObject prefab, Transform parent)
        {
            Stack<GameObject> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                while (free.Count > 0)
                {
                    GameObject clone = free.Pop();
                    if (clone != null)
                    {
                        // A reused clone comes back as a fresh Instantiate(prefab, parent) would.
                        clone.transform.SetParent(parent, false);
                        clone.transform.localPosition = prefab.transform.localPosition;
                        clone.transform.localRotation = prefab.transform.localRotation;
                        clone.transform.localScale = prefab.transform.localScale;
                        clone.SetActive(true);
                        return clone;
                    }
                }
            }
            GameObject made = Object.Instantiate(prefab, parent);
            prefabOf[made] = prefab;
            return made;
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (delay > 0)
            {
                delayed.Add(new KeyValuePair<GameObject, float>(clone, delay));
                return;
            }
            GameObject prefab;
            if (!prefabOf.TryGetValue(clone, out prefab))
            {
                Object.Destroy(clone);
                return;
            }
            clone.SetActive(false);
            Stack<GameObject> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                despawned[prefab] = free = new Stack<GameObject>();
            }
            free.Push(clone);
        }

        static void Tick()
        {
            for (int i = 0; i < delayed.Count; i++)
            {
                float left = delayed[i].Value - Time.deltaTime;
                GameObject clone = delayed[i].Key;
                if (left > 0)
                {
                    delayed[i] = new KeyValuePair<GameObject, float>(clone, left);
                    continue;
                }
                delayed.RemoveAt(i--);
                if (clone != null)
                {
                    Despawn(clone);
                }
            }
        }
    }
}
