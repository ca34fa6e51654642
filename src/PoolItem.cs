/*
 * Holds its own transform and game object, which are filled in when the component is reset in the
 * editor.
 */
using UnityEngine;

public class PoolItem : MonoBehaviour
{
    public Transform m_transform;
    public GameObject m_Obj;

    private void Reset()
    {
        m_transform = transform;
        m_Obj = gameObject;
    }
}
