/// <summary>
/// What a unit on the map is, set on its MapUnitsRegistrator.
/// </summary>
public enum MapUnitsType
{
    MY_PLAYER,
    MY_COMMAND_PLAYER,
    ENEMY_PLAYER,
    TRAINER,
    ADS,
    PIXELMON,
    LURE,
    GOLD_BARS_GAME
}
