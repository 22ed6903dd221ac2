/*
 * Runs the kill cam screen as a single shared instance that Get creates on first use. Show asks
 * ScreenController to display it unless it is already active. Init then queues an operation that
 * sets the app state to IN_KILL_CAM, loads the UIKillCam prefab into _killCamUI and dispatches
 * IN_FIGHT to the windows. Release destroys that loaded UI.
 */
using UnityEngine;
using engine.unity;
using engine.operations;
using engine.controllers;

/// <summary>
/// Model for KillCam
/// </summary>
[ScreenParams(BaseGameScreenType.KILLCAM_RACE)]
public class KillCamScreen : BaseGameScreen
{
    #region Fields

    private GameObject _killCamUI; // Holder for KillCam UI

    #endregion

    #region Properties

    private static KillCamScreen _instance;
    public static KillCamScreen Get
    {
        get { return _instance ?? (_instance = new KillCamScreen()); }
    }

    #endregion

    #region Public methods

    public void Show()
    {
        if (IsActive)
        {
            return;
        }

        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        base.Init();

        InitKillCam();
    }

    public override void Release()
    {
        DestroyKillCamUI();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Init KillCam
    /// </summary>
    private void InitKillCam()
    {
        // The UI is loaded inside the queued operation, so it appears when OperationsManager runs
        // the operation rather than during Init itself.
        var operation = new SeveralOperations(new ActionOperation(() =>
        {
            AppStateController.Get.SetState(AppStateController.States.IN_KILL_CAM);

            // Show UI
            ShowKillCamUI();

            // Enable GUI
            WindowController.Get.DispatchEvent(WindowController.GameEvent.IN_FIGHT);
        }));

        OperationsManager.Get.Add(operation);
    }

    /// <summary>
    /// Show KillCam UI
    /// </summary>
    private void ShowKillCamUI()
    {
        _killCamUI = ScreenController.Get.LoadUI("UIKillCam", true);
    }

    /// <summary>
    /// Destroy KillCam UI
    /// </summary>
    private void DestroyKillCamUI()
    {
        Object.Destroy(_killCamUI);
    }

    #endregion
}
