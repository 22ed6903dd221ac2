/*
 * Runs the gold bar mining mini-game screen: Init loads the mini-game prefab, gives each gold cube
 * a random durability from its bar data, and sets up the camera, the arrows and a pool of drop
 * animations. Each frame LateUpdate projects a target point into UI space to set canBite and steer
 * the pointer arrows. Taps (with a gyroscope) or OnPickClick (without one) swing the pick and bite
 * a cube. OnBarDestroy adds each broken bar's drops to dropStorage and plays them, and when the
 * last destroy animation ends, win applies the win bonus and opens the result window.
 */
using System;
using System.IO;
using System.Linq;
using engine.helpers;
using engine.unity;
using UnityEngine;
using System.Collections.Generic;

public class UIGoldBar : UIAR
{
    /// <summary>
    /// Set in Init and cleared in OnHide, so Get returns null outside that span.
    /// </summary>
    private static UIGoldBar _instance = null;
    public static UIGoldBar Get
    {
        get { return _instance; }
    }
    
    //used for set up correct z position of AR circle(attack on pokemon circle) and 3D cube
    public override float CircleZPosition
    {
        get { return 1.5f; }
    }

    public override bool useGyroWithoutCamera
    {
        get { return true; }
    }

    public UILabel pickText;
    public GameObject ButtonNoPick;
    
    public PixelmonArrowController pixelmonArrowController;

    public GameObject dropAnimation;
    public UIWidget dropContainer;
    public UILabel adsText;

    public GameObject startText;
    public GameObject gameText;

    public GoldBarCross CrossObject;

    public GameObject arrowsContainer;
    public GameObject noPickText;
    
    [HideInInspector]
    public Vector3 PokemonGlobalPosition;

    [HideInInspector]
    public MiniGameData miniGameData;

    /// <summary>
    /// Pickaxe animator taken from the catch field; CheckZeroPokeball toggles its object, so it
    /// must be assigned before that method first runs.
    /// </summary>
    private Animator pike;
    private bool firstBite;
    /// <summary>
    /// Map point passed in with the parameters; destroyed with the first broken bar and then
    /// cleared, so it is destroyed only once.
    /// </summary>
    private MapGamePoint mgp;
    /// <summary>
    /// Recomputed every LateUpdate and read by the tap and button handlers to decide whether a
    /// swing reaches a cube.
    /// </summary>
    private bool canBite = true;
    private List<GoldCube> cubes = new List<GoldCube>();
    /// <summary>
    /// Index into cubes of the bar the button path keeps hitting; -1 means none is chosen yet, and
    /// OnBarDestroy resets it to -1.
    /// </summary>
    private int currentCube = -1;
    /// <summary>
    /// Pool of inactive drop animations: GetFreeDrop takes from the front and FreeFreeDrop returns
    /// to the back.
    /// </summary>
    private List<GoldBarDropAnimation> freeDrop = new List<GoldBarDropAnimation>();
    /// <summary>
    /// Destroy animations still playing, oldest first; each is removed by its own delayed
    /// DestroyAnimationEnd call.
    /// </summary>
    private List<GameObject> destroyAnimations = new List<GameObject>();
    private Color redColor = new Color(1f, 0.3254902f, 0.05882353f);
    /// <summary>
    /// Running totals of drops over all broken bars, with the same keys as the drop lists: a
    /// positive key is an artikul id, any other key is a negated MoneyType.
    /// </summary>
    private Dictionary<int, int> dropStorage = new Dictionary<int, int>();
    
    #region Init
    
    public void OnShow(UIGoldBarParameters prms)
    {
        Init(prms);
    }

    private void Awake()
    {
        
    }

    private void Init(UIGoldBarParameters prms)
    {
        _instance = this;
        
        UserArtikulController.Subscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, OnArtikulChanged);
        UserPickController.Subscribe(UserPickController.EventType.ON_BITE, OnPickChanged);

        miniGameData = prms.miniGame;
        
