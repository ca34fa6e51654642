using UnityEngine;

/// <summary>
/// Keeps its GameObject across scene loads.
/// </summary>
public class DontDestroyOnload : MonoBehaviour
{
    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }        
}
