/*
 * A mini-game point on the map. SetGameData stores the mini-game, places the point and reveals it.
 * A tap within reach opens the gold bar screen for that mini-game.
 */
using ActionStreetMap.Core.Localization;
using UnityEngine;
using engine.helpers;
using engine.unity;using engine.system;

public class GamePoint : MapGamePoint
{
    private MiniGameData _gameData;

    public MiniGameData gameData
    {
        get { return _gameData; }
    }

    public void SetGameData(int i, int j, MiniGameData gameData)
    {
        _gameData = gameData;
        Init(i, j);
        AppearPoint();
        // The mesh animator runs only on devices not flagged as low-end.
        meshContainer.GetComponent<Animator>().enabled = !ISystemInfo.Get.IsLowDevice;
    }

    public override void OnClickPoint()
    {
        var dist = Vector3Extension.GetFlatDistance(_playerTransform.position, transform.position);
        // A tap beyond the interaction radius only shows a too-far notice. A near tap on a point
        // outside the visible range does nothing.
        if (dist > MapPointSpawnController.minInteractionMonDistance)
        {
            MessageWindow.Show(new MessageWindowParams(
                LocalizationManager.GetTranslate("gold_bar_to_far_away.info"),
                LocalizationManager.GetTranslate("gold_bar_to_far_away.title"),
                string.Empty,
                null,
                "OK",
                null,
                "CANCEL",
                MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
        }
        else if (Visible && (dist <= MapPointSpawnController.minInteractionMonDistance))
        {
            // The screen gets both the mini-game data and this point itself.
            UIGoldBarParameters param = new UIGoldBarParameters();
            param.miniGame = _gameData;
            param.mgp = this;
            GameGoldBarScreen.Get.Show(param);
        }
    }
}
