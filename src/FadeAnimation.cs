/*
 * Fades a CanvasGroup in from zero alpha each time the object is enabled, then runs and clears the
 * callbacks queued by AddCallBack, so each one fires after only the next completed fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class FadeAnimation : MonoBehaviour
{
    [SerializeField] CanvasGroup group;
    [SerializeField] float fadeTime;

    readonly UnityEvent onFadeComplete = new UnityEvent();

    private void OnValidate()
    {
        if (group == null) group = GetComponent<CanvasGroup>();
    }

    public void AddCallBack(System.Action callBack)
    {
        onFadeComplete.AddListener(() => callBack?.Invoke());
    }

    private void OnEnable()
    {
        // Stops an unfinished fade, whose OnComplete then does not run.
        group.DOKill();
        group.alpha = 0f;
        group.DOFade(1f, fadeTime).OnComplete(() =>
        {
            onFadeComplete?.Invoke();
            onFadeComplete?.RemoveAllListeners();
        });
    }
}
