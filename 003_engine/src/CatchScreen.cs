using UnityEngine;
using engine.unity;

/// <summary>
/// The catch mini-game: loads "UICatch" and hands it the creature to catch, as GameGoldBarScreen
/// does for the gold bars.
/// </summary>
[ScreenParams(BaseGameScreenType.UI_CATCH)]
public class CatchScreen : BaseGameScreen
{
	private static CatchScreen _instance;

	public static CatchScreen Get
	{
		get { return _instance ?? (_instance = new CatchScreen()); }
	}

	private GameObject _catchUI;
	private UICatchParameters _prms;

	public void Show(UICatchParameters prms)
	{
		if (IsActive) return;

		_prms = prms;
		ScreenController.Get.ShowScreen(_instance);
	}

	public override void Init()
	{
		base.Init();
		ShowUICatch();
	}

	public override void Release()
	{
		DestroyUICatch();
	}

	private void ShowUICatch()
	{
		_catchUI = ScreenController.Get.LoadUI("UICatch", true);
		_catchUI.GetComponent<UICatch>().OnShow(_prms);
	}

	private void DestroyUICatch()
	{
		_catchUI.GetComponent<UICatch>().OnHide();
		Object.Destroy(_catchUI);
	}
}
