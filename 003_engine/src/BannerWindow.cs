/*
 * Shows one banner at a time as a modal window behind a fader that cannot be closed by touching
 * outside it. OnShow records the instance and starts loading the picture from serverPath plus
 * iconName. OnHide clears the instance, then tells BannerController the ad is complete, so any way
 * of hiding the window completes the ad.
 */
using engine.unity;
using UnityEngine;

/// <summary>
/// A house banner: its picture, loaded from the server, and a close button. Closing it completes
/// the banner's ad, which grants the reward of the ad's place.
/// </summary>
[GameWindowParams(BaseGameWindowType.BannerWindow)]
public class BannerWindow : BaseGameWindow
{
    public UITexture icon;

    private static BannerWindow _instance = null;
    public static BannerWindow Get
    {
        get { return _instance; }
    }

    public static void Show(BannerWindowParams prms)
    {
        // A second Show while a banner is open is ignored, not queued.
        if (_instance)
        {
            return;
        }

        BannerWindow wnd = BaseWindow.Load<BannerWindow>("BannerWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.isModal = true;
        wnd.Params.queueType = WindowQueue.Type.New;

        wnd.InternalShow(prms);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        BannerData bannerData = (ShowParams as BannerWindowParams).bannerData;
        // With an empty serverPath nothing is loaded, and icon keeps the texture it already has.
        if (!string.IsNullOrEmpty(bannerData.serverPath))
        {
            AMN_WWWTextureLoader loader = AMN_WWWTextureLoader.Create();
            loader.OnLoad += OnIconLoaded;
            loader.LoadTexture(bannerData.serverPath + bannerData.iconName);
        }
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
        BannerController.Get.OnAdShowComplete();
    }

    public void OnCloseClick()
    {
        Hide();
    }

    private void OnIconLoaded(Texture2D texture)
    {
        // The load can finish after the window is gone; Unity's null check then skips the
        // destroyed window, and a failed load leaves the old texture in place.
        if (this != null && texture != null)
            icon.mainTexture = texture;
    }
}
