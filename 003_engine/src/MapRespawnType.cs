/// <summary>
/// The side a respawn point of a fight map serves (RespawnUnitsConfigurator).
/// </summary>
public enum MapRespawnType
{
    MY_COMMAND,
    ENEMY_COMMAND,
    ENEMY_AI
}
