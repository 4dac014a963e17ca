// Stand-in for PathologicalGames' PoolManager: a SpawnPool (set up by the host as a scene would) registers itself by
// poolName; Spawn reuses a despawned instance of the prefab or instantiates one under the pool; Despawn deactivates it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
        static PoolManager() { Engine.ResetHooks += () => Pools.Clear(); }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public readonly List<Transform> spawned = new List<Transform>();
        public readonly List<Transform> despawned = new List<Transform>();
        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        void Awake()
        {
            if (poolName == "") poolName = name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool p;
            if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(Transform prefab)
        {
            PrefabPool pool;
            if (!prefabPools.TryGetValue(prefab.name, out pool))
            {
                pool = new PrefabPool(prefab);
                prefabPools[prefab.name] = pool;
            }
            pool.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = Instantiate(prefab, transform);
                // Instances keep the prefab's bare name here; PoolManager appends a running
                // three-digit count to each.
                inst.name = prefab.name;
                if (!inst.gameObject.activeSelf) inst.gameObject.SetActive(true);
            }
            pool.spawned.Add(inst);
            return inst;
        }

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }

        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (!pool.spawned.Remove(instance)) continue;
                pool.despawned.Add(instance);
                instance.gameObject.SetActive(false);
                if (instance.parent != transform) instance.SetParent(transform, false);
                return;
            }
            Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned here");
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values) if (pool.spawned.Contains(instance)) return true;
            return false;
        }
    }
}
