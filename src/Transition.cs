using UnityEngine;

/// <summary>
/// On the camera: follows gpTrs at offset while SceneController.followTarget is set.
/// </summary>
public class Transition : MonoBehaviour
{
    public Transform gpTrs;
    [SerializeField] private Vector3 offset;

    private void LateUpdate()
    {
        if (gpTrs == null || !SceneController.Ins.followTarget) return;
        transform.position = gpTrs.position + offset;
    }
}
