/*
 * Fight screen controller: Show stores the map id and asks ScreenController to show the lazily
 * created singleton unless it is already active. Init switches the app state to fighting and then
 * either creates a room for the map, with a loading window and a failure callback, or resumes a
 * running fight. It then loads the fight UI, which Release destroys.
 */
using engine.unity;
using engine.controllers;
using UnityEngine;

[ScreenParams(BaseGameScreenType.FIGHT)]
public class FightScreen : BaseGameScreen
{
    private static FightScreen _instance;

    public static FightScreen Get
    {
        get { return _instance ?? (_instance = new FightScreen()); }
    }

    //===================
    private GameObject _fightUI;

    private int _mapID;

    //===================

    public void Show(int mapID = 0)
    {
        // Stored before the active check, so a call while active still replaces the map id without
        // reshowing.
        _mapID = mapID;
        
        if (IsActive) return;

        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        base.Init();
        InitFight();
    }

    public override void Release()
    {
        DestroyFightUI();
    }

    //=============================
    private void ShowFightUI()
    {
        _fightUI = ScreenController.Get.LoadUI("UIFight", true);
    }

    private void DestroyFightUI()
    {
        Object.Destroy(_fightUI);
    }
    //=============================

    private void InitFight()
    {
        AppStateController.Get.SetState(AppStateController.States.IN_FIGHT);
        WindowController.Get.DispatchEvent(WindowController.GameEvent.IN_FIGHT);

        if (!FightController.Get.IsFightProcess)
        {
            LoadingWindow.Show(null);
            FightController.Get.CreateRoom(_mapID, InitPhotonFightError);
        }
        else
        {
            FightController.Get.ResumeFight();
        }

        ShowFightUI();
    }

    /// <summary>
    /// Passed to CreateRoom as its failure callback; it switches to the map screen before showing
    /// the message.
    /// </summary>
    private void InitPhotonFightError()
    {
        MapScreen.Get.Show();
        ShowWindowErrorConnect();
    }

    private void ShowWindowErrorConnect()
    {
        MessageWindow.Show(new MessageWindowParams(
            "Невозожно начать бой",
            string.Empty,
            string.Empty,
            null,
            "Ok",
            null,
            "CANCEL",
            MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE,
            KeyCode.None,
            WindowController.GameEvent.IN_MAP,
            -1
            ));
    }
}
