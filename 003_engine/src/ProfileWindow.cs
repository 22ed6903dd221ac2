using engine.unity;

/// <summary>
/// The player's profile: nick and level. Opened by the profile button of the map.
/// </summary>
[GameWindowParams(BaseGameWindowType.ProfileWindow)]
public class ProfileWindow : BaseGameWindow
{
    public UILabel nick;
    public UILabel level;

    private static ProfileWindow _instance = null;
    public static ProfileWindow Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// Ignored while an instance exists.
    /// </summary>
    public static void Show()
    {
        if (_instance)
            return;

        ProfileWindow wnd = BaseWindow.Load<ProfileWindow>("ProfileWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.queueType = WindowQueue.Type.New;
        wnd.InternalShow(null);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        nick.text = UserController.Get.CurrentUser.user.nick;
        level.text = UserController.Get.GetUserLevel().ToString();
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }
}
