using engine.events;
using engine.unity;

/// <summary>
/// While the device is offline a message that cannot be closed stays on the map; it goes once the
/// connection is back.
/// </summary>
public class NoInternetWindowController : MonoSingleton<NoInternetWindowController>
{
    private MessageWindow _message;

    protected override void Init()
    {
        MainUpdateOneSecond.GlobalSubscribe(OnCheck, false);
    }

    protected override void OnDestroy()
    {
        MainUpdateOneSecond.GlobalUnsubscribe(OnCheck);
        base.OnDestroy();
    }

    private void OnCheck()
    {
        bool online = CheckInternetConnectionController.Get.IsOnline;
        if (!online && _message == null && MessageWindow.Get == null)
        {
            MessageWindow.Show(new MessageWindowParams(
                LocalizationManager.GetTranslate("ui.no_internet.info"),
                LocalizationManager.GetTranslate("ui.no_internet.title"),
                string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.CANNOT_BE_CLOSED));
            _message = MessageWindow.Get;
        }
        else if (online && _message != null)
        {
            _message.Hide();
            _message = null;
        }
    }
}
