using engine.unity;

/// <summary>
/// The device's local notifications. The map starts it; no notification is scheduled by the game.
/// </summary>
public class NotificationController : MonoSingleton<NotificationController>
{
}
