/*
 * Manages a single incubator action popup. Show loads it with a fader, lets an outside touch close
 * it, passes no parameters, and does nothing while an instance is registered. OnShow registers the
 * instance and OnHide clears it, which is the state Get, IsShowWindow and the Show guard read.
 */
using System;
using UnityEngine;

[engine.unity.GameWindowParams(engine.unity.BaseGameWindowType.IncubatorActionWindow)]
public class IncubatorActionWindow: engine.unity.BaseGameWindow
{
    private static IncubatorActionWindow _instance = null;
    public static IncubatorActionWindow Get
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

    public IncubatorActionWindow()
    {
        
    }
    
    public static void Show()
    {
        if(_instance != null)
        {
            return;
        }

        IncubatorActionWindow window = engine.unity.BaseWindow.Load("IncubatorActionWindow") as IncubatorActionWindow;

        window.Params.needFader = true;
        // Outside touches may close this popup, unlike the incubator window that opens it.
        window.Params.allowTouchOutside = true;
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
        // Cleared before the base hide so that a later Show is not blocked.
        _instance = null;
        base.OnHide();
    }
}
