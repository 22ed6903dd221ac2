/*
 * Patch 2 runs only when the user owns no skin records. It clears the user's slots, grants the
 * start skin bonus and sets the default active skin. When skins already exist it returns normally,
 * so it is still recorded as applied.
 */
using System.Collections.Generic;

public static class UserPatch2
{

    public static void Apply()
    {
        List<UserArtikul> skins = UserArtikulController.Get.GetUserArtikulsByArtikulType(ArtikulType.SKIN);
        if (skins.Count > 0)
        {
            return;
        }

        PathchSlotStorage();
        PathchSkins();
    }

    static private void PathchSlotStorage()
    {
        UserController.Get.ClearUserSlots();
    }

    static private void PathchSkins()
    {
        BonusController.Get.ProcessBonus(SettingsController.Get.StartBonusSkins).Apply();
        UserController.Get.SetDefaultActiveSkin();
    }
}