        pickText.text = UserPickController.Get.GetCommonPickCount.ToString();
        
        Init();

        gameText.SetActive(false);
        startText.SetActive(false);

        adsText.text = string.Format(LocalizationManager.GetTranslate("ui.gold_bar.ads"));

        ButtonNoPick.gameObject.SetActive(false);

        // The prefab path comes from the mini-game data; Resources.Load returns null when nothing
        // is found at that path.
        string path = "Prefabs/Mining/" + miniGameData.prefab;
        GameObject mainPrefab = Resources.Load(path) as GameObject;

        GameObject mainObj = (GameObject) Instantiate(mainPrefab, Vector3.zero, new Quaternion());
        // Puts the mini-game on the PokemonCatchScene layer so that the raycast mask in
        // ProcessTouch can hit its cubes.
        NGUITools.SetLayer(mainObj, LayerMask.NameToLayer("PokemonCatchScene"));
        mainGameObject = mainObj;
        mainObj.transform.SetParent(objectContainer.transform);
        
        pokemonCatchField.pike.SetActive(true);
        // Must be assigned before CheckZeroPokeball is called below, because that method toggles
        // the pickaxe object.
        pike = pokemonCatchField.pike.GetComponent<Animator>();
        pike.Stop();

        // Places the mini-game at x 0, at height globalYshift and at depth CircleZPosition (1.5).
        PokemonGlobalPosition = Vector3.zero;
        PokemonGlobalPosition.z = CircleZPosition;
        PokemonGlobalPosition.y = globalYshift;
        MainObjectTransform.position = PokemonGlobalPosition;

        GoldCubes gc = mainObj.GetComponent<GoldCubes>();
        
        // Sorted by num so that bars[i] pairs with cubes[i]; the loop reads one bar entry per
        // cube, so bars needs at least as many entries as the prefab has cubes.
        miniGameData.bars.Sort((a,b)=>a.num.CompareTo(b.num));

        for (int i = 0; i < gc.cubes.Length; i++)
        {
            GoldBarData data = miniGameData.bars[i];
            // Random.Range with ints excludes the upper bound, hence the +1: a min of 3 and a max
            // of 5 yields 3, 4 or 5. The roll also becomes the cube's maximum durability.
            gc.cubes[i].durability = UnityEngine.Random.Range(data.durabilityMin, data.durabilityMax + 1);
            gc.cubes[i].durabilityMax = gc.cubes[i].durability;
            gc.cubes[i].bonusId = data.bonusId;
            cubes.Add(gc.cubes[i]);
        }
        // Bars still standing: OnBarDestroy decrements this count, and at zero input stops and the
        // win check can pass.
        barsCount = gc.cubes.Length;
        
        pixelmonArrowController.Init(500, 410, 244, 244);

        // Sets the initial ready or no-pick state from the current pick count.
        CheckZeroPokeball();
        
        this.StartCamera();

        InitDrop();

