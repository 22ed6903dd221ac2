using engine.unity;

/// <summary>
/// The game's settings: the language buttons (SwitchLocalizationLanguage), sound, music and the
/// joystick's side, each label showing the user's setting. Opened from the map and from the fight.
/// </summary>
[GameWindowParams(BaseGameWindowType.SettingsWindow)]
public class SettingsWindow : BaseGameWindow
{
    private static SettingsWindow _instance = null;
    public static SettingsWindow Get
    {
        get { return _instance; }
    }

    public UILabel soundLabel;
    public UILabel musicLabel;
    public UILabel joystickLabel;

    /// <summary>
    /// Ignored while an instance exists.
    /// </summary>
    public static void Show()
    {
        if (_instance)
            return;

        SettingsWindow wnd = BaseWindow.Load<SettingsWindow>("SettingsWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.queueType = WindowQueue.Type.New;
        wnd.InternalShow(null);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;
        LocalizationManager.OnChangeLanguage += UpdateLabels;
        UpdateLabels();
    }

    public override void OnHide()
    {
        LocalizationManager.OnChangeLanguage -= UpdateLabels;
        _instance = null;
        base.OnHide();
    }

    public void OnSoundClick()
    {
        UserController.Get.SetSoundOn(!UserController.Get.CurrentUser.settings.soundOn);
        UpdateLabels();
    }

    public void OnMusicClick()
    {
        UserController.Get.SetMusicOn(!UserController.Get.CurrentUser.settings.musicOn);
        UpdateLabels();
    }

    /// <summary>
    /// The map places the joystick on the new side when it is shown again.
    /// </summary>
    public void OnJoystickClick()
    {
        bool left = UserController.Get.CurrentUser.settings.joistickPosition == JoisticPosition.Left;
        UserController.Get.SetJoistickPosition(left ? JoisticPosition.Right : JoisticPosition.Left);
        UpdateLabels();
    }

    private void UpdateLabels()
    {
        UserSettingsData settings = UserController.Get.CurrentUser.settings;
        soundLabel.text = LocalizationManager.GetTranslate(settings.soundOn ? "ui.settings.sound_on" : "ui.settings.sound_off");
        musicLabel.text = LocalizationManager.GetTranslate(settings.musicOn ? "ui.settings.music_on" : "ui.settings.music_off");
        joystickLabel.text = LocalizationManager.GetTranslate(settings.joistickPosition == JoisticPosition.Left ? "ui.settings.joystick_left" : "ui.settings.joystick_right");
    }
}
