/*
 * Shows the rating window as a single instance, with static access through Get and IsShowWindow.
 */
using UnityEngine;
using engine.unity;


[GameWindowParams(BaseGameWindowType.GWT_RATING_TASK_REWARD)]
public class RatingWindow : BaseGameWindow
{
    /// <summary>
    /// Assigned in OnShow and reset in OnHide, so it tracks the window only while it is shown.
    /// </summary>
    private static RatingWindow _instance = null;
    //-------------------------------------------------------------------------
    public static RatingWindow Get
    {
        get
        {
            return _instance;
        }
    }
    //-------------------------------------------------------------------------
    public static bool IsShowWindow
    {
        get
        {
            // True only when an instance is recorded and that instance is currently shown.
            return _instance != null && _instance.IsShow;
        }
    }
    //-------------------------------------------------------------------------
    public static void Show()
    {
        // Unity's object-to-bool test, so a recorded live instance blocks loading a second one.
        if (_instance)
        {
            return;
        }

        RatingWindow wnd = BaseWindow.Load<RatingWindow>("RatingWindow");
        // Unlike the evolution window, this one shows a fader; touches outside still do not close
        // it.
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.queueType = WindowQueue.Type.New;

        // Shown with no parameters, so ShowParams carries nothing for this window.
        wnd.InternalShow(null);
    }
    //-----------------------------------------
    public static void HideWindow()
    {
        // Skips hiding when no window is recorded or it is already hidden.
        if (!IsShowWindow)
        {
            return;
        }

        _instance.Hide();
    }
    //------------------
    public override void OnShow()
    {
        base.OnShow();
        _instance = this;
    }
    //------------------
    public override void OnHide()
    {
        // Cleared before base.OnHide, so IsShowWindow is already false while the base hide runs.
        _instance = null;
        base.OnHide();
    }
}
