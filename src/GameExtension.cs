/*
 * Extension helpers for game code. They format numbers for display, show and hide objects, and
 * change single anchor or alpha components. They also play a UI particle for a set time, start an
 * animator state without restarting it, and start an endless back-and-forth move tween.
 */
using System.Globalization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameExtension
{
    public static string FormatMoney(this int value)
    {
        // Example: 2500000 gives "2.5M" and 1500 gives "1.5K". 999999 becomes 999.999 and rounds
        // to "1000K". Negative values fall through to plain digits.
        if (value >= 1000000)
            return (value / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (value >= 1000)
            return (value / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return value.ToString();
    }   
    
    public static string FormatPer100(this float value)
    {
        // Example: 0.456 becomes 45.6, which rounds to "46%".
        return Mathf.RoundToInt(value * 100) + "%";
    }

    public static void Show(this MonoBehaviour obj)
    {
        obj.gameObject.Show();
    }

    public static void Show(this GameObject obj)
    {
        obj.SetActive(true);
    }

    public static void Hide(this MonoBehaviour obj)
    {
        obj.gameObject.Hide();
    }

    public static void Hide(this GameObject obj)
    {
        obj.SetActive(false);
    }

    public static void ChangeAnchorPosX(this RectTransform t, float x)
    {
        t.anchoredPosition = new Vector2(x, t.anchoredPosition.y);
    }

    public static void ChangeAnchorPosY(this RectTransform t, float y)
    {
        t.anchoredPosition = new Vector2(t.anchoredPosition.x, y);
    }

    public static void ChangeAlpha(this Graphic t, float a)
    {
        // Color is a struct, so it is copied, changed and assigned back.
        Color color = t.color;
        color.a = a;
        t.color = color;
    }

    public static void PlayUIParticle(this ParticleSystem t, float time, bool isDontTurnOffFog = false)
    {
        t.gameObject.SetActive(true);
        t.Play();
        // After the delay the particle stops. Its object is hidden too, unless isDontTurnOffFog is
        // set.
        DOVirtual.DelayedCall(time, () =>
        {
            t.Stop();
            if (!isDontTurnOffFog) t.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Plays the state unless it is already the one playing, so it is not restarted.
    /// </summary>
    public static void PlayIfNotInPlace(this Animator animator, int stateHash)
    {
        // Only base layer 0 is checked.
        if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash != stateHash)
            animator.Play(stateHash);
    }

    /// <summary>
    /// Moves from `from` to `to` and back again, over duration each way, until killed.
    /// </summary>
    public static Tween DORepeatableMove(this Transform t, Vector3 to, Vector3 from, float duration, bool isLocal)
    {
        // Any running tweens on this transform are killed first, so a second call replaces the old
        // loop.
        t.DOKill();
        if (isLocal)
        {
            t.localPosition = from;
            // A loop count of -1 with Yoyo repeats forever, jumping to from and heading back
            // toward to.
            return t.DOLocalMove(to, duration).SetLoops(-1, LoopType.Yoyo);
        }
        t.position = from;
        return t.DOMove(to, duration).SetLoops(-1, LoopType.Yoyo);
    }
}
