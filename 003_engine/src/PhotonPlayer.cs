namespace engine.controllers.movement
{
    /// <summary>
    /// The processes' own name for a networked player (PlayerControlController aliases it); no
    /// member is used yet.
    /// </summary>
    public class PhotonPlayer
    {
    }
}
