using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WomboText : MonoBehaviour
{
    public Image comboIm;
    public RectTransform comboTrs;
    /// <summary>
    /// comboSprites and comboClips are separate public arrays set in the Inspector.
    /// </summary>
    public Sprite[] comboSprites;
    public AudioClip[] comboClips;
    /// <summary>
    /// One stored DOTween sequence for this component's combo animation.
    /// </summary>
    private Sequence seq;

    public void Open()
    {
    }

    private void Animation1()
    {

    }
    private void Animation2()
    {

    }
    private void Animation3()
    {

    }
    private void Animation4()
    {

    }
    private void Animation5()
    {

    }
}
