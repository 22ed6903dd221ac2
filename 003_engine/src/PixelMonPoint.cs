using UnityEngine;

/// <summary>
/// A creature on the map: appears (with the appear animation when a lure spawned it) and lives for
/// its lifeTimeOnMap; a tap within reach opens the catch, and the creature counts as seen.
/// </summary>
public class PixelMonPoint : MapGamePoint
{
    /// <summary>
    /// The bone the catch screen follows when the creature moves.
    /// </summary>
    public GameObject RootBone;

    private PixelMonData _pixelMonData;

    public void SetPixelMonData(int i, int j, PixelMonData pixelMonData, bool appearAnim)
    {
        _pixelMonData = pixelMonData;
        Init(i, j);
        AppearPoint(appearAnim);
        SetlifeTime(pixelMonData.lifeTimeOnMap);
    }

    public override void OnClickPoint()
    {
        if (InReach)
        {
            UserController.Get.SaveSeenPixelmon(_pixelMonData.id);
            CatchScreen.Get.Show(new UICatchParameters { pixelMonData = _pixelMonData, pixelMon = this });
        }
    }
}
