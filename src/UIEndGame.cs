/*
 * Runs the end-of-level screen. Open shows the win or lose layout; on a win it tweens the reward
 * bar from the last shown progress to the new one, then OnAnimationComplete picks which buttons
 * appear. Opening the box by ticket, by ad or with the level 3 button plays an Animator state
 * whose end reaches OnCompleteAnimationFx through callBack, which grants a skin and resets
 * progress. Retry reloads the lobby scene at the same level; no thanks advances the level first.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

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
	public float timeFillProgress;
	public int rewardBonusCoinValue;
	public AnimationCallBack callBack;
	private bool _isCanReward;
	private Sequence _rewardSeq;
	private int _rewardValue;
	private float _cachePlayerProgress;
	private bool _isAppPause;

	private void Start()
	{
		rewardBonusBtn.onClick.AddListener(RewardBonus);
		noThanksBtn.onClick.AddListener(SkipOpenBox);
		retryBtn.onClick.AddListener(RetryLevel);
		openBoxByTicketOrAdsBtn.onClick.AddListener(OpenBox);
		level3OpenBoxBtn.onClick.AddListener(level3OpenBoxBtnOnClick);
		// Assignment replaces any earlier onComplete handler rather than adding one.
		callBack.onComplete = OnCompleteAnimationFx;
	}

	/// <summary>
	/// A free ticket opens the box while one is left, else a watched ad does.
	/// </summary>
	private void OpenBox()
	{
		AnalyticUtils.LogEvent(EventName.WIN_PRESS_UNLOCK);
		// The button hides before the ad so it can't be pressed twice; a failed or skipped ad
		// shows it again.
		openBoxByTicketOrAdsBtn.gameObject.SetActive(false);
		if (GameManager.Ins.FreeTicketCount > 0)
		{
			GameManager.Ins.FreeTicketCount--;
			PlayAnimOpenBox();
			return;
		}
		AdsManager.Ins.Video("OpenBox", isDone =>
		{
			if (isDone) PlayAnimOpenBox();
			else openBoxByTicketOrAdsBtn.gameObject.SetActive(true);
		});
	}

	private void level3OpenBoxBtnOnClick()
	{
		level3OpenBoxBtn.gameObject.SetActive(false);
		level3Tutorial.SetActive(false);
		PlayAnimOpenBox();
	}

	/// <summary>
	/// The box animation's end calls OnCompleteAnimationFx through the AnimationCallBack.
	/// </summary>
	private void PlayAnimOpenBox()
	{
		rewardFx.SetActive(true);
		callBack.GetComponent<Animator>().Play("OpenBox");
	}

	private void RetryLevel()
	{
		AnalyticUtils.LogEvent(EventName.CLICK_RETRY);
		ReloadMainScene();
	}

	/// <summary>
	/// No thanks, and continue once the box is open, go to the next level.
	/// </summary>
	private void SkipOpenBox()
	{
		AnalyticUtils.LogEvent(EventName.WIN_GOLD_PRESS_CLOSE);
		GameManager.Ins.PlayerCurLevel++;
		ReloadMainScene();
	}

	private void ReloadMainScene()
	{
		GameScense.LOBBY.DeferredLoad(0, true, (value, isComplete) =>
		{
			if (isComplete) GameManager.Ins.HideLoading(0);
		});
	}

	private void RewardBonus()
	{
		AnalyticUtils.LogEvent(EventName.AD_WIN_GOLD);
		rewardBonusBtn.gameObject.SetActive(false);
		AdsManager.Ins.Video("RewardBonus", isDone =>
		{
			if (!isDone) return;
			// The grant and text update wait until OnApplicationPause reports a resume, so a
			// reward callback arriving while paused is applied on return.
			StartCoroutine(WaitUntilAppUnPause(() =>
			{
				GameManager.Ins.PlayerCoin += rewardBonusCoinValue;
				// The shown total is the base reward plus the bonus, e.g. 100 and 50 show 150;
				// only the bonus is added to PlayerCoin here.
				rewardTxt.text = (_rewardValue + rewardBonusCoinValue).FormatMoney();
			}));
		});
	}

	public void Open(bool isWin, int rewardValue, float progress)
	{
		_rewardValue = rewardValue;
		_isCanReward = isWin;
		group.alpha = 0;
		group.DOFade(1, 0.3f);
		winUi.SetActive(isWin);
		loseUI.SetActive(!isWin);
		retryBtn.gameObject.SetActive(!isWin);
		rewardBonusBtn.gameObject.SetActive(false);
		noThanksBtn.gameObject.SetActive(false);
		openBoxByTicketOrAdsBtn.gameObject.SetActive(false);
		level3OpenBoxBtn.gameObject.SetActive(false);
		level3Tutorial.SetActive(false);
		rewardTxt.text = rewardValue.FormatMoney();
		// The lose path returns before any tween, so OnAnimationComplete never runs and only retry
		// is shown.
		if (!isWin)
		{
			AnalyticUtils.LogEvent(EventName.SHOW_RETRY);
			return;
		}

		// Killing the previous reward tween keeps an older OnAnimationComplete from enabling
		// buttons after a newer Open.
		_rewardSeq?.Kill();
		_rewardSeq = DOTween.Sequence().Append(DOVirtual.Float(_cachePlayerProgress, progress, timeFillProgress, value =>
		{
			progressIm.fillAmount = value;
			progressTxt.text = value.FormatPer100();
		})).OnComplete(() => OnAnimationComplete(rewardValue, progress));
		// Caching the target makes the next win's bar start where this one ended; it's set back to
		// 0 after a box opens.
		_cachePlayerProgress = progress;
	}

	/// <summary>
	/// A full box can be opened (free on level 3), else the bonus and no-thanks buttons show.
	/// </summary>
	private void OnAnimationComplete(int rewardValue, float progress)
	{
		// For example, progress 0.6 shows bonus and no-thanks, while exactly 1 goes to the box
		// branches.
		if (progress < 1)
		{
			rewardBonusBtn.gameObject.SetActive(_isCanReward);
			noThanksBtn.gameObject.SetActive(true);
		}
		else if (GameManager.Ins.PlayerCurLevel == 3)
		{
			level3OpenBoxBtn.gameObject.SetActive(true);
			ShowLevel3Tutorial();
		}
		else
		{
			bool hasTicket = GameManager.Ins.FreeTicketCount > 0;
			freeTicketIm.SetActive(hasTicket);
			adsIm.SetActive(!hasTicket);
			openBoxByTicketOrAdsBtn.gameObject.SetActive(true);
		}
	}

	private void ShowLevel3Tutorial()
	{
		level3Tutorial.SetActive(true);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		_isAppPause = pauseStatus;
	}

	private IEnumerator WaitUntilAppUnPause(Action callback)
	{
		while (_isAppPause)
		{
			// Checks once per frame.
			yield return null;
		}
		callback?.Invoke();
	}

	/// <summary>
	/// The opened box unlocks a random locked skin and equips it; the box starts empty again.
	/// </summary>
	public void OnCompleteAnimationFx()
	{
		var lockedSkins = UIController.Ins.shop.GetLockedSkins();
		// With every skin unlocked the box grants nothing, but progress still resets.
		if (lockedSkins.Count > 0)
		{
			int skin = lockedSkins[UnityEngine.Random.Range(0, lockedSkins.Count)];
			var unlocks = GameManager.Ins.PlayerUnlockSkins;
			unlocks.Add(skin);
			// Reassigning the list passes the change through the PlayerUnlockSkins setter.
			GameManager.Ins.PlayerUnlockSkins = unlocks;
			GameManager.Ins.PlayerEquipSkinIndex = skin;
		}
		GameManager.Ins.PlayerRewardProgress = 0;
		_cachePlayerProgress = 0;
		rewardFx.SetActive(false);
		winFx.Play();
		noThanksBtn.gameObject.SetActive(true);
	}
}
