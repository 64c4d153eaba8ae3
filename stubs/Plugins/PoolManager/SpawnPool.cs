// Stand-in for PoolManager's SpawnPool (PathologicalGames.SpawnPool): a component that keeps copies of prefabs,
// hands out a despawned copy before making a new one, and keeps despawned copies inactive for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The name in PoolManager.Pools; when empty, the game object's name without "(Clone)".</summary>
        public string poolName = "";

        readonly Dictionary<Transform, GameObject> spawnedPrefabs = new Dictionary<Transform, GameObject>();
        readonly Dictionary<Transform, GameObject> despawnedPrefabs = new Dictionary<Transform, GameObject>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
                poolName = gameObject.name.Replace("(Clone)", "");
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && ReferenceEquals(registered, this))
                PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(GameObject prefab)
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation, transform);
        }

        public Transform Spawn(GameObject prefab, Transform parent)
        {
            return Spawn(prefab, prefab.transform.position, prefab.transform.rotation, parent);
        }

        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab, position, rotation, transform);
        }

        /// <summary>A despawned copy of the prefab if there is one, else a new copy, placed and activated.</summary>
        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform instance = null;
            foreach (KeyValuePair<Transform, GameObject> despawned in despawnedPrefabs)
                if (despawned.Value == prefab && despawned.Key != null)
                {
                    instance = despawned.Key;
                    break;
                }
            if (instance != null)
                despawnedPrefabs.Remove(instance);
            else
                instance = ((GameObject)Instantiate(prefab)).transform;
            instance.SetParent(parent);
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            spawnedPrefabs[instance] = prefab;
            return instance;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, transform);
        }

        /// <summary>Deactivates a copy this pool spawned and keeps it, under parent, for the next Spawn of its prefab.</summary>
        public void Despawn(Transform instance, Transform parent)
        {
            GameObject prefab;
            if (!spawnedPrefabs.TryGetValue(instance, out prefab))
                return;
            spawnedPrefabs.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent);
            despawnedPrefabs[instance] = prefab;
        }

        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawnedPrefabs.ContainsKey(instance);
        }
    }
}
