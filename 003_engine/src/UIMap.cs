/*
 * Drives the map HUD: coin, lure and cup counters, the compass, the joystick, the menu badge, and
 * ad reward animations. Awake runs Init, which registers the instance, fills the counters and
 * subscribes to user, item, notification and window events. It also listens for map loading state,
 * but only until the first load finishes. Two ad flows run here. OnAds holds back the normal coin
 * update and plays a delayed coin animation. OnShowAdvFromMap projects a world point onto the HUD
 * and flies the granted item's icon to the lure or deck button in LateUpdate. OnDestroy removes
 * every subscription. The button handlers open windows.
 */
using System;
using System.IO;
using engine.events;
using engine.unity;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIMap : MonoBehaviour
{
    /// <summary>
    /// Set in Init and cleared in OnDestroy, so Get returns null when no HUD instance is alive.
    /// </summary>
    private static UIMap _instance;

    public static UIMap Get
    {
        get { return _instance; }
    }

    public GameObject CheatsPanel;
    public GameObject UIWidget;
    public UIWidget CoinsWidget;
    public UILabel CoinsCnt;
    public UILabel LuresCnt;
    public UISprite compass;
    public UIWidget animatedCoins;
    public UILabel adsText;
    public UILabel cups;
    public UIButton pvpBtn;
    public UILabel loadingLabel;
    public UISprite deckBtnIcon;
    public UISprite profileBtnIcon;

    public UIButton astralTwinBtn;

    public UIWidget joistick;
    public GameObject mobileControl;
    public UIJoystickController joystickController;
    public GameObject MenuBtnNotif = null;
    public UILabel MenuBtnNotifLabel = null;

    public GameObject mapAdsAnimation;
    public UITexture mapAdsAnimationIcon;
    public GameObject lureIcon;

    public GameObject adsContainer;

    private PlayerControlController _playerCC;

    private Animation _animCoins;
    private Animation _animCoinsCount;
    /// <summary>
    /// Set by OnShowAdvFromMap and cleared by the next ARTIKUL_ADD, so only the first added item
    /// after an ad starts the animation.
    /// </summary>
    private bool waitArtikulFromAds = false;
    /// <summary>
    /// adsCodeAnimation and its timer drive the flight in LateUpdate; the three positions are in
    /// the local space of mapAdsAnimation's parent.
    /// </summary>
    private bool adsCodeAnimation = false;
    private float adsCodeAnimationTimer = 0;
    private Vector3 adsMapPos = Vector3.zero;
    private Vector3 startAdsAnimationPos = Vector3.zero;
    private Vector3 finalAdsAnimationPos = Vector3.zero;

    /// <summary>
    /// Static, so it outlives HUD instances: after the first map load ends, later instances never
    /// subscribe to loading state and keep the loading label hidden.
    /// </summary>
    private static bool _isFirstLoadingMap = false;

    private void Awake()
    {
        Init();
        ResetJoistickPosition();
    }

    private void OnEnable()
    {
        TutorialController.Get.Play(TutorialController.PlayPoint.MAP_UI_READY);
    }

    private void Update()
    {
        // With auto-rotate on, the compass follows the heading in shared data; otherwise it
        // follows the camera's compass rotation. The value is applied around the UI's Z axis.
        float rotation = _playerCC.SharedData.autoRotate ? _playerCC.SharedData.compassHeading : _playerCC.playerComponents.PlayerCameraController.CurrentCompassRotation;
        compass.cachedTransform.rotation = Quaternion.Euler(0, 0, rotation);
    }

    private void OnDestroy()
    {
        UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, OnUserArtikuChanged);
        // ARTIKUL_ADD and the ad's USER_MONEY_CHANGED are removed here as well, because a
        // subscription from an ad reward may still be pending.
        UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_ADD, OnArtikulFronAdvAdd);
        UserController.Unsubscribe(UserController.EventType.USER_MONEY_CHANGED, OnAdsUserMoneyChanged);
        UserController.Unsubscribe(UserController.EventType.USER_MONEY_CHANGED, OnUserMoneyChanged);
        UserController.Unsubscribe(UserController.EventType.USER_CHANGED, OnUserChanged);
        UserBtnNotifController.Unsubscribe(UserBtnNotifController.EventType.MENU_CNT_UPDATE, OnMenuNotifUpdate);

        BaseGameWindow.Unsubscribe(BaseGameWindowType.None, OnStateGameWindow);

        DependSceneEvent<ChangeMapLoadingStateEvent, ChangeMapLoadingStateEventArgs>.GlobalUnsubscribe(OnMapLoadingChangeState);

        // Clears the instance last, after every handler that could touch it has been removed.
        UIMapNamesController.Hide(true);

        _instance = null;
    }

    private void Init()
    {
        _instance = this;

        if (CheatsPanel != null)
            NGUITools.SetActive(CheatsPanel, false);

        // Starts hidden; OnMapLoadingChangeState shows the label while a map load is in progress.
        NGUITools.SetActive(loadingLabel.gameObject, false);

        BaseGameWindow.Subscribe(BaseGameWindowType.None, OnStateGameWindow);

        // Needs the player unit to exist at Awake, because Update, UpdateControl and
        // OnCompassClick read _playerCC.
        _playerCC = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerControlController>();
        _animCoins = animatedCoins.GetComponent<Animation>();
        _animCoinsCount = CoinsWidget.GetComponent<Animation>();

        // Null event data is enough, because the handler reads the count from the controller.
        OnMenuNotifUpdate(null);

        deckBtnIcon.spriteName = CustomContentController.Get.useCustomCube ? "pokecub_2d_custom" : "pokecub_2d";
        profileBtnIcon.spriteName = CustomContentController.Get.useCustomCube ? "icon_profile_custom" : "icon_profile";

        NGUITools.SetActive(animatedCoins.gameObject, false);
        NGUITools.SetActive(mapAdsAnimation.gameObject, false);
        CoinsCnt.text = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS).ToString();
        LuresCnt.text = UserArtikulController.Get.GetLuresCount().ToString();
        cups.text = UserController.Get.CurrentUser.user.cups.ToString();
        adsText.text = string.Format(
            LocalizationManager.GetTranslate("ui.map.ads"),
            SettingsController.Get.CubesCntForAds);

        UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, OnUserArtikuChanged);
        UserController.Subscribe(UserController.EventType.USER_MONEY_CHANGED, OnUserMoneyChanged);
        UserController.Subscribe(UserController.EventType.USER_CHANGED, OnUserChanged);
        UserBtnNotifController.Subscribe(UserBtnNotifController.EventType.MENU_CNT_UPDATE, OnMenuNotifUpdate);

        // Subscribes only until the first map load has completed.
        if (!_isFirstLoadingMap)
        {
            DependSceneEvent<ChangeMapLoadingStateEvent, ChangeMapLoadingStateEventArgs>.GlobalSubscribe(OnMapLoadingChangeState);
        }

        UpdateControl();

        UIMapNamesController.Show();
    }

    private void OnStateGameWindow(GameWindowEventArg args)
    {
        if (!args.IsOpen)
        {
            switch (args.WindowType)
            {
                case BaseGameWindowType.TutorialHelper:
                case BaseGameWindowType.LureHelper:
                    // When a tutorial or lure helper closes and no other window is open, the menu
                    // opens.
                    if (WindowController.Get.ShowWindowsCount == 0)
                    {
                        MenuWindow.Show();
                    }
                    break;
            }
        }
    }

    private void OnMenuNotifUpdate(UserBtnNotifController.EventData eventData)
    {
        MenuBtnNotifLabel.text = UserBtnNotifController.Get.MenuBtnCnt().ToString();
        NGUITools.SetActive(MenuBtnNotif.gameObject, UserBtnNotifController.Get.MenuBtnCnt() > 0);
    }

    private void OnUserMoneyChanged(UserController.EventData eventData)
    {
        // While the ad handler is still subscribed, this update is skipped, so the coin counter
        // changes only in OnCoinsAnimationComplete, after the fly animation.
        if (UserController.Contains(UserController.EventType.USER_MONEY_CHANGED, OnAdsUserMoneyChanged))
        {
            return;
        }

        if (eventData.intValue0 != (int) MoneyType.MONEY_TYPE_COINS)
            return;

        CoinsCnt.text = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS).ToString();        
    }

    private void OnAdsUserMoneyChanged(UserController.EventData eventData)
    {
        if (eventData.intValue0 != (int)MoneyType.MONEY_TYPE_COINS)
            return;

        // Cancelling before invoking restarts the 0.3 s delay, so several coin changes in quick
        // succession start a single animation.
        CancelInvoke("CoinsAnimationStart");
        Invoke("CoinsAnimationStart", 0.3f);
    }

    private void OnUserChanged(UserController.EventData eventData)
    {
        cups.text = UserController.Get.CurrentUser.user.cups.ToString();
    }

    private void OnUserArtikuChanged(UserArtikulController.EventData args)
    {
        ArtikulData artikul = ArtikulController.Get.GetArtikul(args.artikulId);
        // Only consumables change the lure count; unknown ids are ignored.
        if (artikul == null || artikul.artikulType != ArtikulType.CONSUMABLES)
            return;

        LuresCnt.text = UserArtikulController.Get.GetLuresCount().ToString();
    }
    
    public void OnShowAdvFromMap(Vector3 advPos)
    {
        UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_ADD, OnArtikulFronAdvAdd);
        waitArtikulFromAds = true;
        adsMapPos = advPos;
    }

    private void OnArtikulFronAdvAdd(UserArtikulController.EventData args)
    {
        if (!waitArtikulFromAds)
            return;

        // The flag is cleared before the type check, so a non-consumable item also ends the wait.
        waitArtikulFromAds = false;

        ArtikulData artikul = ArtikulController.Get.GetArtikul(args.artikulId);
        if (artikul == null || artikul.artikulType != ArtikulType.CONSUMABLES)
            return;

        PlayerComponents playerComponents = MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerComponents>();
        Camera playerCamera = playerComponents.PlayerCameraController.PlayerCamera;

        // The result is in screen pixels with the origin at the bottom-left. The lines below scale
        // it by root width over screen width, then subtract half the root size to centre the
        // origin. For example, a 1920-wide screen and a 1280×720 root turn pixel (960, 540) into
        // (640, 360), then (0, 0).
        Vector3 screenPos = playerCamera.WorldToScreenPoint(adsMapPos);

        UIWidget rootWidget = mapAdsAnimation.transform.parent.GetComponent<UIWidget>();

        screenPos *= rootWidget.width;
        screenPos /= Screen.width;
        screenPos.z = 0;

        screenPos.x -= rootWidget.width / 2;
        screenPos.y -= rootWidget.height / 2;

        mapAdsAnimation.transform.localPosition = screenPos;

        NGUITools.SetActive(mapAdsAnimation.gameObject, true);
        // The icon texture is loaded from the icons resource path combined with the item's trimmed
        // image path.
        mapAdsAnimationIcon.mainTexture = Resources.Load(Path.Combine(ImageDefinitions.PathToIcons, artikul.imagePath.Trim())) as Texture;

        // Timeline: the flight starts at 0.5 s and lasts 0.5 s, and OnAdvAnimationEnd hides the
        // icon at 1.5 s, leaving it 0.5 s at the target.
        if (artikul.id == (int)ArtikulDefinitions.ArtikulID.LURE)
            Invoke("StartLureFly", 0.5f);
        else
            Invoke("StartOtherFly", 0.5f);
        
        Invoke("OnAdvAnimationEnd", 1.5f);

        UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_ADD, OnArtikulFronAdvAdd);
    }

    private void StartLureFly()
    {
        adsCodeAnimation = true;
        adsCodeAnimationTimer = 0;

        startAdsAnimationPos = mapAdsAnimation.transform.localPosition;
        // The world position of the target is converted into the parent's local space, so it
        // matches the start value taken from localPosition.
        finalAdsAnimationPos = mapAdsAnimation.transform.parent.InverseTransformPoint(lureIcon.transform.position);
    }

    private void StartOtherFly()
    {
        adsCodeAnimation = true;
        adsCodeAnimationTimer = 0;

        startAdsAnimationPos = mapAdsAnimation.transform.localPosition;
        finalAdsAnimationPos = mapAdsAnimation.transform.parent.InverseTransformPoint(deckBtnIcon.transform.position);
    }

    void LateUpdate()
    {
        if (!adsCodeAnimation)
            return;

        adsCodeAnimationTimer += Time.deltaTime;

        Vector3 newPos;
        // Linear move over 0.5 s; a timer of 0.25 places the icon halfway. The first frame at or
        // past 0.5 snaps it to the target and stops the flight.
        if (adsCodeAnimationTimer < 0.5f)
            newPos = startAdsAnimationPos + (finalAdsAnimationPos - startAdsAnimationPos) * (adsCodeAnimationTimer / 0.5f);
        else
        {
            newPos = finalAdsAnimationPos;
            adsCodeAnimation = false;
        }

        mapAdsAnimation.transform.localPosition = newPos;
    }


    private void OnAdvAnimationEnd()
    {
        NGUITools.SetActive(mapAdsAnimation.gameObject, false);
    }

    public void UpdateControl()
    {
        // Shows the joystick when the player moves by joystick, and the other mobile control
        // otherwise.
        bool movingByJoistick = _playerCC.SharedData.currentTypeMoving == ProcessSharedData.TypeMoving.Joystick;

        mobileControl.SetActive(!movingByJoistick);
        joystickController.gameObject.SetActive(movingByJoistick);        
    }

    private void OnMapLoadingChangeState(ChangeMapLoadingStateEventArgs args)
    {
        NGUITools.SetActive(loadingLabel.gameObject, args.isStart);
        if (!args.isStart)
        {
            _isFirstLoadingMap = true;

            engine.events.DependSceneEvent<engine.events.ChangeMapLoadingStateEvent, engine.events.ChangeMapLoadingStateEventArgs>.GlobalUnsubscribe(OnMapLoadingChangeState);
        }
    }

    public void ResetJoistickPosition()
    {
        engine.unity.JoisticPosition jposition = UserController.Get.CurrentUser.settings.joistickPosition;
        // Values other than Right and Left leave the joystick where it is.
        switch (jposition)
        {
            case engine.unity.JoisticPosition.Right:
                joistick.transform.position = Get.joystickController.joistickRightPosition.position;
                break;

            case engine.unity.JoisticPosition.Left:
                joistick.transform.position = Get.joystickController.joistickLeftPosition.position;
                break;
        }
        Get.joystickController.PlayAnimation(true);
        // Touch bounds are recalculated 0.2 s later, after the joystick has moved and its
        // animation has started.
        Invoke("UpdateUIJoystick", 0.2f);
    }

    private void UpdateUIJoystick()
    {
        Get.joystickController.uiJoystick.touchArea.RecalculateBounds();
    }

    private void CoinsAnimationStart()
    {
        // Removing the ad handler here lets OnUserMoneyChanged update the counter again.
        UserController.Unsubscribe(UserController.EventType.USER_MONEY_CHANGED, OnAdsUserMoneyChanged);
        
        NGUITools.SetActive(animatedCoins.gameObject, true);
        _animCoins.Play("AdsBlockCoin");

        CancelInvoke("OnCoinsAnimationComplete");
        // The counter is refreshed 1.6 s after the coin animation starts; cancelling first keeps
        // only one pending refresh.
        Invoke("OnCoinsAnimationComplete", 1.6f);

        SoundsController.Play(AudioEvent.CUBES_FLY);
    }

    private void OnCoinsAnimationComplete()
    {
        ActiveAnimation.Play(_animCoinsCount, "GemsChange", AnimationOrTween.Direction.Forward);
        NGUITools.SetActive(animatedCoins.gameObject, false);
        CoinsCnt.text = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS).ToString();
    }

    public void OnFight()
    {
        // With fewer than three monsters, a message is shown instead of the enemy search.
        if (UserPixelmonController.Get.GetUserPixelMons().Count < 3)
        {
            MessageWindow.Show(new MessageWindowParams(
                LocalizationManager.GetTranslate("trainer_no_pokemon.info"),
                LocalizationManager.GetTranslate("trainer_no_pokemon.title"),
                string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
        }
        else
        {
            SearchEnemyWindow.Show();
        }
    }
    public void OnDeck()
    {
        MenuWindow.Show();
    }

    public void OnRating()
    {
        RatingWindow.Show();
    }

    public void OnProfile()
    {
        ProfileWindow.Show();
    }

    public void OnSettings()
    {
        SettingsWindow.Show();
    }

    public void OnBank()
    {
        BankWindow.Show();
    }

    public void OnShop()
    {
        ShopWindow.Show(ShopItemsBlockType.NONE);
    }

    public void OnInventory()
    {
        InventoryWindow.Show();
    }

    public void OnIncubator()
    {
        IncubatorWindow.Show();
    }

    public void OnLeague()
    {
        LeaguesWindow.Show();
    }

    public void OnAds()
    {
        // The collider is disabled for 3 seconds, so repeated taps cannot start another ad.
        adsContainer.GetComponent<BoxCollider>().enabled = false;

        Invoke("AdActivate", 3);

        // Subscribed before the ad is shown, so coins granted by the ad reach the animation path.
        UserController.Subscribe(UserController.EventType.USER_MONEY_CHANGED, OnAdsUserMoneyChanged);

        AdsController.Get.ShowAd(engine.integrations.IntegrationEventAdPlace.COMMON);
    }
    private void AdActivate()
    {
        adsContainer.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnLureClick()
    {
        UserArtikul userlure = UserArtikulController.Get.GetUserArtikulByArtikulId(ArtikulController.Get.GetLureData().id);
        // If the player has no lure entry, or an amount of zero, the shop opens on the lure
        // section.
        if (userlure != null && userlure.amount > 0)
        {
            MonoSingleton<LureController>.Get.InitLureNearPlayer();
        }
        else
        {
            ShopWindow.Show(ShopItemsBlockType.LURE);
        }
    }

    public void OnCompassClick()
    {
        _playerCC.autoRotate = true;
    }

    public void OnCupsClick()
    {
        MessageWindow.Show(new MessageWindowParams(
            LocalizationManager.GetTranslate("ui.cups_info.info"),
            LocalizationManager.GetTranslate("ui.cups_info.title"),
            string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
    }

    public void OnAstralTwinConsClick()
    {
        AstralTwinController.Get.StartAstralTwin();

        // The joystick is repositioned 0.2 s after the astral twin starts.
        Invoke("ResetJoistickPosition", 0.2f);
    }
}
