/*
 * Shows a transient message: the text is set before the object is activated, then one sequence
 * runs for 0.4 seconds plus timeIdle before the object deactivates itself.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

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
		msgTxt.text = msg;
		gameObject.SetActive(true);
		PlayAnimation();
	}

	/// <summary>
	/// Rises from spawnPosY while fading in, stays timeIdle, fades out and hides.
	/// </summary>
	private void PlayAnimation()
	{
		// Without this kill, a previous sequence's completion could deactivate a newer message
		// early.
		seq?.Kill();
		rect.ChangeAnchorPosY(spawnPosY);
		group.alpha = 0;
		seq = DOTween.Sequence();
		seq.Append(group.DOFade(1, 0.2f));
		seq.Join(rect.DOLocalMove(Vector3.zero, 0.2f));
		seq.AppendInterval(timeIdle);
		seq.Append(group.DOFade(0, 0.2f));
		seq.OnComplete(() => gameObject.SetActive(false));
	}
}
