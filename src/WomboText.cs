/*
 * Shows a combo image. It picks a random sprite with its matching sound, plays one of five entry
 * animations in a DOTween sequence, holds for half a second and then hides the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WomboText : MonoBehaviour
{
    public Image comboIm;
    public RectTransform comboTrs;
    public Sprite[] comboSprites;
    public AudioClip[] comboClips;
    private Sequence seq;

    /// <summary>
    /// A random combo sprite with its sound, shown with one of the five animations, then hidden.
    /// </summary>
    public void Open()
    {
        // The same index selects both the sprite and the clip, so comboClips needs at least as
        // many entries as comboSprites.
        int index = Random.Range(0, comboSprites.Length);
        comboIm.sprite = comboSprites[index];
        SoundManager.Ins.PlayEffectSound(comboClips[index]);
        gameObject.SetActive(true);
        // Any sequence still running is killed, so calling Open again restarts the animation
        // instead of stacking a second one.
        seq?.Kill();
        // Scale and position are reset first, because each animation starts from its own offset.
        comboTrs.localScale = Vector3.one;
        comboTrs.localPosition = Vector3.zero;
        seq = DOTween.Sequence();
        // The integer range excludes 5, so results run from 0 to 4, and 4 falls to the default
        // case.
        switch (Random.Range(0, 5))
        {
            case 0: Animation1(); break;
            case 1: Animation2(); break;
            case 2: Animation3(); break;
            case 3: Animation4(); break;
            default: Animation5(); break;
        }
        // The hold is added after the entry tween. For example, Animation1 takes 0.25 s, so the
        // image hides about 0.75 s after Open.
        seq.AppendInterval(0.5f).OnComplete(() => gameObject.SetActive(false));
    }

    private void Animation1()
    {
        comboTrs.localScale = Vector3.zero;
        // The image grows from zero to 1.2 in 0.15 s, then settles to 1 in 0.1 s.
        seq.Append(comboTrs.DOScale(Vector3.one * 1.2f, 0.15f)).Append(comboTrs.DOScale(Vector3.one, 0.1f));
    }
    private void Animation2()
    {
        comboTrs.localPosition = new Vector3(-300, 0, 0);
        // The image slides in from 300 units to the left.
        seq.Append(comboTrs.DOLocalMove(Vector3.zero, 0.2f));
    }
    private void Animation3()
    {
        comboTrs.localPosition = new Vector3(300, 0, 0);
        // The image slides in from 300 units to the right.
        seq.Append(comboTrs.DOLocalMove(Vector3.zero, 0.2f));
    }
    private void Animation4()
    {
        comboTrs.localPosition = new Vector3(0, -200, 0);
        // The image rises from 200 units below.
        seq.Append(comboTrs.DOLocalMove(Vector3.zero, 0.2f));
    }
    private void Animation5()
    {
        comboTrs.localScale = Vector3.one * 2;
        // The image starts at double size and shrinks to normal.
        seq.Append(comboTrs.DOScale(Vector3.one, 0.2f));
    }
}
