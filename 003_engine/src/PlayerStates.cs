/// <summary>
/// The state of a player on the map.
/// </summary>
public enum PlayerStates
{
    Default = 0
}
