/*
 * Validates a nickname typed into an input. When the text is empty or has any listed forbidden
 * character, it shows a localized error and disables the OK button. A create click with no error
 * shown starts user data with that nickname and opens the map screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPers : MonoBehaviour
{
	public UIInput input;
	public UILabel error;
	public UIButton okBtn;

	public static readonly HashSet<char> InvalidSymbols = new HashSet<char>
	{
		'\'',
		';',
		'\\',
		'|',
		'/',
		'"',
		'№',
		'"',
		' ',
	};

	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		// This default passes validation, so the button starts enabled.
		input.value = "Player";
		SetError(string.Empty);
	}

	public void OnChangeInput()
	{
		if (input.value.Length == 0)
		{
			SetError(LocalizationManager.GetTranslate("window.pers.error.nick_empty"));
			return;
		}

		var symbols = input.value.ToCharArray();
		foreach (var symbol in symbols)
			if (InvalidSymbols.Contains(symbol))
			{
				SetError(LocalizationManager.GetTranslate("window.pers.error.symbols"));
				return;
			}

		SetError(string.Empty);
	}

	private void SetError(string text)
	{
		error.text = text;
		okBtn.isEnabled = text.Equals(string.Empty);
	}

	public void OnCreateButtonClick()
	{
		if(error.text.Equals(string.Empty))
		{
			UserController.Get.InitUserData(input.value);
			MapScreen.Get.Show();
		}
	}
}
