using UnityEngine;

/// <summary>
/// Single shared hub that holds the game's screens and opens them.
/// </summary>
public class UIController : Singleton<UIController>
{
	public UIGamePlay gamePlay;
	public UIShop shop;
	public UIEndGame endGame;
	public UISetting setting;
	public UIRevive revive;
	public UIRewardPanel rewardPanel;
	/// <summary>
	/// Shared pop-up used for short messages.
	/// </summary>
	public Toast toast;
	public UIAdmin uiAdmin;
	public UITutorial uiTutorial;
	public UIRating uiRating;

	public void OpenShop()
	{
	}

	public void ShowUIGameDefaults()
	{
	}

	public void StartGame()
	{
	}
}
