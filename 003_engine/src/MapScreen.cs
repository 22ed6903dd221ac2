/*
 * Loads the "Map" scene and, once the scene is in, builds the map HUD and starts the controllers
 * the map needs. The screen is a lazily created singleton. Init subscribes to tile activation and
 * queues a scene load followed by OnLoadLevel. Load progress is reported in the 90–100 range of
 * the loading bar. OnLoadLevel moves the app state through GAME_LOADING_COMPLETE to IN_MAP, loads
 * the UIMap prefab, opens any window requested through Show(needOpenWindow), and creates the
 * singleton controllers. Release removes the subscription and destroys the HUD.
 */
using System;
using ActionStreetMap.Explorer.Themes;
using engine.controllers;
using engine.events;
using engine.helpers;
using engine.operations;
using engine.unity;
using UnityEngine;

[engine.unity.ScreenParams(BaseGameScreenType.MapScreen)]
public class MapScreen : BaseGameScreen
{
    private static MapScreen _instance;
    public static MapScreen Get
    {
        // Show passes _instance to the ScreenController, so the screen must be reached through Get
        // for that field to be set.
        get { return _instance ?? (_instance = new MapScreen()); }
    }

    private GameObject _mapUI;
    private Notifies _notifies;

    private string _mapSceneName = "Map";
    /// <summary>
    /// Read by ShowNeedWindow after the scene loads, then reset to None, so each request opens its
    /// window once.
    /// </summary>
    private BaseGameWindowType _needOpenWindow = BaseGameWindowType.None;

    /// <summary>
    /// Initialised from Utility.GetDayTime when the type is first used; OnTileActivate compares the
    /// current day time against this value.
    /// </summary>
    public static DayTime currentDayTime = Utility.GetDayTime();
    
    public void Show(BaseGameWindowType needOpenWindow)
    {
        _needOpenWindow = needOpenWindow;
        Show();
    }
    
    public void Show()
    {
        if (IsActive)
            return;

        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        ASMController.Subscribe(ASMController.EventType.TILE_ACTIVATE, OnTileActivate);

        base.Init();
        
        InitMap();
    }

    public override void Release()
    {
        // Pairs with the Subscribe in Init so the handler does not outlive the screen.
        ASMController.Unsubscribe(ASMController.EventType.TILE_ACTIVATE, OnTileActivate);

        DestroyMapUI();
    }

    private void OnTileActivate(ActionStreetMap.Core.BaseASMEventData obj)
    {
        // When the day/night phase reported now differs from the stored one, the map scene is
        // reset for the current phase.
        if (currentDayTime != Utility.GetDayTime())
        {
            MapDayNightController.ResetScene(Utility.GetDayTime());
        }
    }

    private void ShowMapUI()
    {
        // The loading window stays up for the whole scene load and is hidden only here, just
        // before the HUD prefab is loaded.
        LoadingWindow.HideWindow();

        _mapUI = ScreenController.Get.LoadUI("UIMap", true);
        _notifies = Notifies.Get;
    }

    private void ShowNeedWindow()
    {
        if (_needOpenWindow == BaseGameWindowType.None)
            return;

        switch (_needOpenWindow)
        {
            case BaseGameWindowType.MenuWindow:
                MenuWindow.Show();
                break;
        }

        _needOpenWindow = BaseGameWindowType.None;
    }

    private void DestroyMapUI()
    {
        UnityEngine.Object.Destroy(_mapUI);
    }

    public void SetActiveUI(bool isActive)
    {
        if (_mapUI == null)
            return;

        _mapUI.SetActive(isActive);
    }

    public void SetActiveUIWidget()
    {
        // Does nothing while the screen is inactive.
        if (!IsActive)
            return;

        UIMap umap = _mapUI.GetComponent<UIMap>();
        if (umap == null)
            return;

        // Toggles the widget, and the tagged widget scene, if one exists, is given the same new
        // state so both stay in step.
        bool active = !umap.UIWidget.activeSelf;
        NGUITools.SetActiveSelf(umap.UIWidget, active);

        GameObject widgetScene = GameObject.FindGameObjectWithTag(LayerDefinitions.UIWidgetScene);
        if (widgetScene != null)
            NGUITools.SetActiveSelf(widgetScene, active);
    }

    private void InitMap()
    {
        AppStateController.Get.SetState(AppStateController.States.GAME_LOADING);

        LoadLevelOperation loadLevelOperation = new LoadLevelOperation(_mapSceneName, false);
        loadLevelOperation.ProgressDispather.Subscribe(OnChangeProgressLoading);

        // OnLoadLevel is grouped after the scene load, so HUD setup waits for the level.
        SeveralOperations mapOperations = new SeveralOperations(new Operation[]
        {
            loadLevelOperation, 
            new ActionOperation(OnLoadLevel)
        });

        OperationsManager.Get.AddToNewQueue(mapOperations);
    }

    private void OnLoadLevel()
    {
        AppStateController.Get.SetState(AppStateController.States.GAME_LOADING_COMPLETE);

        ShowMapUI();
        
        ShowNeedWindow();

        // The controllers are created after the HUD and any requested window exist.
        MonoSingleton<MapPointSpawnController>.Get.EnsureCreated();
        MonoSingleton<NotificationController>.Get.EnsureCreated();
        MonoSingleton<LureController>.Get.EnsureCreated();
        MonoSingleton<NoInternetWindowController>.Get.EnsureCreated();
        MonoSingleton<TileLoadIndicatorController>.Get.EnsureCreated();

        // The IN_MAP state and event come last, once every controller above has been created.
        AppStateController.Get.SetState(AppStateController.States.IN_MAP);
        WindowController.Get.DispatchEvent(WindowController.GameEvent.IN_MAP);
    }

    private void OnChangeProgressLoading(float fraction)
    {
        float progressFrom = 90;
        float progressTo = 100;
        // Maps the load fraction 0..1 onto 90..100; for example, fraction 0.5 gives 90 + 10 × 0.5
        // = 95. One cached args object is reused for every dispatch.
        float currentProgress = progressFrom + (progressTo - progressFrom)*fraction;
        LoadingProgressEventArgs.CacheEvent.progress = currentProgress;
        LoadingProgressEventArgs.CacheEvent.message = "Loading Lobby";
        LoadingProgressEvent.GlobalDispatch(LoadingProgressEventArgs.CacheEvent);
    }
}
