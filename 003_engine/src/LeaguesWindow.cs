/*
 * Shows the leagues screen as one registered instance with a fader and outside touches disabled.
 * Show loads it only when no instance is stored. OnShow stores it and OnHide clears it before the
 * base hide, so a new Show works after closing. HideWindow does nothing unless the stored window
 * reports itself shown.
 */
using UnityEngine;

[engine.unity.GameWindowParams(engine.unity.BaseGameWindowType.LeaguesWindow)]
public class LeaguesWindow: engine.unity.BaseGameWindow
{
    private static LeaguesWindow _instance = null;
    public static LeaguesWindow Get
    {
        get
        {
            return _instance;
        }
    }

    public static bool IsShowWindow
    {
        get
        {
            return _instance != null && _instance.IsShow;
        }
    }

    public LeaguesWindow()
    {
        
    }
    
    public static void Show()
    {
		if(_instance != null)
        {
            return;
        }

        LeaguesWindow window = engine.unity.BaseWindow.Load("LeaguesWindow") as LeaguesWindow;

        window.Params.needFader = true;
        // Outside touches are ignored, so closing goes through Hide or HideWindow.
        window.Params.allowTouchOutside = false;
        window.Params.queueType = engine.unity.WindowQueue.Type.New;
        
        //инициализируем и показываем
        window.InternalShow(null);
    }
    
    public static void HideWindow()
    {
        if(!IsShowWindow)
        {
            return;
        }
        
        _instance.Hide();
    }
    
    public override void OnShow()
    {
        base.OnShow();
        
        _instance = this;
    }
    
    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }
}
