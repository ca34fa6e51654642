/*
 * Spins the object about its local Z axis at speed degrees per second.
 */
using UnityEngine;

public class LoopRotateObject : MonoBehaviour
{
    Transform t;
    public float speed;

    void Start()
    {
        t = transform;
    }

    void Update()
    {
        t.Rotate(Vector3.forward, speed * Time.deltaTime);
    }
}
