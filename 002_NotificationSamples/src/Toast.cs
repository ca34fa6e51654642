using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Short pop-up message; text, fade group and rect are assigned in the Inspector.
/// </summary>
public class Toast : MonoBehaviour
{
	public TextMeshProUGUI msgTxt;
	public CanvasGroup group;
	public RectTransform rect;
	public float timeIdle;
	public float spawnPosY;
	private Sequence seq;

	public void Show(string msg)
	{
	}

	private void PlayAnimation()
	{
	}
}