        mgp = prms.mgp;
    }
    
    public override void OnHide()
    {
        base.OnHide();
        _instance = null;
        
        Destroy(CatchField);
        CatchField = null;
    }

    /// <summary>
    /// Undoes the two subscriptions made in Init and releases the gyroscope.
    /// </summary>
    private void OnDestroy()
    {
        UserArtikulController.Unsubscribe(UserArtikulController.EventType.ARTIKUL_CHANGED, OnArtikulChanged);
        UserPickController.Unsubscribe(UserPickController.EventType.ON_BITE, OnPickChanged);
        
        GyroController.Get.Free();
    }

    private void OnArtikulChanged(UserArtikulController.EventData eventData)
    {
        // Ignores changes to any artikul other than the common pick.
        if (eventData.artikulId != UserPickController.Get.GetCommonPickArtikulId)
            return;

        pickText.text = UserPickController.Get.GetCommonPickCount.ToString();
        // The ready or no-pick state is re-evaluated only when the event's count is nonzero.
        if (eventData.count != 0)
        {
            CheckZeroPokeball();
        }
    }

    private void OnPickChanged(UserPickController.EventData eventData)
    {
        if (eventData.artikulId != UserPickController.Get.GetCommonPickArtikulId)
            return;

        pickText.text = UserPickController.Get.GetCommonPickCount.ToString();
    }
    #endregion
    
    #region UI LOGIC

    /// <summary>
    /// With no picks, hides the pickaxe, cross, arrows and game texts and shows the no-pick button
    /// and message, with the count in red; otherwise it restores them and shows the game text after
    /// the first bite or the start text before it.
    /// </summary>
    public void CheckZeroPokeball()
    {
        int count = UserPickController.Get.GetCommonPickCount;
        if (count == 0)
        {
            ButtonNoPick.gameObject.SetActive(true);
            pickText.color = redColor;
            pike.gameObject.SetActive(false);
            gameText.SetActive(false);
            startText.SetActive(false);
            CrossObject.gameObject.SetActive(false);
            arrowsContainer.SetActive(false);
            noPickText.SetActive(true);
        }
        else
        {
            ButtonNoPick.gameObject.SetActive(false);
            pickText.color = Color.white;
            pike.gameObject.SetActive(true);
            if(firstBite)
                gameText.SetActive(true);
            else
                startText.SetActive(true);
            CrossObject.gameObject.SetActive(true);
            arrowsContainer.SetActive(true);
            noPickText.SetActive(false);
        }
    }

    #endregion

    public override void InitCameraVirtual()
    {
        base.InitCameraVirtual();
        // After the base camera setup, copies the main object's resulting position into
        // PokemonGlobalPosition.
        PokemonGlobalPosition = MainObjectTransform.position;
    }
    
    /// <summary>
    /// Projects one target point three times under different camera rotations. The real rotation
    /// decides canBite and the cross colour; a rotation with pitch and roll zeroed gives the
    /// arrow's x; a rotation with the container's yaw and roll zeroed gives its y. The real
    /// rotation is restored before the method returns.
    /// </summary>
    private void LateUpdate()
    {
        float planeHeight = CameraHeight;
        float planeWidth = planeHeight * perspectiveCamera.aspect;

        // The target is 0.2 up and 1 forward of the main object in its parent's space, converted
        // to world space.
        Vector3 targetPoint = MainObjectTransform.parent.TransformPoint(MainObjectTransform.localPosition + new Vector3(0, 0.2f, 1));

        Vector3 planeTopLeft = new Vector3(-planeWidth / 2, planeHeight / 2, CircleZPosition);
        Vector3 planeTopRight = new Vector3(planeWidth / 2, planeHeight / 2, CircleZPosition);
        Vector3 planeBottomRight = new Vector3(planeWidth / 2, -planeHeight / 2, CircleZPosition);
        
        // Moves the target into camera-local space, where loc.z is its depth along the view.
        Vector3 loc = perspectiveCameraCT.InverseTransformPoint(targetPoint);
        
        Vector3 projection = MathUtility.GetProjectionOnPlane(planeTopLeft, planeTopRight, planeBottomRight, loc);

        Vector3 projectionBeforeScale = projection;

        // Frustum height at the target's depth. The three scalings reduce to projection ×
        // UIRootHeight / viewHeight, so with UIRootHeight 1920 and viewHeight 4, a projected
        // offset of 1 becomes 480 UI units, which is inside the 500 limit below.
        float viewHeight = TanCameraView * loc.z * 2f;
        projection *= planeHeight / viewHeight;
        float canvasHeight = ((circleCanvas.transform as RectTransform).sizeDelta).y;
        // Guards the later divisions by canvasHeight when the canvas has no height yet.
        if (canvasHeight == 0)
            canvasHeight = 1;
        projection *= canvasHeight/ planeHeight;

        projection.z = 0;

        Vector3 uiPosition = projection * (UIRootHeight / canvasHeight);
        // When the target is at or nearer than the circle plane's depth, or more than 500 UI units
        // from the centre, the cross turns white and swings miss.
        if (loc.z <= CircleZPosition)
        {
            CrossObject.SetWhiteColor();
            canBite = false;
        }
        else
        {
            float magnitude = uiPosition.magnitude;
            if (magnitude > 500)
            {
                CrossObject.SetWhiteColor();
                canBite = false;
            }
            else
            {
                CrossObject.SetGreenColor();
                canBite = true;
            }
        }

        // Without a gyroscope the checks above are overridden: the cross stays green and canBite
        // stays true.
        if (!SystemInfo.supportsGyroscope)
        {
            CrossObject.SetGreenColor();
            canBite = true;
        }

        // Taken from the real rotation before the rotation is altered below, then passed on to the
        // arrow controller.
        bool forward = loc.z <= CircleZPosition;
        
        Vector3 cameraRotation = perspectiveCameraCT.localEulerAngles;
        Vector3 newRotate = cameraRotation;
        newRotate.x = 0;
        newRotate.z = 0;
        // With pitch and roll zeroed only yaw is left, so this projection yields the horizontal
        // offset.
        perspectiveCameraCT.localEulerAngles = newRotate;

        planeTopLeft = new Vector3(-planeWidth / 2, planeHeight / 2, CircleZPosition);
        planeTopRight = new Vector3(planeWidth / 2, planeHeight / 2, CircleZPosition);
        planeBottomRight = new Vector3(planeWidth / 2, -planeHeight / 2, CircleZPosition);
        
        loc = perspectiveCameraCT.InverseTransformPoint(targetPoint);
        
        projection = MathUtility.GetProjectionOnPlane(planeTopLeft, planeTopRight, planeBottomRight, loc);
        
        // Abs keeps a target behind the camera (negative loc.z) from flipping the sign of the
        // scale.
        viewHeight = Mathf.Abs(TanCameraView * loc.z * 2f);
        projection *= planeHeight / viewHeight;
        
        projection *= canvasHeight/ planeHeight;

        projection.z = 0;

        uiPosition = projection * (UIRootHeight / canvasHeight);

        float x = uiPosition.x;

        newRotate = cameraRotation;
        // Yaw is replaced by the container's yaw and roll is zeroed, leaving the camera's pitch as
        // the only difference; this projection yields the vertical offset.
        newRotate.y = objectContainer.transform.localEulerAngles.y;
        newRotate.z = 0;
        perspectiveCameraCT.localEulerAngles = newRotate;

        planeTopLeft = new Vector3(-planeWidth / 2, planeHeight / 2, CircleZPosition);
        planeTopRight = new Vector3(planeWidth / 2, planeHeight / 2, CircleZPosition);
        planeBottomRight = new Vector3(planeWidth / 2, -planeHeight / 2, CircleZPosition);
        
        loc = perspectiveCameraCT.InverseTransformPoint(targetPoint);
        
        projection = MathUtility.GetProjectionOnPlane(planeTopLeft, planeTopRight, planeBottomRight, loc);
        
        viewHeight = Mathf.Abs(TanCameraView * loc.z * 2f);
        projection *= planeHeight / viewHeight;
        
        projection *= canvasHeight / planeHeight;

        projection.z = 0;

        uiPosition = projection * (UIRootHeight / canvasHeight);
        
        float y = uiPosition.y;
        
        // Restores the real rotation so that rendering and the next frame see the unaltered
        // camera.
        perspectiveCameraCT.localEulerAngles = cameraRotation;

        uiPosition = new Vector3(x, y, 0);

        pixelmonArrowController.UpdateArrows(uiPosition, true, forward);
    }

    public override void Update()
    {
        base.Update();
        ProcessTouch();
    }

    private void ProcessTouch()
    {
        // The tap path runs only with a gyroscope; OnPickClick handles devices without one.
        if (SystemInfo.supportsGyroscope)
        {
            if(barsCount == 0)
                return;
            
            // No swing happens once the common pick has no durability left.
            if (UserPickController.Get.GetCommonPickLastDurability <= 0)
            {
                return;
            }
            
            // A swing plays on every release, but it reaches a cube only if the last LateUpdate
            // set canBite.
            if (Input.GetMouseButtonUp(0))
            {
                CrossObject.Shoot();

                pike.Rebind();
                pike.Play("Mine1");
                
                if (!canBite)
                {
                    return;
                }

                // Casts from the screen centre against the mini-game layer only; the first hit in
                // the array that carries a GoldCube is bitten and the rest are ignored.
                Ray ray = perspectiveCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
                LayerMask mask = 1 << LayerMask.NameToLayer("PokemonCatchScene");
                RaycastHit[] hits = Physics.RaycastAll(ray, 100000, mask);
                if (hits != null && hits.Length > 0)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        GoldCube gc = hits[i].collider.gameObject.GetComponent<GoldCube>();
                        if (gc != null)
                        {
                            startText.SetActive(false);
                            gameText.SetActive(true);
                            // Makes later CheckZeroPokeball calls show the game text instead of
                            // the start text.
                            firstBite = true;
                            gc.Bite();
                            break;
                        }
                    }
                }
            }
        }
    }

    public void OnPickClick()
    {
        if (!SystemInfo.supportsGyroscope)
        {
            if (barsCount == 0)
                return;

            // With no durability left, a notification is shown instead of a swing.
            if (UserPickController.Get.GetCommonPickLastDurability > 0)
            {
                CrossObject.Shoot();

                pike.Rebind();
                pike.Play("Mine1");

                if (!canBite)
                {
                    return;
                }

                // A random bar is chosen once and kept for every click until it breaks;
                // Random.Range(0, Count) yields 0 to Count - 1.
                if (currentCube < 0)
                    currentCube = UnityEngine.Random.Range(0, cubes.Count);
                
                startText.SetActive(false);
                gameText.SetActive(true);
                firstBite = true;
                GoldCube gc = cubes[currentCube];
                gc.Bite();
            }
            else
            {
                NotifyController.Get.Push(new NotifyData
                {
                    type = NotifyType.COMMON,
                    text = LocalizationManager.GetTranslate("ui.gold_bars.zero"),
                });
            }
        }
    }

    private int barsCount;
    public void OnBarDestroy(GoldCube gc, BonusResult br, Vector3 pos, Vector3 globalPos)
    {
        // Only the first broken bar destroys the map point; the null check and the reset keep
        // later bars from repeating it.
        if (mgp != null)
        {
            mgp.DestroyMapGamePoint();
            mgp = null;
        }
        barsCount--;
        cubes.Remove(gc);
        // Reset so that the next button press picks a new bar among those left, because indexes
        // shift after Remove.
        currentCube = -1;
        Dictionary<int, int> dropList = br.GetDropList();
        DropDrop(dropList, pos);
        // Adds this bar's drops to the running totals: drops of {5: 2} and then {5: 3} leave
        // dropStorage[5] at 5.
        foreach (KeyValuePair<int, int> kvp in dropList)
        {
            if (dropStorage.ContainsKey(kvp.Key))
            {
                dropStorage[kvp.Key] += kvp.Value;
            }
            else
            {
                dropStorage.Add(kvp.Key, kvp.Value);
            }
        }

        GameObject animObj = Instantiate(pokemonCatchField.goldBarDestroyAnim);
        animObj.transform.SetParent(gc.transform.parent);
        animObj.transform.position = globalPos;
        NGUITools.SetLayer(animObj, gc.gameObject.layer);
        animObj.SetActive(true);
                
        destroyAnimations.Add(animObj);

        // Each bar schedules its own end call, and since every call waits 0.9 s, they fire in the
        // order the animations were added.
        Invoke("DestroyAnimationEnd", 0.9f);
    }

    private void DestroyAnimationEnd()
    {
        if (destroyAnimations.Count > 0)
        {
            GameObject animObj = destroyAnimations[0];
            destroyAnimations.RemoveAt(0);
            Destroy(animObj);
        }

        // Only the call that ends the last animation wins: bars broken less than 0.9 s apart would
        // otherwise each find barsCount at 0 and grant the win bonus again.
        if (barsCount == 0 && destroyAnimations.Count == 0)
            win();
    }

    private void win()
    {
        // With a win bonus id of 0 or less, the screen stays open and no result window is shown.
        if (miniGameData.winBonusId > 0)
        {
            BonusResult br = BonusController.Get.ProcessBonus(miniGameData.winBonusId).Apply();
            gameObject.SetActive(false);
            
            // The result window gets both the win bonus result and the drops gathered from every
            // bar.
            GoldBarResultWindowParameters windowParams = new GoldBarResultWindowParameters(br, dropStorage);
            GoldBarResultWindow.Show(windowParams);
        }
    }

    /// <summary>
    /// Pre-creates five pooled drop animations; GetFreeDrop adds more when all of them are in use.
    /// </summary>
    private void InitDrop()
    {
        for (int i = 0; i < 5; i++)
        {
            CreateFreeDrop();
        }
    }
    
    private GoldBarDropAnimation GetFreeDrop()
    {
        if (freeDrop.Count == 0)
        {
            CreateFreeDrop();
        }
        GoldBarDropAnimation gbda = freeDrop[0];
        freeDrop.RemoveAt(0);
        return gbda;
    }
    
    private void CreateFreeDrop()
    {
        GameObject dropAnimObj = NGUITools.AddChild(dropContainer.gameObject, dropAnimation);
        // NGUITools.AddChild gives the child a unit scale, so the prefab's scale is copied back.
        dropAnimObj.transform.localScale = dropAnimation.transform.localScale;
        GoldBarDropAnimation gbda = dropAnimObj.GetComponent<GoldBarDropAnimation>();
        freeDrop.Add(gbda);
        dropAnimObj.SetActive(false);
    }
    
    /// <summary>
    /// Returns an animation to the back of the pool, hidden until GetFreeDrop hands it out again.
    /// </summary>
    public void FreeFreeDrop(GoldBarDropAnimation obj)
    {
        freeDrop.Add(obj);
        obj.gameObject.SetActive(false);
    }

    private void DropDrop(Dictionary<int, int> dropList, Vector3 screenPos)
    {
        // Converts the screen position to a 1080-wide space centred at x 0: on a 1440-wide screen,
        // x 1080 becomes (1080 - 720) × 0.75 = 270. The y value is scaled but not shifted.
        screenPos.x -= Screen.width / 2;
        screenPos *= 1080f / Screen.width;
        screenPos.z = 0;
        int slotCount = 0;
        List<int> slots = GenerateSlots(screenPos.x);
        foreach (KeyValuePair<int, int> kvp in dropList)
        {
            GoldBarDropAnimation.GoldBarDropData data = null;
            // Positive keys are artikul ids; an entry is skipped when its artikul or its icon is
            // not found.
            if (kvp.Key > 0)
            {
                ArtikulData ad = ArtikulController.Get.GetArtikul(kvp.Key);
                if (ad == null)
                    continue;
                Texture texture = Resources.Load(Path.Combine(ImageDefinitions.PathToIcons, ad.imagePath.Trim())) as Texture;
                if (texture == null)
                    continue;
                data = new GoldBarDropAnimation.GoldBarDropData();
                data.artId = kvp.Key;
                data.count = kvp.Value;
                data.texture = texture;
            }
            else
            {
                // Other keys are negated money types, so key -2 means MoneyType 2; only essential
                // and coins get an icon, and any other type is skipped.
                MoneyType mt = (MoneyType)(-kvp.Key);
                if (mt == MoneyType.MONEY_TYPE_NONE)
                    continue;
                if (mt == MoneyType.MONEY_TYPE_ESSENTIAL)
                {
                    data = new GoldBarDropAnimation.GoldBarDropData();
                    data.artId = kvp.Key;
                    data.count = kvp.Value;
                    data.texture = Resources.Load(Path.Combine(ImageDefinitions.PathToIcons, "icon_essential")) as Texture;
                }
                else if (mt == MoneyType.MONEY_TYPE_COINS)
                {
                    data = new GoldBarDropAnimation.GoldBarDropData();
                    data.artId = kvp.Key;
                    data.count = kvp.Value;
                    data.texture = Resources.Load(Path.Combine(ImageDefinitions.PathToIcons, "icon coins")) as Texture;
                }
            }

            if (data == null)
                continue;

            GoldBarDropAnimation gbda = GetFreeDrop();
            gbda.gameObject.SetActive(true);
            // Each shown drop takes the next slot; past the last slot GenerateSlots found within
            // the screen, the drops take the slots again from the first.
            gbda.Play(data, screenPos, slots[slotCount % slots.Count]);
            slotCount++;
        }
    }

    /// <summary>
    /// Lists horizontal offsets around posX in steps of 150, alternating right and left outward,
    /// keeping posX + offset within ±540, with at most 99 entries. For posX 0, modes 1 to 7 add
    /// 150, -150, 0, 300, -300, 450 and -450. Mode 8 gives 600 &gt; 540 and sets leftEnd, mode 9
    /// gives -600 &lt; -540 and sets rightEnd, and the loop stops with seven slots.
    /// </summary>
    private List<int> GenerateSlots(float posX)
    {
        List<int> result = new List<int>();
        int step = 150;
        int mode = 1;
        bool rightEnd = false;
        bool leftEnd = false;
        // The list is never empty: +150 and -150 cannot both fall outside ±540, so whichever side
        // fails, the loop still reaches mode 3 and adds 0.
        while (result.Count < 99 && (!rightEnd || !leftEnd))
        {
            int currentVal = 0;
            if (mode == 1)
            {
                //right
                currentVal = step;
                if (posX + currentVal > 540)
                {
                    leftEnd = true;
                    mode++;
                    // continue skips the mode++ at the bottom, so mode is advanced here before the
                    // next side is tried.
                    continue;
                }
            }
            else if (mode == 2)
            {
                currentVal = -step;
                if (posX + currentVal < -540)
                {
                    rightEnd = true;
                    mode++;
                    continue;
                }
            }
            else if (mode == 3)
            {
                // Mode 3 adds the centre slot itself.
                currentVal = 0;
            }
            else if (mode % 2 == 0)
            {
                //right
                currentVal = step * (mode / 2);
                // Even modes from 4 go right by step × mode / 2: mode 4 gives +300 and mode 6
                // gives +450.
                if (posX + currentVal > 540)
                {
                    leftEnd = true;
                    mode++;
                    continue;
                }
            }
            else if (mode % 2 == 1)
            {
                //left
                currentVal = -step * (mode / 2);
                // Odd modes from 5 go left, and integer division makes mode 5 -300 and mode 7
                // -450.
                if (posX + currentVal < -540)
                {
                    rightEnd = true;
                    mode++;
                    continue;
                }
            }
            mode++;
            result.Add(currentVal);
        }
        return result;
    }
    
    public void OnToMapBtn()
    {
        MapScreen.Get.Show();
    }

    #region No Pick
    public void OnNoPickBtnClick()
    {
        Invoke("AddPickOnButton", 0.01f);
    }

    private void AddPickOnButton()
    {
        ShopWindow.Show(ShopItemsBlockType.PICK);
   
        // Removing before adding keeps OnHideShopWindow subscribed only once, however often the
        // button is pressed.
        ShopWindow.OnHideEvent -= OnHideShopWindow;
        ShopWindow.OnHideEvent += OnHideShopWindow;
        // Hides the mini-game's Container as the shop opens.
        Container.gameObject.SetActive(false);
    }
    #endregion
}
