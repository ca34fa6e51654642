using System;
using UnityEngine;

/// <summary>
/// Beside the box animator: the animation's last-frame event calls OnAnimationEnd.
/// </summary>
public class AnimationCallBack : MonoBehaviour
{
    public Action onComplete;

    public void OnAnimationEnd()
    {
        onComplete?.Invoke();
    }
}
