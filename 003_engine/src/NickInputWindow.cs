/*
 * Opens a single nick input window with a fader and modal behaviour, and wires its controls in
 * OnShow. The close button is visible only when the params say cancelable and hides the window
 * when clicked. The text input and the OK button are routed to the UIPers component on the same
 * GameObject.
 */
using engine.unity;

public class NickInputWindowParams : WindowShowParameters
{
    /// <summary>
    /// When false, or when no params are given, the window shows no close button.
    /// </summary>
    public bool cancelable;
}

/// <summary>
/// Holds the nick input (UIPers on the prefab's root). A cancelable window has a close button.
/// </summary>
[GameWindowParams(BaseGameWindowType.NickInputWindow)]
public class NickInputWindow : BaseGameWindow
{
    public UIButton closeButton;

    private static NickInputWindow _instance = null;
    //-------------------------------------------------------------------------
    public static NickInputWindow Get
    {
        get
        {
            return _instance;
        }
    }
    //-------------------------------------------------------------------------
    public static void Show(NickInputWindowParams prms)
    {
        // A second Show while a window is open does nothing.
        if (_instance)
        {
            return;
        }

        NickInputWindow wnd = BaseWindow.Load<NickInputWindow>("NickInputWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.isModal = true;
        wnd.Params.queueType = WindowQueue.Type.New;

        wnd.InternalShow(prms);
    }
    //-------------------------------------------------------------------------
    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        NickInputWindowParams prms = ShowParams as NickInputWindowParams;
        // Params of another type, or none, count as not cancelable.
        closeButton.gameObject.SetActive(prms != null && prms.cancelable);
        closeButton.onClick.Add(new EventDelegate(Hide));

        // The nick UI reacts to typing and to its OK button.
        UIPers pers = GetComponent<UIPers>();
        pers.input.onChange.Add(new EventDelegate(pers.OnChangeInput));
        pers.okBtn.onClick.Add(new EventDelegate(pers.OnCreateButtonClick));
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }
}
