/*
 * Keeps at most one loading window open. Show loads the prefab as a modal window with a fader and
 * outside touches off. OnShow records the instance, applies the params and subscribes to
 * LoadingProgressEvent. OnHide unsubscribes and clears the instance, so the next Show opens a
 * fresh window.
 */
using engine.events;
using engine.unity;

/// <summary>
/// Shows the loading progress that LoadingProgressEvent reports: the message and the percent.
/// </summary>
[GameWindowParams(BaseGameWindowType.LoadingWindow)]
public class LoadingWindow : BaseGameWindow
{
    public UILabel messageLabel;
    public UILabel progressLabel;
    public UIProgressBar progressBar;

    private static LoadingWindow _instance = null;
    //-------------------------------------------------------------------------
    public static LoadingWindow Get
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
    //-------------------------------------------------------------------------
    /// <summary>
    /// Without params both the message and the progress are shown.
    /// </summary>
    public static void Show(LoadingShowParametre prms)
    {
        // When a window is already open, it stays as it is and the new params are dropped.
        if (_instance)
        {
            return;
        }

        LoadingWindow wnd = BaseWindow.Load<LoadingWindow>("LoadingWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.isModal = true;
        wnd.Params.queueType = WindowQueue.Type.New;

        wnd.InternalShow(prms);
    }

    public static void HideWindow()
    {
        // Does nothing when no window exists or the open one is not showing.
        if (!IsShowWindow)
        {
            return;
        }

        _instance.Hide();
    }
    //-------------------------------------------------------------------------
    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        LoadingShowParametre prms = ShowParams as LoadingShowParametre;
        // Null params, either from a call without any or from params of another type, make every
        // part visible.
        messageLabel.gameObject.SetActive(prms == null || prms.IsShowLoadingMsg);
        progressLabel.gameObject.SetActive(prms == null || prms.IsShowProgress);
        progressBar.gameObject.SetActive(prms == null || prms.IsShowProgress);
        // Starts blank at 0% until the first progress event arrives.
        messageLabel.text = string.Empty;
        SetProgress(0f);

        // Kept across scene changes: loading goes on while the next scene comes in.
        LoadingProgressEvent.GlobalSubscribe(OnLoadingProgress, false);
    }

    public override void OnHide()
    {
        // Unsubscribes before base.OnHide, so no progress update reaches the window once it starts
        // hiding.
        LoadingProgressEvent.GlobalUnsubscribe(OnLoadingProgress);
        _instance = null;
        base.OnHide();
    }
    //-------------------------------------------------------------------------
    private void OnLoadingProgress(LoadingProgressEventArgs args)
    {
        messageLabel.text = args.message;
        SetProgress(args.progress);
    }

    private void SetProgress(float percent)
    {
        // Progress is given in percent: 45.7 fills the bar to 0.457, and the label shows 45%
        // because the cast truncates.
        progressBar.value = percent / 100f;
        progressLabel.text = string.Format("{0}%", (int)percent);
    }
}
