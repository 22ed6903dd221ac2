namespace engine.network
{
    /// <summary>
    /// The game server this client belongs to.
    /// </summary>
    public class ServerInfo
    {
        public string AppKey;
    }
}
