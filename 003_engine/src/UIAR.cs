/*
 * Drives an AR screen that overlays objects on the device camera or on a still background. Init
 * must run first: it hides active map tiles and mob spawning, spawns the catch-field prefab at
 * globalYshift and takes its camera, background, photo image and capture UI into fields, and sets
 * the gyro start rotation. StartCamera then either starts device capture through InitCamera, when
 * the user's activeAR setting is on, or runs only the gyro. Update fails the start after three
 * seconds without a capture callback. Subclasses hook in through the virtual properties and the
 * InitCamera callbacks. OnHide restores the map and multi-touch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using engine.unity;
using System.Collections;
using Tastybits.CamCap;
using UI = UnityEngine.UI;

public class UIAR : MonoBehaviour {
    static public int CameraFPSStatic = 0;
    static public int CameraHeightStatic = 0;

    /// <summary>
    /// Subclasses return true to let the gyro turn the scene when the camera is off. StartCamera
    /// then takes the gyro-only path, and CameraOff leaves the gyro running.
    /// </summary>
    public virtual bool useGyroWithoutCamera {
        get {
            return false;
        }
    }

    public UIWidget    Container;
    public GameObject  ButtonBack;

    public GameObject ButtonCameraOn;
    public GameObject ButtonCameraOff;
    public GameObject ButtonCameraPhoto;
    public GameObject ButtonCameraPhotoOff;
    public GameObject ButtonCameraScreenShot;
    public UISprite   photoSprite;

    protected const string CatchPrefab = "Prefabs/PokemonCatcherField/PokemonCatcherField";

    protected GameObject         mainGameObject;
    [HideInInspector] public Camera perspectiveCamera;
    private   Transform          _perspectiveCameraCT;
    /// <summary>
    /// Cached on first read, so perspectiveCamera must already be set, which Init does, before this
    /// is used.
    /// </summary>
    public    Transform perspectiveCameraCT {
        get {
            if (_perspectiveCameraCT == null) {
                _perspectiveCameraCT = perspectiveCamera.transform;
            }
            return _perspectiveCameraCT;
        }
    }

    [HideInInspector] public GameObject bkg;

    [HideInInspector] public GameObject objectContainer;
    [HideInInspector] public Canvas     circleCanvas;

    protected UI.RawImage photoTexture;
    protected GameObject  CatchField;
    protected CameraCaptureUI cameraCaptureUI;

    protected PokemonCatchField pokemonCatchField;
    protected Vector3           cameraStartRotation;
    protected bool              noCamera;
    protected bool              cameraStarting;
    private   float             cameraStartingTime;
    protected bool              snapshotActive;
    protected bool              cameraActive;

    private Transform _cachedMainObjectTransform;
    /// <summary>
    /// Cached on first read; mainGameObject must be assigned before the first access.
    /// </summary>
    public  Transform MainObjectTransform {
        get {
            if (_cachedMainObjectTransform == null) {
                _cachedMainObjectTransform = mainGameObject.transform;
            }
            return _cachedMainObjectTransform;
        }
    }

    /// <summary>
    /// Holds only the map tiles HideUnnecessaryObjects switched off, so ShowHidedObjects turns back
    /// on exactly those and leaves tiles that were already inactive alone.
    /// </summary>
    private List<GameObject> _hidedObjects        = new List<GameObject>();

    public int Height {
        get {
            return Container.height;
        }
    }

    public int Width {
        get {
            return Container.width;
        }
    }

    //-------------Global y------------
    public virtual float globalYshift {
        // Init spawns the catch field at this height, 10000 units below the origin in the base
        // class.
        get {
            return -10000f;
        }
    }

    //-------------Camera calculations------------

    public virtual float   CircleZPosition { get { return 2.4f; } }

    /// <summary>
    /// Gives world units per UI pixel at CircleZPosition. For example, with a 60° field of view,
    /// tan 30° ≈ 0.577, so CameraHeight ≈ 0.577 × 2.4 × 2 ≈ 2.77. With an activeHeight of 1280 the
    /// coefficient is about 0.00217.
    /// </summary>
    public float ScreenCoef {
        get { return CameraHeight / UIRootHeight; }
    }

    private float uiRootHeight;
    public  float UIRootHeight {
        get {
            // Zero means not yet read, so the value is cached after the first non-zero read.
            if (uiRootHeight == 0f) {
                uiRootHeight = ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight;
            }
            return uiRootHeight;
        }
    }

    private float tanCameraView;
    public float TanCameraView {
        get {
            // Computed once, so a later change to fieldOfView is not reflected here.
            if (tanCameraView == 0) {
                tanCameraView = Mathf.Tan(perspectiveCamera.fieldOfView / 2 * Mathf.Deg2Rad);
            }
            return tanCameraView;
        }
    }

    //
    // Calculate a field of view CameraView with a coefficient radius at a specified distance circleZPoition
    // 
    public float CameraHeight {
        get {
            // The visible height of a perspective frustum at distance d is 2 × d × tan(fov / 2).
            return TanCameraView * CircleZPosition * 2;
        }
    }

    //------------
    public void Init () {
        // Multi-touch stays off while this screen is up, and OnHide turns it back on.
        ScreenController.Get.UiRoot.transform.GetComponentInChildren<UICamera>().allowMultiTouch = false;
        
        HideUnnecessaryObjects();
        // Instantiate returns an Object, so the result is cast back to GameObject before its
        // components are read.
        GameObject pref   = Resources.Load<GameObject>(CatchPrefab);
                   pref   = Instantiate(pref, new Vector3(0f, globalYshift, 0f), Quaternion.identity) as GameObject;
        CatchField        = pref;

        PokemonCatchField fieldComponent = pref.GetComponent<PokemonCatchField>();
        pokemonCatchField = fieldComponent;

        // The circle canvas, pokeball and pike start hidden.
        fieldComponent.circleCanvas.gameObject.SetActive(false);
        fieldComponent.pokeball.gameObject.SetActive(false);
        fieldComponent.pike.gameObject.SetActive(false);

        this.bkg            = fieldComponent.bkg;
        this.photoTexture   = fieldComponent.photo;
        this.cameraCaptureUI   = fieldComponent.cameraCaptureUI.GetComponent<CameraCaptureUI>();
        this.perspectiveCamera = fieldComponent.myCamera;

        this.objectContainer = fieldComponent.pokemonContainer;
        this.circleCanvas    = fieldComponent.circleCanvas;

        // Awake is called by hand here, before the capture UI object is switched off a few steps
        // later.
        this.cameraCaptureUI.Awake();

        this.bkg.SetActive(true);
        this.photoTexture.gameObject.SetActive(false);
        this.cameraCaptureUI.gameObject.SetActive(false);

        // The camera and its parent take the gyro's start rotations. The result is stored so that
        // CameraOff can put the camera back there.
        perspectiveCameraCT.localEulerAngles       = GyroController.Get.GetStartCameraRotation;
        perspectiveCameraCT.parent.localEulerAngles = GyroController.Get.GetStartCameraParentRotation;
        cameraStartRotation = perspectiveCameraCT.localEulerAngles;
        GyroController.Get.SetCamera(perspectiveCamera.gameObject);

        // Starting state: only the camera-on button is visible until StartCamera or the user turns
        // the camera on.
        ButtonCameraOn.SetActive(true);
        ButtonCameraOff.SetActive(false);
        ButtonCameraPhoto.SetActive(false);
        ButtonCameraPhotoOff.SetActive(false);
        ButtonCameraScreenShot.SetActive(false);
        photoSprite.gameObject.SetActive(false);
    }
    //----
    public void StartCamera () {
        // Blocked AR goes through the error path with save false, so the user's AR setting is
        // kept. noCamera still becomes true, so the camera toggles stay hidden.
        if (AppController.Get.IsBlockAR) {
            CameraStartError("[UIAR::Init] AppController.Get.IsBlockAR = true", false);
            return;
        }

        if (UserController.Get.CurrentUser.settings.activeAR) {
            // Rendering stays off until the capture callback turns the camera back on, whether or
            // not the start succeeded. The coroutine runs InitCamera right away in its first step.
            perspectiveCamera.enabled = false;
            StartCoroutine(InitCameraOnStart());
        } else if (useGyroWithoutCamera) {
            GyroController.Get.active = true;
            GyroController.Get.Update();

            Vector3 curRotation = perspectiveCameraCT.rotation.eulerAngles;
            // Only the yaw is copied, so objects in the container stay level.
            objectContainer.transform.localEulerAngles = new Vector3(0f, curRotation.y, 0f);
            
            InitCameraVirtual();
            ButtonCameraOn.SetActive(true);
        }
    }

    //----
    public virtual void OnHide () {
        ScreenController.Get.UiRoot.transform.GetComponentInChildren<UICamera>().allowMultiTouch = true;
        
        ShowHidedObjects();
        // Drops the shop-window subscription, so OnHideShopWindow is not run after this screen has
        // gone.
        ShopWindow.OnHideEvent -= OnHideShopWindow;
    }

    public virtual void ShowUI () {
        ButtonBack.SetActive(true);
        // After a start error (noCamera), neither camera toggle is shown again.
        if (!noCamera) {
            if (cameraActive) {
                ButtonCameraOff.SetActive(true);
            } else {
                ButtonCameraOn.SetActive(true);
            }
        }
    }
    public virtual void HideUI () {
        ButtonCameraOn.SetActive(false);
        ButtonCameraOff.SetActive(false);
        ButtonCameraPhoto.SetActive(false);
        ButtonCameraPhotoOff.SetActive(false);

        ButtonBack.SetActive(false);
    }

    //--
    public virtual void Start () {

    }

    public virtual void Update () {
        // Watchdog armed by InitCamera. If the capture callback has not cleared cameraStarting
        // within 3 seconds, about 180 frames at 60 fps, the start is treated as failed.
        if (cameraStarting) {
            cameraStartingTime += Time.deltaTime;

            if (cameraStartingTime >= 3f) {
                cameraStartingTime = 0f;
                cameraStarting     = false;
                CameraStartError("[UIAR::InitCamera] camera start ERROR3");
            }
        }
    }

    private IEnumerator InitCameraOnStart() {
        // InitCamera runs in the coroutine's first step; the yield only ends the coroutine.
        InitCamera();
        yield return null;
    }

    public void InitCamera () {
        // Arms the watchdog that Update checks.
        cameraStarting = true;
        cameraStartingTime = 0f;

        try {
            //Set Button State
            ButtonCameraOn.SetActive(false);
            ButtonCameraOff.SetActive(false);
            ButtonCameraPhotoOff.SetActive(false);
            ButtonCameraPhoto.SetActive(false);

            this.cameraCaptureUI.gameObject.SetActive(true);//UI
            GyroController.Get.active = true;
            GyroController.Get.Update();
            Vector3 curRotation = perspectiveCameraCT.rotation.eulerAngles;
            objectContainer.transform.localEulerAngles = new Vector3(0f, curRotation.y, 0f);
            
            InitCameraVirtual();

            cameraActive   = true;
            snapshotActive = false;
            //Camera start  
            CameraCaptureUI.instance.SetActiveAndStartCapture(false, (ok) => {
                bkg.SetActive(false);
                photoTexture.gameObject.SetActive(false);
                perspectiveCamera.enabled = true;
                cameraStarting = false;

                InitCameraCallbackAll();

                if (!ok) {
                    CameraStartError("[UIAR::InitCamera] camera start ERROR1");
                    InitCameraCallbackError();
                } else {
                    ButtonCameraOff.SetActive(true);
                    InitCameraCallbackSuccess();
                }
            });
        } catch {
            // Any exception during setup takes the error path with save true, so the stored AR
            // setting is switched off.
            CameraStartError("[UIAR::InitCamera] camera start ERROR2");
        }
    }

    /// <summary>
    /// Hook called before capture starts and on the gyro-only path, after the container has been
    /// aligned.
    /// </summary>
    public virtual void InitCameraVirtual () {
        
    }
    /// <summary>
    /// Hook called on every capture result, before the success or error hook.
    /// </summary>
    public virtual void InitCameraCallbackAll () {
        
    }

    public virtual void InitCameraCallbackSuccess () {
        
    }

    public virtual void InitCameraCallbackError () {
        
    }

    /// <summary>
    /// noCamera is set only here, and nothing in this class clears it, so after the first error the
    /// camera-on button stays hidden.
    /// </summary>
    public virtual void CameraStartError (string msg, bool save = true) {
        bkg.SetActive(false);
        photoTexture.gameObject.SetActive(false);
        perspectiveCamera.enabled = true;

        noCamera = true;
        CameraOff(save);
    }

    public virtual void CameraOn () {
        // The AR setting is saved as on before the start, so a failed start with save true turns
        // it off again.
        UserController.Get.SetActiveAR(true);
        InitCamera();
    }

    public virtual void CameraOff (bool save = true) {
        ButtonCameraOn.SetActive(!noCamera);
        ButtonCameraOff.SetActive(false);
        ButtonCameraPhoto.SetActive(false);
        ButtonCameraPhotoOff.SetActive(false);
        
        CameraCaptureUI.instance.StopCamera();
        // With useGyroWithoutCamera the gyro keeps turning the scene. Otherwise it stops and the
        // camera goes back to the rotation saved in Init.
        if (!useGyroWithoutCamera) {
            GyroController.Get.active = false;
            perspectiveCameraCT.localEulerAngles = cameraStartRotation;
        }

        bkg.SetActive(true);
        photoTexture.gameObject.SetActive(false);
        cameraCaptureUI.gameObject.SetActive(false);

        cameraActive   = false;
        snapshotActive = false;

        // With save false, for example when AR is blocked, the user's AR setting is left
        // unchanged.
        if (save) {
            UserController.Get.SetActiveAR(false);
        }
    }

    //----
    public virtual void CameraPhotoOn () {
        // Photo mode hides every control and shows only the shutter button.
        HideUI();
        ButtonCameraScreenShot.SetActive(true);
        snapshotActive = true;
    }

    public virtual void CameraPhotoOff () {
        snapshotActive = false;
        ButtonCameraPhotoOff.SetActive(false);
        ShowUI();
        ButtonCameraScreenShot.SetActive(false);
    }

    //-----
    // SCREEN_SHOT
    private void ScreenShotTakeSuccess () {
        ButtonCameraScreenShot.SetActive(true);
    }

    //----
    public void OnCameraOnBtnClick () {
        CameraOn();
    }

    public void OnCameraOffBtnClick () {
        CameraOff();
    }

    public void OnCameraPhotoBtnClick () {
        CameraPhotoOn();
    }

    public void OnCameraPhotoOffBtnClick () {
        CameraPhotoOff();
    }

    public void OnCameraScreenShotBtnClick () {
        // Both buttons are hidden before capture so they are not in the image. The capture itself
        // waits for the end of the frame.
        ButtonCameraScreenShot.SetActive(false);
        ButtonCameraPhotoOff.SetActive(false);             
        StartCoroutine(TakeScreenShotCoroutine());
    }

    //-----

    private void photoAnim () {
        photoSprite.alpha = 0;
        photoSprite.gameObject.SetActive(true);

        TweenAlpha[] alphaTweens = photoSprite.gameObject.GetComponents<TweenAlpha>();
        for (int i = 0; i < alphaTweens.Length; i++) {
            alphaTweens[i].enabled = true;
            alphaTweens[i].ResetToBeginning();
        }
    }

    private IEnumerator TakeScreenShotCoroutine () {
        // Waiting for the end of the frame lets rendering finish, so the capture sees the
        // completed frame.
        yield return new WaitForEndOfFrame();

        // The per-user counter goes up with each shot, so file names do not repeat.
        string myFilename = string.Format("Pixelmon_screenshot_{0}.png", UserController.Get.ScreenShotNum);
        UserController.Get.ScreenShotCounterInc();
        // On mobile, a bare file name given to CaptureScreenshot is written under
        // persistentDataPath. That is the path this coroutine polls for.
        string myDefaultLocation = Application.persistentDataPath + "/" + myFilename;
        string myFolderLocation = "/storage/emulated/0/DCIM/PixelmonGo/";
        string myScreenshotLocation = myFolderLocation + myFilename;

        try {
            // Errors are swallowed. If the folder cannot be made, the move below fails and is
            // swallowed as well.
            if (!Directory.Exists(myFolderLocation)) {
                Directory.CreateDirectory(myFolderLocation);
            }
        }
        catch (Exception ex) {
        }

        try {
            Application.CaptureScreenshot(myFilename);
        }
        catch (Exception ex) {
        }

        // Starts the flash fade on photoSprite while the file is being written.
        photoAnim();

        yield return StartCoroutine(MoveScreenShotCoroutine(myDefaultLocation, myScreenshotLocation));
    }

    /// <summary>
    /// Polls up to 30 times, 0.1 s apart, so about 3 seconds. If the file never appears it stops,
    /// and the shutter button stays hidden.
    /// </summary>
    private IEnumerator MoveScreenShotCoroutine (string myDefaultLocation, string myScreenshotLocation) {
        yield return null;
        int tries = 0;
        bool fileExist = false;
        while(true) {
            tries++;
            if(tries > 30) {
                break;
            }
            if(File.Exists(myDefaultLocation)) {
                fileExist = true;
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        
        if(!fileExist)
            yield break;

        try {
            // Moves the capture from app storage into the external gallery folder.
            File.Move(myDefaultLocation, myScreenshotLocation);
        }
        catch (Exception ex) {
        }

        try {
            // Through the Android bridge, gets the application context and calls
            // MediaScannerConnection.scanFile, so the gallery indexes the moved file.
            using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
                    using (AndroidJavaObject joContext = joActivity.Call<AndroidJavaObject>("getApplicationContext")) {
                        using (AndroidJavaClass jcMediaScannerConnection = new AndroidJavaClass("android.media.MediaScannerConnection")) {
                            using (AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment")) {
                                using (AndroidJavaObject joStorageDirectory = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory")) {
                                    jcMediaScannerConnection.CallStatic("scanFile", joContext, new string[] { myScreenshotLocation }, null, null);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) {
        }
        // Shows the shutter again for another shot, whether or not the move and scan succeeded.
        ScreenShotTakeSuccess();
    }

    /// <summary>
    /// Switches off every active object tagged osm.tile, records it, and stops mob spawning.
    /// </summary>
    private void HideUnnecessaryObjects() {
        _hidedObjects.Clear();

        // FindGameObjectsWithTag returns only active objects, so tiles that are already hidden are
        // never recorded.
        GameObject[] maps = GameObject.FindGameObjectsWithTag("osm.tile");
        if (maps != null && maps.Length > 0) {
            foreach (GameObject map in maps) {
                if(map.activeSelf) {
                    map.SetActive(false);
                    _hidedObjects.Add(map);
                }
            }
        }
        MapPointSpawnController.enablemobs = false;
    }
    private void ShowHidedObjects() {
        // Turns back on only the tiles recorded on entry, then clears the list so a second call
        // does nothing to them.
        for (int i = 0; i < _hidedObjects.Count; i++) {
            GameObject map = _hidedObjects[i];
            map.SetActive(true);
        }
        _hidedObjects.Clear();
        // Turns mob spawning back on whatever its state was before Init.
        MapPointSpawnController.enablemobs = true;
    }

    //--------
    public void OnHideShopWindow () {
        //отписывается от переключения окна
        ShopWindow.OnHideEvent -= OnHideShopWindow;
        // The AR container becomes visible again once the shop window has closed.
        this.Container.gameObject.SetActive(true);
    }
}
