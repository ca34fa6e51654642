using UnityEngine;

/// <summary>
/// Awake is empty, so the component does nothing on its own.
/// </summary>
public class DontDestroyOnload : MonoBehaviour
{
    private void Awake() {
    }        
}
