/// <summary>
/// Folders of the prefabs under Resources.
/// </summary>
public static class PrefabDefinitions
{
    /// <summary>
    /// These paths are relative to a Resources folder and carry no extension, as Resources.Load
    /// expects.
    /// </summary>
    public const string PathToAds = "Prefabs/Ads";
    public const string PathToBonusOnMap = "Prefabs/BonusOnMap";
    public const string PathToBotCars = "Prefabs/BotCars";
    public const string PathToChestOnMap = "Prefabs/ChestOnMap";
    public const string PathToEnemies = "Prefabs/Enemies";
    public const string PathToFX = "Prefabs/FX";
    public const string PathToLures = "Prefabs/Lures";
    public const string PathToPixelMons = "Prefabs/PixelMons";
    public const string PathToPlayer = "Prefabs/Player";
    public const string PathToTrainers = "Prefabs/Trainers";
}
