/*
 * Once at start, sets a CanvasScaler to match height on screens wider than the base aspect and to
 * match width otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiResolution : MonoBehaviour
{
    public CanvasScaler scaler;
    public float baseWidth;
    public float baseHeight;

    void OnValidate()
    {
        if (scaler == null) scaler = GetComponent<CanvasScaler>();
    }

    void Start()
    {
        if (baseHeight <= 0f || Screen.height <= 0)
        {
            return;
        }
        float baseRatio = baseWidth / baseHeight;
        float currentRatio = (float)Screen.width / Screen.height;
        // E.g. a 1080x1920 base (0.5625) on a 1440x2560 screen gives an equal ratio, so width is
        // matched.
        scaler.matchWidthOrHeight = currentRatio > baseRatio ? 1f : 0f;
    }
}
