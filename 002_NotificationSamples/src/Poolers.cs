using System.Collections.Generic;
using UnityEngine;

public class Poolers : Singleton<Poolers>
{
    /// <summary>
    /// Keyed by the source GameObject, with one list of PoolItem per key.
    /// </summary>
    private Dictionary<GameObject, List<PoolItem>> pool;

    public PoolItem GetObject(GameObject obj)
    {
        return null;
    }

    public PoolItem GetObject(GameObject obj, Transform parent)
    {
        return null;
    }

    /// <summary>
    /// Overload taking a world position and rotation.
    /// </summary>
    public PoolItem GetObject(GameObject obj, Vector3 pos, Quaternion rot)
    {
        return null;
    }
    public void ClearItem(GameObject obj)
    {
    }
    public void ClearPools()
    {
    }
}
