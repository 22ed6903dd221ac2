/*
 * Screen whose initialization hides the loading window and shows a nick input window that cannot
 * be cancelled, and whose release hides it again. A single instance, created on first use, is
 * shown through the screen controller.
 */
using engine.unity;
using UnityEngine;

[ScreenParams(BaseGameScreenType.PersScreen)]
public class PersScreen : BaseGameScreen
{
    private static PersScreen _instance;
    
    public static PersScreen Get
    {
        get { return _instance ?? (_instance = new PersScreen()); }
    }
    
    private GameObject _persUI;

    public void Show()
    {
        // Does nothing while the screen is already active.
        if (IsActive) return;
        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        base.Init();
        InitPers();
    }

    public override void Release()
    {
        DestroyPersUI();
    }
    
    private void ShowPersUI()
    {
        LoadingWindow.HideWindow(); 
        NickInputWindow.Show(new NickInputWindowParams
        {
            cancelable = false,
        });
    }

    private void DestroyPersUI()
    {
        NickInputWindow.Get.Hide();
    }

    private void InitPers()
    {
        ShowPersUI();
    }
}
