/*
 * An advert point on the map. SetADS places the point in a sector and reveals it. Tapping it close
 * enough hands its position to the map UI, removes the point and requests an advert.
 */
using UnityEngine;
using engine.helpers;
using engine.unity;using engine.controllers;
using engine.system;using engine.integrations;

public class ADSPoint : MapGamePoint
{
    private bool _ADS;

    public bool ADS
    {
        get { return _ADS; }
    }

    /// <param name="i">Sector coord x</param>
    /// <param name="j">Sector coord z</param>
    public void SetADS(int i, int j)
    {
        // Init must come before AppearPoint, because AppearPoint grows the mesh to the scale that
        // Init captured.
        Init(i, j);
        _ADS = true;
        AppearPoint();
    }

    public override void OnClickPoint()
    {
        // Flat distance ignores height. A point farther than the interaction radius only shows a
        // too-far notice.
        var dist = Vector3Extension.GetFlatDistance(_playerTransform.position, transform.position);
        if (dist > MapPointSpawnController.minInteractionMonDistance)
        {
            MessageWindow.Show(new MessageWindowParams(
                LocalizationManager.GetTranslate("ads_to_far_away.info"),
                LocalizationManager.GetTranslate("ads_to_far_away.title"),
                string.Empty,
                null,
                "OK",
                null,
                "CANCEL",
                MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
        }
        else if (Visible && dist <= MapPointSpawnController.minInteractionMonDistance)
        {
            // Only a visible point within reach does this, and a near but not visible point does
            // nothing. The point is destroyed before the MAP_POINT advert is requested.
            UIMap.Get.OnShowAdvFromMap(transform.position);
            DestroyMapGamePoint();
            AdsController.Get.ShowAd(IntegrationEventAdPlace.MAP_POINT);
        }
    }
}
