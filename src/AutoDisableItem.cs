/*
 * Hides its object timeExist seconds after each activation, so the pool can hand the object out
 * again.
 */
using UnityEngine;

public class AutoDisableItem : PoolItem
{
    public float timeExist;

    private void OnEnable()
    {
        Invoke(nameof(Disable), timeExist);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }
}
