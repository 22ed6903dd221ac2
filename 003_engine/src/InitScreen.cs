/*
 * Lazily created start-up screen. When ScreenController shows it, Init loads the UIInit interface
 * and opens the loading window with both the message and the progress visible. Release destroys
 * that interface.
 */
using engine.unity;
using UnityEngine;

/// <summary>
/// First screen: shows the loading window while the reference data loads.
/// </summary>
[ScreenParams(BaseGameScreenType.InitScreen)]
public class InitScreen : BaseGameScreen
{
    private static InitScreen _instance;

    public static InitScreen Get
    {
        get { return _instance ?? (_instance = new InitScreen()); }
    }

    private GameObject _initUI;

    public void Show()
    {
        if (IsActive) return;
        // Passes _instance, which Get has already created, so this is meant to be called through
        // Get.
        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        base.Init();
        _initUI = ScreenController.Get.LoadUI("UIInit", true);
        LoadingWindow.Show(new LoadingShowParametre(true, true));
    }

    public override void Release()
    {
        Object.Destroy(_initUI);
    }
}
