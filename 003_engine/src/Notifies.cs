/*
 * On each frame where no notification is showing, or the current one has been up for showTime
 * seconds, it asks NotifyController for the next one. If there is one, its text is shown and the
 * timer restarts; if not, the label is hidden.
 */
using UnityEngine;

/// <summary>
/// The map's notification panel: shows NotifyController's notifications one after another, each
/// for a few seconds.
/// </summary>
public class Notifies : MonoBehaviour
{
    private static Notifies _instance = null;
    public static Notifies Get
    {
        get { return _instance; }
    }

    public UILabel notify;
    public float showTime = 3f;

    private float _hideTime;

    private void Awake()
    {
        _instance = this;
        NGUITools.SetActive(notify.gameObject, false);
    }

    private void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    private void Update()
    {
        // Time.time is scaled game time, so with timeScale at 0 a notification stays up.
        if (notify.gameObject.activeSelf && Time.time < _hideTime)
            return;

        NotifyData next = NotifyController.Get.Next();
        NGUITools.SetActive(notify.gameObject, next != null);
        if (next == null)
            return;

        notify.text = next.text;
        _hideTime = Time.time + showTime;
    }
}
