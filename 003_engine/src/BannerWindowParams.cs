/*
 * Holds the banner data that is passed along when a window is shown.
 */
using engine.unity;

public class BannerWindowParams : WindowShowParameters
{
    public BannerData bannerData;

    public BannerWindowParams(BannerData bannerData_)
    {
        bannerData = bannerData_;
    }
}
