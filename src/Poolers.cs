/*
 * Keeps a pool of instances for each prefab, keyed by the prefab object itself. An inactive
 * instance is reused before a new one is created, and items are returned to the pool simply by
 * deactivating them. Instances can be destroyed and dropped from the pool for one prefab or for
 * all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Poolers : Singleton<Poolers>
{
    private Dictionary<GameObject, List<PoolItem>> pool;

    /// <summary>
    /// An inactive item of this prefab from the pool, else a new one; handed back active.
    /// </summary>
    public PoolItem GetObject(GameObject obj)
    {
        // The dictionary is created on first use.
        pool ??= new Dictionary<GameObject, List<PoolItem>>();
        if (!pool.TryGetValue(obj, out List<PoolItem> items))
        {
            pool[obj] = items = new List<PoolItem>();
        }
        // This is a linear scan for the first inactive item.
        PoolItem item = items.Find(i => !i.m_Obj.activeSelf);
        if (item == null)
        {
            // The prefab must carry a PoolItem with m_Obj set, because reuse checks that field.
            item = Instantiate(obj).GetComponent<PoolItem>();
            items.Add(item);
        }
        item.m_Obj.SetActive(true);
        return item;
    }

    public PoolItem GetObject(GameObject obj, Transform parent)
    {
        PoolItem item = GetObject(obj);
        // Passing false keeps local position, rotation and scale rather than world ones.
        item.m_transform.SetParent(parent, false);
        return item;
    }

    public PoolItem GetObject(GameObject obj, Vector3 pos, Quaternion rot)
    {
        PoolItem item = GetObject(obj);
        item.m_transform.position = pos;
        return item;
    }
    public void ClearItem(GameObject obj)
    {
        if (pool == null || !pool.TryGetValue(obj, out List<PoolItem> items)) return;
        // Active items are destroyed as well.
        items.ForEach(item => Destroy(item.m_Obj));
        pool.Remove(obj);
    }
    public void ClearPools()
    {
        if (pool == null) return;
        // The keys are copied because ClearItem removes entries from the dictionary during the
        // loop.
        foreach (GameObject obj in new List<GameObject>(pool.Keys))
        {
            ClearItem(obj);
        }
    }
}
