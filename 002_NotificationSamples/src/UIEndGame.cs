using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-level screen with win or lose views, progress fill, reward box and bonus or retry
/// options.
/// </summary>
public class UIEndGame : MonoBehaviour
{
	public CanvasGroup group;
	public GameObject winUi;
	public GameObject loseUI;
	public Image progressIm;
	public TextMeshProUGUI rewardTxt;
	public TextMeshProUGUI progressTxt;
	public Button rewardBonusBtn;
	public Button noThanksBtn;
	public Button retryBtn;
	public Button openBoxByTicketOrAdsBtn;
	public Button level3OpenBoxBtn;
	public GameObject adsIm;
	public GameObject freeTicketIm;
	public GameObject rewardFx;
	public ParticleSystem winFx;
	public GameObject level3Tutorial;
	/// <summary>
	/// Duration of the progress bar fill.
	/// </summary>
	public float timeFillProgress;
	public int rewardBonusCoinValue;
	public AnimationCallBack callBack;
	/// <summary>
	/// Set while a reward can still be claimed.
	/// </summary>
	private bool _isCanReward;
	private Sequence _rewardSeq;
	private int _rewardValue;
	private float _cachePlayerProgress;
	/// <summary>
	/// Set by OnApplicationPause so WaitUntilAppUnPause can wait for the app to resume.
	/// </summary>
	private bool _isAppPause;

	private void Start()
	{
	}

	private void OpenBox()
	{
	}

	private void level3OpenBoxBtnOnClick()
	{
	}

	private void PlayAnimOpenBox()
	{
	}

	private void RetryLevel()
	{
	}

	private void SkipOpenBox()
	{
	}

	private void RewardBonus()
	{
	}

	/// <summary>
	/// progress sets the progress bar and text.
	/// </summary>
	public void Open(bool isWin, int rewardValue, float progress)
	{
	}

	private void OnAnimationComplete(int rewardValue, float progress)
	{
	}

	private void ShowLevel3Tutorial()
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
	}

	private IEnumerator WaitUntilAppUnPause(Action callback)
	{
		return null;
	}

	public void OnCompleteAnimationFx()
	{
	}
}
