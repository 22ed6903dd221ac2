/*
 * Shows modal messages described by MessageWindowParams. Show hands the window load to
 * WindowController.RunIn for the chosen game context. OnShow fills the labels, decides which
 * buttons appear and hooks them up. The OK button or okKey runs onOk, the cancel button runs
 * onCancel, and each callback is copied before Hide and run afterwards.
 */
using System;
using engine.unity;
using UnityEngine;

/// <summary>
/// A message with an OK button and, when a cancel callback is given, a cancel button. It can wait
/// for a game context (showIn) before it opens.
/// </summary>
public class MessageWindowParams : WindowShowParameters
{
    /// <summary>
    /// Only CANNOT_BE_CLOSED changes behaviour in this file, by hiding both buttons;
    /// MESSAGE_ONLY_TYPE shows OK, plus cancel when onCancel is given.
    /// </summary>
    public enum MessageWndType
    {
        MESSAGE_ONLY_TYPE,
        CANNOT_BE_CLOSED
    }

    public string text;
    public string title;
    public string subtitle;
    public Action onOk;
    public string okText;
    public Action onCancel;
    public string cancelText;
    public MessageWndType wndType;
    /// <summary>
    /// With KeyCode.None, the default, no key triggers OK.
    /// </summary>
    public KeyCode okKey;
    /// <summary>
    /// RunIn receives this context, and the window is loaded inside the action it is given.
    /// </summary>
    public WindowController.GameEvent showIn;
    /// <summary>
    /// Defaults to -1 and is not read anywhere in MessageWindow.
    /// </summary>
    public int id;

    public MessageWindowParams(string text_, string title_, string subtitle_, Action onOk_, string okText_,
        Action onCancel_, string cancelText_, MessageWndType wndType_, KeyCode okKey_ = KeyCode.None,
        WindowController.GameEvent showIn_ = WindowController.GameEvent.UNUSED, int id_ = -1)
    {
        text = text_;
        title = title_;
        subtitle = subtitle_;
        onOk = onOk_;
        okText = okText_;
        onCancel = onCancel_;
        cancelText = cancelText_;
        wndType = wndType_;
        okKey = okKey_;
        showIn = showIn_;
        id = id_;
    }
}

[GameWindowParams(BaseGameWindowType.MessageWindow)]
public class MessageWindow : BaseGameWindow
{
    public UILabel titleLabel;
    public UILabel subtitleLabel;
    public UILabel textLabel;
    public UIButton okButton;
    public UILabel okLabel;
    public UIButton cancelButton;
    public UILabel cancelLabel;

    private MessageWindowParams _prms;

    private static MessageWindow _instance = null;
    //-------------------------------------------------------------------------
    public static MessageWindow Get
    {
        get
        {
            return _instance;
        }
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Opens once the game context of the params is entered. A message shown while another is
    /// open waits in the window queue.
    /// </summary>
    public static void Show(MessageWindowParams prms)
    {
        WindowController.Get.RunIn(prms.showIn, () =>
        {
            MessageWindow wnd = BaseWindow.Load<MessageWindow>("MessageWindow");
            wnd.Params.needFader = true;
            wnd.Params.allowTouchOutside = false;
            wnd.Params.isModal = true;
            // This is decided when RunIn runs the action, not when Show is called: if a message is
            // open at that moment the new one joins the queue, otherwise it opens as new.
            wnd.Params.queueType = _instance ? WindowQueue.Type.Queue : WindowQueue.Type.New;

            wnd.InternalShow(prms);
        });
    }
    //-------------------------------------------------------------------------
    public override void OnShow()
    {
        base.OnShow();
        _instance = this;
        // OnShow reads every field of these params, so it expects MessageWindowParams.
        _prms = ShowParams as MessageWindowParams;

        titleLabel.text = _prms.title;
        subtitleLabel.text = _prms.subtitle;
        textLabel.text = _prms.text;
        okLabel.text = _prms.okText;
        cancelLabel.text = _prms.cancelText;

        // A window that cannot be closed has no buttons; code hides it.
        bool closable = _prms.wndType != MessageWindowParams.MessageWndType.CANNOT_BE_CLOSED;
        okButton.gameObject.SetActive(closable);
        // Cancel appears only for a closable window that has an onCancel callback, so a null
        // onCancel leaves just OK.
        cancelButton.gameObject.SetActive(closable && _prms.onCancel != null);
        okButton.onClick.Add(new EventDelegate(OnOkClick));
        cancelButton.onClick.Add(new EventDelegate(OnCancelClick));
    }
    //-------------------------------------------------------------------------
    public override void OnHide()
    {
        // Only the window still recorded clears the reference, so hiding an older window leaves a
        // newer instance in place.
        if (_instance == this)
            _instance = null;
        base.OnHide();
    }
    //-------------------------------------------------------------------------
    protected override void Update()
    {
        // GetKeyUp fires once per release, so holding the key triggers OK once, and IsShow keeps a
        // window that is hiding from reacting.
        if (IsShow && _prms.okKey != KeyCode.None && Input.GetKeyUp(_prms.okKey))
            OnOkClick();
    }
    //-------------------------------------------------------------------------
    public void OnOkClick()
    {
        // The IsShow check stops a second click or key press during hiding from running the
        // callback twice.
        if (!IsShow)
            return;
        // The window closes before the callback, so the callback may show another message.
        Action onOk = _prms.onOk;
        Hide();
        if (onOk != null)
            onOk();
    }

    public void OnCancelClick()
    {
        if (!IsShow)
            return;
        // Copied before Hide, as in OnOkClick, so the callback runs after the window has closed.
        Action onCancel = _prms.onCancel;
        Hide();
        if (onCancel != null)
            onCancel();
    }
}
