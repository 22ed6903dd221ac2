/*
 * Keeps three input-block flags in the shared process data. The window and screen flags are
 * recomputed on every Update from WindowController and ScreenController, while the portal flag
 * changes only on MapUnitsController events. Init subscribes the portal handlers and Destroy
 * removes the same two.
 */
using engine.unity;

namespace engine.controllers.movement
{
    /// <summary>
    /// Blocks the player's input while a window is open, while another screen than the map is
    /// active, and while a rival's portal opens.
    /// </summary>
    public class BlockInputProcess : BaseProcess
    {
        public override void Init(ProcessSharedData data)
        {
            base.Init(data);
            MapUnitsController.Get.Subscribe(MapUnitsController.EventType.ENEMY_PORTAL_APPEAR, OnPortalAppear);
            MapUnitsController.Get.Subscribe(MapUnitsController.EventType.ENEMY_PORTAL_DISAPPEAR, OnPortalDisappear);
        }

        public override void Destroy()
        {
            MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.ENEMY_PORTAL_APPEAR, OnPortalAppear);
            MapUnitsController.Get.Unsubscribe(MapUnitsController.EventType.ENEMY_PORTAL_DISAPPEAR, OnPortalDisappear);
        }

        public override void Update()
        {
            _data.isInputBlockByWindow = WindowController.Get.ShowWindowsCount > 0;
            BaseGameScreen screen = ScreenController.Get.ActiveScreen;
            // When there is no active screen, input is not blocked; any screen other than
            // MapScreen blocks it.
            _data.isInputBlockByScreen = screen != null && screen.ScreenType != BaseGameScreenType.MapScreen;
        }

        private void OnPortalAppear(MapUnitsController.MapUnitsEventArgs args)
        {
            // The flag stays true until the disappear event, across any number of Update calls.
            _data.isInputBlockByPortal = true;
        }

        private void OnPortalDisappear(MapUnitsController.MapUnitsEventArgs args)
        {
            _data.isInputBlockByPortal = false;
        }
    }
}
