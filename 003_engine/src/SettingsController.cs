/// <summary>
/// The game settings: the one record of the player params settings table (bonus ids and counts).
/// </summary>
public sealed class SettingsController
{
    #region Singletone
    /// <summary>
    /// The constructor is private, so Get creates the only instance on first use.
    /// </summary>
    private SettingsController() { }
    private static SettingsController _instance = null;
    public static SettingsController Get
    {
        get { return _instance ?? (_instance = new SettingsController()); }
    }
    #endregion

    /// <summary>
    /// The settings record; with no data loaded, one with every value 0 (no bonus).
    /// </summary>
    private SettingsData Data
    {
        get
        {
            // Takes whichever record the dictionary yields first, which matters only if the table
            // holds more than one.
            foreach (SettingsData settings in PlayerParamsSettingsStorageData.Get.Data.Values)
                return settings;
            // A fresh SettingsData is built on every read while the table is empty.
            return new SettingsData();
        }
    }

    #region Bonuses
    /// <summary>
    /// Every property reads Data again, so values follow the storage with no caching here.
    /// </summary>
    public int StartBonus { get { return Data.StartBonusID; } }
    public int StartBonusSkins { get { return Data.StartBonusSkinsID; } }
    public int StartBonusConsumeAstralDouble { get { return Data.StartBonusConsumeAstralDoubleID; } }
    public int SpawnMonsBonus { get { return Data.SpawnMonsBonusID; } }
    public int SpawnMonsSmallBonus { get { return Data.SpawnMonsSmallBonusID; } }
    public int SpawnMonsTrashBonus { get { return Data.SpawnMonsTrashBonusID; } }
    public int FirstSpawnMonsBonus { get { return Data.FirstSpawnMonsBonusID; } }
    /// <summary>
    /// Some property names differ from the fields they read: SpawnTrainerBonus reads
    /// TrainerBonusID, and the catch properties read fields ending in BonusID.
    /// </summary>
    public int SpawnTrainerBonus { get { return Data.TrainerBonusID; } }
    public int SpawnTrainerSmallBonus { get { return Data.TrainerSmallBonusID; } }
    public int SpawnGameBonus { get { return Data.SpawnGameBonusID; } }
    public int SpawnGameSmallBonus { get { return Data.SpawnGameSmallBonusID; } }
    public int FirstCatchPokemonByType { get { return Data.FirstCatchPokemonByTypeBonusID; } }
    public int OtherCatchPokemonByType { get { return Data.OtherCatchPokemonByTypeBonusID; } }
    public int LureBonusForADS { get { return Data.LureBonusForADS; } }
    public int BankBonusForADS { get { return Data.BankBonusForADS; } }
    public int ShopBonusForADS { get { return Data.ShopBonusForADS; } }
    #endregion

    #region Counts
    public int CubesCntForAds { get { return Data.CubesCntForAds; } }
    public int PixelmonsCnt { get { return Data.PixelmonsCnt; } }
    public int ShopVersion { get { return Data.ShopVersion; } }
    #endregion
}
