/// <summary>
/// Patch 1 hands the creature level and hp patch to UserPixelmonController.
/// </summary>
public static class UserPatch1
{
    public static void Apply()
    {
        UserPixelmonController.Get.PatchPixelmonLevelAndHP();
    }
}
