using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Object pools by prefab path. The manager lives in the scene, so its pools go with it.
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
        private static ResourceManager instance;

        public static ResourceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("ResourceManager").AddComponent<ResourceManager>();
                }
                return instance;
            }
        }

        private class Pool
        {
            public GameObject prefab;
            public System.Type componentType;
            public PoolInflationType inflationType;
            public int count;
            public Stack<GameObject> free = new Stack<GameObject>();
        }

        private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

        /// <summary>
        /// Takes an object of the prefab at prefabPath (null when there is none). A new pool makes
        /// autoCreate objects (at least one); an empty pool grows by one, or doubles when
        /// doubleInflation. componentType (a PoolObject) is added where the prefab lacks it.
        /// </summary>
        public GameObject GetObjectFromPool(string prefabPath, bool autoActive = true, int autoCreate = 0, System.Type componentType = null, bool doubleInflation = false)
        {
            Pool pool;
            if (!pools.TryGetValue(prefabPath, out pool))
            {
                GameObject prefab = Resources.Load(prefabPath) as GameObject;
                if (prefab == null)
                {
                    return null;
                }
                pool = new Pool();
                pool.prefab = prefab;
                pool.componentType = componentType ?? typeof(PoolObject);
                pool.inflationType = doubleInflation ? PoolInflationType.DOUBLE : PoolInflationType.INCREMENT;
                pools.Add(prefabPath, pool);
                Inflate(prefabPath, pool, Mathf.Max(autoCreate, 1));
            }
            if (pool.free.Count == 0)
            {
                Inflate(prefabPath, pool, pool.inflationType == PoolInflationType.DOUBLE ? pool.count : 1);
            }
            GameObject go = pool.free.Pop();
            go.transform.SetParent(null);
            go.GetComponent<PoolObject>().isPooled = false;
            go.SetActive(autoActive);
            return go;
        }

        private void Inflate(string prefabPath, Pool pool, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                GameObject go = Instantiate(pool.prefab);
                go.SetActive(false);
                go.transform.SetParent(transform);
                PoolObject poolObject = (PoolObject)go.GetComponent(pool.componentType);
                if (poolObject == null)
                {
                    poolObject = (PoolObject)go.AddComponent(pool.componentType);
                }
                poolObject.poolName = prefabPath;
                poolObject.isPooled = true;
                poolObject.InitOnce();
                pool.free.Push(go);
                pool.count++;
            }
        }

        /// <summary>
        /// Deactivates the object and keeps it for reuse; one whose pool was cleared is destroyed.
        /// </summary>
        public void ReturnObjectToPool(GameObject go)
        {
            PoolObject poolObject = go.GetComponent<PoolObject>();
            Pool pool;
            if (!pools.TryGetValue(poolObject.poolName, out pool))
            {
                Destroy(go);
                return;
            }
            if (poolObject.isPooled)
            {
                return;
            }
            poolObject.isPooled = true;
            go.SetActive(false);
            go.transform.SetParent(transform);
            pool.free.Push(go);
        }

        public void ClearPool()
        {
            foreach (Pool pool in pools.Values)
            {
                foreach (GameObject go in pool.free)
                {
                    Destroy(go);
                }
            }
            pools.Clear();
        }
    }
}
