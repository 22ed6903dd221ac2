using System;
using engine.events;
using engine.unity;

/// <summary>
/// The astral twin consumable: one item starts the double on the player's figure; when the double's
/// time is up it is removed and REMOVE_ASTRAL_TWIN goes out.
/// </summary>
public class AstralTwinController
{
    #region Singletone
    private AstralTwinController() { }
    private static AstralTwinController _instance = null;
    public static AstralTwinController Get
    {
        get
        {
            return _instance ?? (_instance = new AstralTwinController());
        }
    }
    #endregion

    #region EventSystem
    public class EventData
    {
    }
    public enum EventType
    {
        REMOVE_ASTRAL_TWIN
    }
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
    public static void Dispatch<EventType>(EventType evnt, EventData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    public static void Subscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    #region Managment
    private PlayerControlController _player;

    public bool IsActive
    {
        get { return _player != null; }
    }

    /// <summary>
    /// Takes one astral twin item and starts the double; nothing happens while one is active or
    /// with no item.
    /// </summary>
    public void StartAstralTwin()
    {
        int artikulId = ArtikulController.Get.GetAstralTwinConsumableData().id;
        if (IsActive || UserArtikulController.Get.GetUserArtikulCount(artikulId) <= 0)
            return;

        UserArtikulController.Get.AddUserArtikulByArtikulId(artikulId, -1);
        _player = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerControlController>();
        _player.SharedData.OnAtsralDoubleComplete += OnAtsralDoubleComplete;
        _player.SetActiveConsumableAtsralDouble(true);
    }

    private void OnAtsralDoubleComplete()
    {
        _player.SharedData.OnAtsralDoubleComplete -= OnAtsralDoubleComplete;
        _player.SetActiveConsumableAtsralDouble(false);
        _player = null;
        Dispatch(EventType.REMOVE_ASTRAL_TWIN, new EventData());
    }
    #endregion
}
