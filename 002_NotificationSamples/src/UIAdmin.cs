using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test panel for tuning levels and speed; the tuning fields stay behind a password view until it
/// is passed.
/// </summary>
public class UIAdmin : MonoBehaviour
{
	[SerializeField]
	private Button btnClose;
	[Space]
	[SerializeField]
	private GameObject objShowPW;
	[SerializeField]
	private InputField ifPassword;
	[Space]
	[SerializeField]
	private GameObject objShowAdmin;
	[SerializeField]
	private InputField ifForceLevel;
	[SerializeField]
	private Toggle tgOnlyWall;
	/// <summary>
	/// Typed in as text, so it must be parsed before use as a number.
	/// </summary>
	[SerializeField]
	private InputField ifSpeedMultiply;
	[SerializeField]
	private InputField ifForceTotalWall;

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void BtnCloseOnClick()
	{
	}

	private void IfPasswordOValueChanged(string value)
	{
	}

	private void UpdateUI()
	{
	}

	private void SaveData()
	{
	}
}
