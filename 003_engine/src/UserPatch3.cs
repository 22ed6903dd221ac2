/// <summary>
/// Patch 3 grants the start astral-double consumable bonus unless the user already owns at least
/// one unit of that item.
/// </summary>
public static class UserPatch3
{
    public static void Apply()
    {
        AstralTwinData astral = ArtikulController.Get.GetAstralTwinConsumableData();
        if (UserArtikulController.Get.GetUserArtikulCount(astral.id) > 0)
        {
            return;
        }

        PathchConsumeAstralDouble();
    }

    static private void PathchConsumeAstralDouble()
    {
        BonusController.Get.ProcessBonus(SettingsController.Get.StartBonusConsumeAstralDouble).Apply();
    }
}
