/*
 * Holds references to the game's panels and routes open and close requests by UIID to them. On
 * scene start it builds the map for the saved level, resets the HUD, and waits for one mouse-down
 * before StartGame starts the gameplay UI and resumes the map.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIController : Singleton<UIController>
{
	public UIGamePlay gamePlay;
	public UIShop shop;
	public UIEndGame endGame;
	public UISetting setting;
	public UIRevive revive;
	public UIRewardPanel rewardPanel;
	public Toast toast;
	public UIAdmin uiAdmin;
	public UITutorial uiTutorial;
	public UIRating uiRating;

	/// <summary>
	/// The main scene starts here: the map of the saved level, the HUD defaults, and the first
	/// touch starts the level.
	/// </summary>
	private void Start()
	{
		MapController.Ins.InitMap(GameManager.Ins.PlayerCurLevel);
		ShowUIGameDefaults();
		InputController.doMouseDown += OnFirstTouch;
	}

	private void OnDestroy()
	{
		InputController.doMouseDown -= OnFirstTouch;
	}

	private void OnFirstTouch(Vector3 point)
	{
		// Unsubscribing at once stops later touches from restarting the game; OnDestroy covers the
		// case where no touch ever arrived.
		InputController.doMouseDown -= OnFirstTouch;
		StartGame();
	}

	public void OpenShop()
	{
		AnalyticUtils.LogEvent(EventName.MAIN_CLICK_SHOP);
		shop.Show();
	}

	/// <summary>
	/// Each level icon holds a zero-based level number: the one before, the current one, the next.
	/// </summary>
	public void ShowUIGameDefaults()
	{
		gamePlay.SetDefaults();
		gamePlay.swipeToPlayGo.SetActive(true);
		gamePlay.gameProgressIm.transform.parent.gameObject.SetActive(false);
		int level = GameManager.Ins.PlayerCurLevel;
		for (int i = 0; i < gamePlay.progressLevelIms.Length; i++)
		{
			// With PlayerCurLevel 5 and three icons the labels read 3, 4 and 5; GetChild(1)
			// requires each icon to have at least two children.
			gamePlay.progressLevelIms[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = (level - 2 + i).ToString();
		}
	}

	public void StartGame()
	{
		gamePlay.StartGame();
		MapController.Ins.ContinueMap();
		AnalyticUtils.LogEvent(EventName.PLAY_LEVEL, new Dictionary<string, object> { { TrackName.Level, GameManager.Ins.PlayerCurLevel } });
	}

	public void OpenUI(UIID id)
	{
		switch (id)
		{
			case UIID.SkinPopup:
				OpenShop();
				break;
			case UIID.Setting:
				setting.Show();
				break;
			case UIID.Revive:
				revive.Show();
				revive.Open();
				break;
			case UIID.RewardPanel:
				rewardPanel.Show();
				break;
			case UIID.Victory:
				// Progress is capped at 1, e.g. 0.8 plus a fillRewardBox of 0.3 stores 1, and a
				// full bar is what makes UIEndGame offer the box.
				GameManager.Ins.PlayerRewardProgress = Mathf.Min(1, GameManager.Ins.PlayerRewardProgress + MapController.Ins.GetCurrentMapLevel().fillRewardBox);
				endGame.Show();
				endGame.Open(true, rewardPanel.BaseRewardValue, GameManager.Ins.PlayerRewardProgress);
				break;
			case UIID.Resurrection:
				endGame.Show();
				endGame.Open(false, 0, GameManager.Ins.PlayerRewardProgress);
				break;
		}
	}

	public void CloseUI(UIID id)
	{
		switch (id)
		{
			case UIID.SkinPopup:
				shop.Hide();
				break;
			case UIID.Setting:
				setting.Hide();
				break;
			case UIID.Revive:
				revive.Hide();
				break;
			case UIID.RewardPanel:
				rewardPanel.Hide();
				break;
			// Victory and Resurrection both land here, since both are shown through endGame.
			default:
				endGame.Hide();
				break;
		}
	}
}
