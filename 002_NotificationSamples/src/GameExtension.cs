using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameExtension
{
    public static string FormatMoney(this int value)
    {
        return null;
    }   
    
    public static string FormatPer100(this float value)
    {
        return null;
    }

    /// <summary>
    /// Show and Hide come in MonoBehaviour and GameObject overloads so either kind can call them
    /// directly.
    /// </summary>
    public static void Show(this MonoBehaviour obj)
    {
    }

    public static void Show(this GameObject obj)
    {
    }

    public static void Hide(this MonoBehaviour obj)
    {
    }

    public static void Hide(this GameObject obj)
    {
    }

    /// <summary>
    /// Extension on RectTransform, called as rect.ChangeAnchorPosX(x).
    /// </summary>
    public static void ChangeAnchorPosX(this RectTransform t, float x)
    {
    }

    public static void ChangeAnchorPosY(this RectTransform t, float y)
    {
    }

    public static void ChangeAlpha(this Graphic t, float a)
    {
    }

    /// <summary>
    /// isDontTurnOffFog defaults to false, so callers that omit it get the default behaviour.
    /// </summary>
    public static void PlayUIParticle(this ParticleSystem t, float time, bool isDontTurnOffFog = false)
    {
    }
}
