/*
 * Screen wrapper for the gold bar mini game: Show stores parameters and shows the singleton
 * screen, Init loads the UIGoldBar prefab and hands it those parameters, and Release calls OnHide
 * before destroying it.
 */
using UnityEngine;
using engine.unity;


[ScreenParams(BaseGameScreenType.UI_GOLDBAR)]
public class GameGoldBarScreen : BaseGameScreen
{
	private static GameGoldBarScreen _instance;
	
	public static GameGoldBarScreen Get
	{
		get {return _instance??(_instance = new GameGoldBarScreen());}
	}

	//======================================
	private GameObject _goldBarUI;
	private UIGoldBarParameters _prms;
	//======================================
	
	public void Show(UIGoldBarParameters prms)
	{
	    // Unlike the fight screen, a call while active is ignored entirely, including its
	    // parameters.
	    if (IsActive) return;

		_prms = prms;
	    ScreenController.Get.ShowScreen(_instance);
	}

	public override void Init()
	{
		base.Init();
		ShowGoldBarUI();
    }

	public override void Release()
	{
		DestroyGoldBarUI();
	}

	private void ShowGoldBarUI()
	{
		_goldBarUI = ScreenController.Get.LoadUI("UIGoldBar", true);
		UIGoldBar uiGoldBar = _goldBarUI.GetComponent<UIGoldBar>();
		uiGoldBar.OnShow(_prms);
	}
	
	private void DestroyGoldBarUI()
	{
		UIGoldBar uiGoldBar = _goldBarUI.GetComponent<UIGoldBar>();
		uiGoldBar.OnHide();
		Object.Destroy(_goldBarUI);
	}
}
