/*
 * Hidden tuning panel that opens on the password view and fills its fields from the current level
 * and map. Typing the serialized password reveals the tuning view. Any disable, including the
 * close button, writes the fields that parse back into GameManager and the current MapLevel.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIAdmin : MonoBehaviour
{
	[SerializeField]
	private Button btnClose;
	[Space]
	[SerializeField]
	private GameObject objShowPW;
	[SerializeField]
	private InputField ifPassword;
	[SerializeField]
	private string password;
	[Space]
	[SerializeField]
	private GameObject objShowAdmin;
	[SerializeField]
	private InputField ifForceLevel;
	[SerializeField]
	private Toggle tgOnlyWall;
	[SerializeField]
	private InputField ifSpeedMultiply;
	[SerializeField]
	private InputField ifForceTotalWall;

	private void Awake()
	{
		btnClose.onClick.AddListener(BtnCloseOnClick);
		ifPassword.onValueChanged.AddListener(IfPasswordOnValueChanged);
	}

	private void OnEnable()
	{
		// Every enable starts back at the password view, so the password must be typed again each
		// time.
		objShowPW.SetActive(true);
		objShowAdmin.SetActive(false);
		UpdateUI();
	}

	private void OnDisable()
	{
		SaveData();
	}

	private void BtnCloseOnClick()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The tuning view opens only for the serialized password.
	/// </summary>
	private void IfPasswordOnValueChanged(string value)
	{
		if (value != password) return;
		objShowPW.SetActive(false);
		objShowAdmin.SetActive(true);
	}

	private void UpdateUI()
	{
		ifForceLevel.text = GameManager.Ins.PlayerCurLevel.ToString();
		ifForceTotalWall.text = MapController.Ins.GetCurrentMapLevel().totalWall.ToString();
		// The speed field is a multiplier, not the stored speed, so the default of 1 leaves
		// mapLevel.speed unchanged.
		ifSpeedMultiply.text = "1";
	}

	/// <summary>
	/// A field that doesn't parse leaves its value as it was.
	/// </summary>
	private void SaveData()
	{
		MapLevel mapLevel = MapController.Ins.GetCurrentMapLevel();
		if (int.TryParse(ifForceLevel.text, out int level)) GameManager.Ins.PlayerCurLevel = level;
		if (int.TryParse(ifForceTotalWall.text, out int totalWall)) mapLevel.totalWall = totalWall;
		// Entering 2 on two separate openings leaves speed four times as large. With the invariant
		// culture a comma decimal such as "1,5" fails to parse.
		if (float.TryParse(ifSpeedMultiply.text, NumberStyles.Float, CultureInfo.InvariantCulture, out float speed)) mapLevel.speed *= speed;
	}
}
