/*
 * Controls the incubator screen as one registered instance. Show loads it with a fader and outside
 * touches disabled, OnShow stores the instance and OnHide clears it, so Show and HideWindow act
 * only on the current state. Its action button opens IncubatorActionWindow on top, which that
 * popup's Show skips if one is already registered.
 */
using UnityEngine;

[engine.unity.GameWindowParams(engine.unity.BaseGameWindowType.IncubatorWindow)]
public class IncubatorWindow: engine.unity.BaseGameWindow
{
    private static IncubatorWindow _instance = null;
    public static IncubatorWindow Get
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

    public IncubatorWindow()
    {
        
    }
    
    public static void Show()
    {
        if(_instance != null)
        {
            return;
        }

        IncubatorWindow window = engine.unity.BaseWindow.Load("IncubatorWindow") as IncubatorWindow;

        window.Params.needFader = true;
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

    public void OnActionButtonClick()
    {
        // Opens the action popup without hiding this window.
        IncubatorActionWindow.Show();
    }
}
