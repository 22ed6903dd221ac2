/*
 * Keeps one shared list of banners, each with a placement point and an interval counter, and opens
 * a random eligible banner in a BannerWindow either at game start or when an ad is requested.
 * IncInterval advances every counter. A banner is eligible only on the call where its counter
 * equals its showInterval. ShowAd remembers the ad place so that the later OnAdShowComplete call
 * can grant the reward set up for that place and count the shown ad.
 */
using System.Collections.Generic;
using engine.helpers;
using engine.integrations;
using UnityEngine;
using engine.unity;


public class BannerData
{
    public string iconName;
    public string serverPath;
    public BannerType bannerType;
    public BannerPoint bannerPoint;
    public string navigateUrl;
    public uint ts;
    /// <summary>
    /// The controller compares currInterval with showInterval to throttle the banner, and
    /// bannerPoint decides where the banner can appear.
    /// </summary>
    public int showInterval;
    public int currInterval;
}

public sealed class BannerController
{
    private int _adsCountShow;
    private IntegrationEventAdPlace _adPlace;

    private List<BannerData> _banners = new List<BannerData>();
    public List<BannerData> Banners => _banners;

    private BannerController() { }
    private static BannerController _instance = null;
    /// <summary>
    /// Created lazily on first access, and the private constructor allows no other instance, so
    /// banners added from anywhere share one list.
    /// </summary>
    public static BannerController Get => _instance ?? (_instance = new BannerController());

    public void AddBannerData(BannerData data)
    {
        _banners.Add(data);
    }

    #region BANNER ADS
    //request ad show
    public void ShowAd(IntegrationEventAdPlace adPlace)
    {
        // Stored before showing because AdShowComplete reads it later. Each ShowAd, or a
        // ShowFirstBanner that shows a banner, overwrites it, so the reward follows the most
        // recent request.
        _adPlace = adPlace;

        AdShow();
    }

    //ad show complete
    public void OnAdShowComplete()
    {
        AdShowComplete();
    }

    //SHOW FIRST BANNER ON START
    public void ShowFirstBanner()
    {
        var banners = HasBannerToShow(BannerPoint.ON_START_GAME);
        if (banners.Count == 0)
            return;

     
        // Set only when a banner is actually shown. ON_START_APP has no case in AdShowComplete, so
        // completing it grants nothing but still counts the ad.
        _adPlace = IntegrationEventAdPlace.ON_START_APP;
        var rndBanner = banners[Random.Range(0, banners.Count)];
        BannerWindow.Show(new BannerWindowParams(rndBanner));
    }
    //inc every banner interval
    public void IncInterval()
    { 
        foreach (var banner in _banners)
        {
            // Counters cycle through 1..showInterval. With showInterval 3 and a start of 0, calls
            // give 1, 2 and 3 (eligible), then 3 is reset to 0 and incremented to 1 again.
            if (banner.currInterval >= banner.showInterval)
                banner.currInterval = 0;
            banner.currInterval++;
        }

    }

    //request ADS ad_inside show
    private void AdShow()
    {
        var banners = HasBannerToShow(BannerPoint.ADS_INSIDE);
        if (banners.Count == 0)
            return;
        var rndBanner = banners[Random.Range(0, banners.Count)];
        BannerWindow.Show(new BannerWindowParams(rndBanner));
    }

    //complete ADS ad_inside bonus add
    private void AdShowComplete()
    {
        switch (_adPlace)
        {
            //add crystall map point
            case IntegrationEventAdPlace.MAP_POINT:
                BonusController.Get.ProcessBonus(SettingsController.Get.LureBonusForADS).Apply();
                break;
            //add crystall shop
            case IntegrationEventAdPlace.SHOP:
                BonusController.Get.ProcessBonus(SettingsController.Get.ShopBonusForADS).Apply();
                break;
            //add crystall bank
            case IntegrationEventAdPlace.BANK:
                BonusController.Get.ProcessBonus(SettingsController.Get.BankBonusForADS).Apply();
                break;
            case IntegrationEventAdPlace.COMMON:
                // Instead of a bonus this place grants CubesCntForAds units of the artikul
                // returned by GetCubeData.
                int cntCube = SettingsController.Get.CubesCntForAds;
                var cubedata = ArtikulController.Get.GetCubeData();

                UserArtikulController.Get.AddUserArtikulByArtikulId(cubedata.id, cntCube);
                break;
        }
        // Runs for every place, including those with no reward case.
        UserController.Get.AddAdShown();           
    }

    public List<BannerData> HasBannerToShow(BannerPoint bannerPoint = BannerPoint.ADS_INSIDE)
    {
        var res = new List<BannerData>();
        foreach (var banner in _banners)
        {
            // Uses exact equality, so a banner matches on only one tick of its cycle. The result
            // is a new list, empty when nothing matches.
            if (banner.currInterval == banner.showInterval && banner.bannerPoint == bannerPoint)
                res.Add(banner);
        }
        return res;
    }
    
    #endregion
}
