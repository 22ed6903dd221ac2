using engine.controllers;
using engine.data;
using engine.integrations;
using engine.network;
using engine.system;

/// <summary>
/// The application root: loads the reference and user data, then shows the first screen.
/// </summary>
public class AppController : BaseAppController
{
    #region static
    private static AppController _instance;

    public static AppController Get
    {
        get { return _instance ?? (_instance = new AppController()); }
    }
    #endregion

    /// <summary>
    /// Where the reference data lies and which version of it this client loads.
    /// </summary>
    public readonly DeployInfo Deploy = new DeployInfo(string.Empty, "scheme", "data", AppVersion.DeployVersion);

    /// <summary>
    /// The device camera may not be used for the AR view.
    /// </summary>
    public bool IsBlockAR;

    private AppController()
    {
        Instance = this;
        SrvInfo = new ServerInfo { AppKey = "pixelmon" };
    }

    public override void Init()
    {
        AppStateController.Get.SetState(AppStateController.States.APP_INIT);
        InitScreen.Get.Show();

        AppStateController.Get.SetState(AppStateController.States.DATA_INIT);
        StorageController.Get.Subscribe(OnDataInitComplete, StorageController.StatusEvent.INIT_DATA_COMPLETE);
        StorageController.Get.Init(Deploy.deployLocalPath, Deploy.schemeName, Deploy.deployVersion);
    }

    public override void ReloadApp()
    {
        Init();
    }

    private void OnDataInitComplete()
    {
        StorageController.Get.Unsubscribe(OnDataInitComplete, StorageController.StatusEvent.INIT_DATA_COMPLETE);
        AppStateController.Get.SetState(AppStateController.States.DATA_INIT_COMPLETE);
        // The maps get their settings, rewards and bots from the tables just loaded.
        MapDataController.Get.SetInnerLinks();
        IntegrationsManager.Get.Init();
        AppStateController.Get.SetState(AppStateController.States.APP_INIT_COMPLETE);

        if (!UserController.Get.HasUserData)
        {
            PersScreen.Get.Show();
            return;
        }

        UserController.Get.InitUserData();
        MapScreen.Get.Show();
    }
}
