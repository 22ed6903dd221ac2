/*
 * Runs the throw-and-catch screen. OnShow spawns the chosen creature's prefab, strips its map
 * components and places it just beyond the circle canvas plane at CircleZPosition. Each LateUpdate
 * projects the creature onto that plane, so the white and green circles, the text container and
 * the edge arrows follow it. CheckPokeballAim scores a throw into catchChance, and
 * OnCatchPokemonAnimationFinish rolls against it, then schedules success, retry or escape through
 * Invoke calls by name. rangeCoef shrinks on each retry and scales the circles, the text and the
 * creature's distance together, while baitChance adds to both the circle colour and the rolled
 * chance.
 */
using System.IO;
using Tastybits.CamCap;
using UnityEngine;
using engine.helpers;
using UnityEngine.SceneManagement;
using engine.network;
using engine.unity;
using engine.events;
using engine;

/// <summary>
/// Catch screen built on UIAR. A single live instance is reachable through Get from Init until
/// OnHide.
/// </summary>
public class UICatch : UIAR
{
	public UILabel PokemonName;
	public UILabel PokemonRarityTxt;
	public UILabel PokemonLevelTxt;

	public UILabel PokeballCount;
	public UISprite LevelCubeSprite;
	public DragDropHandler handler;
	public GameObject ads;
	public UILabel adsText;
	public UISprite adsIcon;
	public GameObject textContainer;
	public GameObject DebugContainer;
	public UILabel missText;
	public UILabel catchTextOk;
	public UILabel catchTextNo;
	public UILabel curvedThrowTxt;
	public UILabel goodThrowTxt;
	public UILabel greatThrowTxt;
	public UILabel perfectThrowTxt;
	public UILabel[] debugStr;
	public Animation appleAnim;
	public GameObject appleButton;
	public UILabel appleCount;
	public PixelmonArrowController pixelmonArrowController;

	/// <summary>
	/// Taken from the catch field in Init. It is hidden while the user has no balls, during the
	/// bait animation and in photo mode.
	/// </summary>
	[HideInInspector]
	public PokemonCatchPokeball  pokeball;
	[HideInInspector]
	public GameObject GreenCircle;
	[HideInInspector]
	public GameObject WhiteCircle;
	/// <summary>
	/// World point that the circles and aim track. Adding PokemonGlobalPositionChange to it gives
	/// the transform position, so this is the collider centre rather than the model pivot.
	/// </summary>
	[HideInInspector]
	public Vector3 PokemonGlobalPosition;
	/// <summary>
	/// Holds minus the scaled collider centre height, set once in Init.
	/// </summary>
	[HideInInspector]
	public Vector3 PokemonGlobalPositionChange;


	private bool inited = false;
	private PixelMonData pixelMonData;
	private MapGamePoint pixelMon;
	/// <summary>
	/// Set in Init and cleared in OnHide.
	/// </summary>
	static UICatch _instance = null;
	/// <summary>
	/// Distance of the circle canvas from the camera. It is also the plane that aim is projected
	/// onto, and the depth at or below which the creature counts as behind the circles.
	/// </summary>
	public override float CircleZPosition
	{
		get
		{
			return 2.4f;
		}
	}
	public float PokeballZPosition
	{
		get
		{
			return 0.6f;
		}
	}

	/// <summary>
	/// Outer hit radius in reference pixels: 365 at start and 346.75 after one retry at rangeCoef
	/// 0.95.
	/// </summary>
	public float CircleRadius
	{
		get
		{
			return 365f*rangeCoef;
		}
	}

	public float RangeCoef
	{
		get {
			return rangeCoef;
		}
	}

	public static UICatch Get
	{
		get
		{
			return _instance;
		}
	}
	int pokemonLevel = 1;
	public Vector3 StartPokemonScale
	{
		get { return startPokemonScale; }
	}
	/// <summary>
	/// Collider centre height times the model's y scale. It lowers the model in Init and in escape,
	/// so the pivot sits below the tracked centre.
	/// </summary>
	float pokemonYshift = 0f;
	Transform _pokemonRootBoneCT;
	Transform _textContainerCT;
	RectTransform _GreenCircleCT;
	RectTransform _WhiteCircleCT;
	Vector3 startPokemonScale;
	/// <summary>
	/// Percentage set by CheckPokeballAim and rolled against in OnCatchPokemonAnimationFinish; a
	/// miss sets it to 0.
	/// </summary>
	private int catchChance = 0;
	/// <summary>
	/// Unscaled sphere collider radius, read before the collider is destroyed. It sets the
	/// creature's depth and the arrow radius.
	/// </summary>
	private float pokemonColliderRadius = 0f;
	/// <summary>
	/// Starts at 1 and drops by 0.05 per retry while it is above 0.7.
	/// </summary>
	private float rangeCoef = 1;
	/// <summary>
	/// Green circle scale after screen scaling. OnMiss multiplies it, and the aim check divides by
	/// it to get the green circle's shrink.
	/// </summary>
	private Vector3 startCircleScale;
	private float startPokemonBoneYPos = 0f;
	private GameObject pokemonRootBone;
	/// <summary>
	/// Local z after placement. OnMiss divides it by rangeCoef, so the creature moves away as the
	/// circles shrink.
	/// </summary>
	private float pokemonStartZPosition;
	/// <summary>
	/// Sum of the chance added by every bait used on this screen.
	/// </summary>
	private int baitChance = 0;

	public bool IsInited
	{
		get
		{
			return inited;
		}
	}

	/// <summary>
	/// Lazily cached. WhiteCircle must already be assigned, which Init does before the first read.
	/// </summary>
	public RectTransform WhiteCircleCT
	{
		get
		{
			if (_WhiteCircleCT == null)
			{
				_WhiteCircleCT = WhiteCircle.transform as RectTransform;
			}
			return _WhiteCircleCT;
		}
	}

	public RectTransform GreenCircleCT
	{
		get
		{
			if (_GreenCircleCT == null)
			{
				_GreenCircleCT = GreenCircle.transform as RectTransform;
			}
			return _GreenCircleCT;
		}
	}

	public Transform textContainerCT
	{
		get
		{
			if (_textContainerCT == null)
			{
				_textContainerCT = textContainer.transform;
			}
			return _textContainerCT;
		}
	}

	/// <summary>
	/// Returns null while the prefab has no root bone, and caches only once one exists.
	/// </summary>
	public Transform PokemonRootBoneCT
	{
		get
		{
			if (_pokemonRootBoneCT == null)
			{
				if (pokemonRootBone == null) return null;
				_pokemonRootBoneCT = pokemonRootBone.transform;
			}
			return _pokemonRootBoneCT;
		}
	}
	
	/// <summary>
	/// Follows the root bone's vertical animation. A bone that started at y 1.2 and is now at 1.5
	/// raises the returned point by 0.3. Without a bone it returns the static position.
	/// </summary>
	public Vector3 PokemonGlobalPositionInMove
	{
		get
		{
			if (PokemonRootBoneCT == null)
				return PokemonGlobalPosition;
			Vector3 v = PokemonGlobalPosition;
			v.y += (PokemonRootBoneCT.position.y - startPokemonBoneYPos);
			return v;
		}
	}

	public void OnShow(UICatchParameters prms)
	{
		Init(prms);
	}

	/// <summary>
	/// Runs once. inited is private and only ever set to true here, so later OnShow calls return
	/// immediately.
	/// </summary>
	void Init(UICatchParameters prms)
	{
		if (inited) return;

		_instance = this;

		// Matched by the Unsubscribe in OnDestroy.
		UserArtikulController.Subscribe<UserArtikulController.EventType>(UserArtikulController.EventType.ARTIKUL_CHANGED, OnArtikulChanged);

		pixelMon = prms.pixelMon;
		pixelMonData = prms.pixelMonData;
		pokemonLevel = prms.level;

		// Parameterless base initialisation runs before pokemonCatchField is read below.
		Init();

		PokemonCatchField catchField = pokemonCatchField;

		WhiteCircle = catchField.WhiteCircle;

		GreenCircle = catchField.GreenCircle;

		pokeball = catchField.pokeball;

		circleCanvas.gameObject.SetActive(true);
		GreenCircle.SetActive(true);

		// Circles are sized for a 1920-pixel-tall screen; a 1080-pixel-tall screen gives 0.5625.
		float screenCoef = Screen.height / 1920f;
		WhiteCircleCT.localScale = Vector3.one * screenCoef;
		GreenCircleCT.localScale = Vector3.one * screenCoef;

		circleCanvas.planeDistance = CircleZPosition;

		PokemonCatchCircle catchCircle = GreenCircle.GetComponent<PokemonCatchCircle>();
		pokeball.Init(handler, catchCircle, catchField);

		catchCircle.Init();
		
		missText.gameObject.SetActive(false);
		catchTextOk.gameObject.SetActive(false);
		catchTextNo.gameObject.SetActive(false);
		curvedThrowTxt.gameObject.SetActive(false);
		goodThrowTxt.gameObject.SetActive(false);
		greatThrowTxt.gameObject.SetActive(false);
		perfectThrowTxt.gameObject.SetActive(false);
		ads.SetActive(false);
		textContainer.SetActive(false);

		PokemonName.text = LocalizationManager.GetTranslate(pixelMonData.title);
		PokemonRarityTxt.text = LocalizationManager.GetTranslate(string.Format ("rarity_type_{0}", pixelMonData.rarityType));

		// COMMON hides the rarity label. Any rarity not listed keeps the common colour and the
		// current cube sprite.
		Color rarityColor = DeckItem.RarityCommon;
		switch (pixelMonData.rarityType)
		{
			case RarityType.COMMON :
			rarityColor = DeckItem.RarityCommon;
				PokemonRarityTxt.gameObject.SetActive(false);
				LevelCubeSprite.spriteName = "LVLcube_common";
				break;
			case RarityType.RARE :
				rarityColor = DeckItem.RarityRare;
				LevelCubeSprite.spriteName = "LVLcube_rare";
				break;
			case RarityType.EPIC :
				rarityColor = DeckItem.RarityEpic;
				LevelCubeSprite.spriteName = "LVLcube_epic";
				break;
		}
		PokemonRarityTxt.color = rarityColor;

		PokemonLevelTxt.text = pokemonLevel.ToString();

		PokeballCount.text = UserArtikulController.Get.GetCubesCount().ToString();

		appleCount.text = string.Format("x{0}", UserArtikulController.Get.GetBaitsCount().ToString());
		string path = Path.Combine(PrefabDefinitions.PathToPixelMons, pixelMonData.prefabName);
		GameObject prefab = Resources.Load(path) as GameObject;
		GameObject mainObj = Object.Instantiate(prefab, Vector3.zero, new Quaternion()) as GameObject;

		// NGUITools.SetLayer moves the instance and all its children to the PokemonCatchScene
		// layer.
		NGUITools.SetLayer(mainObj, LayerMask.NameToLayer("PokemonCatchScene"));
		mainGameObject = mainObj;
		
		mainObj.transform.SetParent ( objectContainer.transform );


		mainObj.transform.localRotation = new Quaternion(0, 180f, 0, 0);

		// Shrinks the prefab to 0.4 of its own scale. The scaled value is kept as
		// StartPokemonScale.
		float pokemonScale = 0.4f;
		mainObj.transform.localScale = new Vector3(mainObj.transform.localScale.x * pokemonScale, mainObj.transform.localScale.y * pokemonScale, mainObj.transform.localScale.z * pokemonScale);
		startPokemonScale = mainObj.transform.localScale;
		// The map component is used for the root bone, shader swap and hiding unknowContainer. It
		// is then disabled and destroyed, so its per-frame logic stops at once instead of at the
		// end of the frame.
		MapGamePoint mapGamePoint = mainObj.GetComponent<MapGamePoint>();
		PixelMonPoint pixelMonPoint = mapGamePoint as PixelMonPoint;
		if (pixelMonPoint != null && pixelMonPoint.RootBone != null)
		{
			pokemonRootBone = pixelMonPoint.RootBone;
		}
		
		Utility.SetShaderRecursive(mapGamePoint.meshContainer.transform, Shader.Find("Unlit/Texture"));
		mapGamePoint.unknowContainer.SetActive(false);
		
		mapGamePoint.enabled = false;
		Object.Destroy(mapGamePoint);
		
		MapUnitsRegistrator mapUnitsRegistrator = mainObj.GetComponent<MapUnitsRegistrator> ();
		mapUnitsRegistrator.enabled = false;
		Object.Destroy (mapUnitsRegistrator);
		
		// Collider centre and radius are read here and then the collider is destroyed, so only
		// these numbers remain.
		SphereCollider sphereCollider = mainObj.GetComponent<SphereCollider>();
		float objScale = mainObj.transform.localScale.y;
		pokemonYshift = sphereCollider.center.y*objScale;
		pokemonColliderRadius = sphereCollider.radius;
		Object.Destroy(sphereCollider);
		PokemonGlobalPosition = Vector3.zero;
		PokemonGlobalPositionChange = Vector3.zero;
		// Depth is the circle plane plus the scaled radius. A y scale of 0.4 with radius 1 gives z
		// = 2.8, which puts the near surface roughly on the circle plane.
		PokemonGlobalPosition.z = CircleZPosition + MainObjectTransform.localScale.y*pokemonColliderRadius;
		PokemonGlobalPosition.y = globalYshift;
		PokemonGlobalPositionChange.y -= pokemonYshift;
		MainObjectTransform.position = PokemonGlobalPosition + PokemonGlobalPositionChange;

		// Captured only after placement, so OnMiss scales from the real starting depth and scale.
		pokemonStartZPosition = MainObjectTransform.localPosition.z;
		startCircleScale = GreenCircleCT.localScale;
		if (PokemonRootBoneCT != null)
		{
			startPokemonBoneYPos = PokemonRootBoneCT.position.y;
		}

		// Circles stay hidden until ShowCircles is called.
		HideCircles();

		PaintGreenCircle();

		// With zero balls this hides the ball and shows the ads block instead.
		CheckZeroPokeball();

		DebugContainer.SetActive(false);
		for (int i = 0; i < debugStr.Length; i++)
		{
			debugStr[i].text = string.Empty;
		}
		pokemonCatchField.testSphere.SetActive(false);
		// Arrow radius is 0.8 of the collider radius divided by ScreenCoef.
		pixelmonArrowController.SetMonRadius(0.8f*pokemonColliderRadius/ScreenCoef);

		StartCamera();

		// Counts the attempt first, so a stored count of 1 means this is the user's first catch
		// screen, which shows annotation 1.
		UserController.Get.AddTryPokemonCaught();

		if (UserController.Get.CurrentUser.stats.tryPokemonsCaught == 1)
		{
			AnnotationsController.Show(1);
		}

		// Saves on application quit; OnHide removes this and saves directly.
		DependSceneEvent<ApplicationQuitUnityEvent>.GlobalSubscribe (OnSaveConsumeCubeToDb);

		inited = true;
	}

	/// <summary>
	/// Colour bands by catchChance plus baitChance: 20 or less red, 40 orange, 60 yellow, 80 light
	/// green, higher green. For example, 35 + 10 = 45 gives yellow. The data value is truncated by
	/// the int cast.
	/// </summary>
	private void PaintGreenCircle()
	{
		int groundChance = ((int)(pixelMonData.catchChance)) + baitChance;
		UnityEngine.UI.Image circleImage = GreenCircleCT.GetComponent<UnityEngine.UI.Image>();
		if (groundChance <= 20)
		{
			circleImage.color = new Color(1, 0, 0);
		}
		else if (groundChance <= 40)
		{
			circleImage.color = new Color(1, 102/255f, 0);
		}
		else if (groundChance <= 60)
		{
			circleImage.color = new Color(252/255f, 1, 0);
		}
		else if (groundChance <= 80)
		{
			circleImage.color = new Color(153/255f, 1, 97/255f);
		}
		else
		{
			circleImage.color = new Color(0, 235/255f, 28/255f);
		}
	}

	/// <summary>
	/// Called after a failed catch. At rangeCoef 0.95 a start z of 2.8 becomes about 2.95, and the
	/// circles and text shrink to 0.95 of their start size.
	/// </summary>
	public void OnMiss ()
	{
		if (rangeCoef > 0.7f)
		{
			rangeCoef -= 0.05f;
		}

		Vector3 mainObjLocalPos = this.MainObjectTransform.localPosition;
		mainObjLocalPos.z = this.pokemonStartZPosition / this.rangeCoef;
		this.MainObjectTransform.localPosition = mainObjLocalPos;
		// Recomputes the world point without the offset, so LateUpdate and the aim check track the
		// new depth.
		this.PokemonGlobalPosition = this.MainObjectTransform.parent.TransformPoint(this.MainObjectTransform.localPosition) - this.PokemonGlobalPositionChange;
		this.GreenCircleCT.localScale = this.startCircleScale * this.rangeCoef;
		this.WhiteCircleCT.localScale = this.startCircleScale * this.rangeCoef;

		this.textContainerCT.localScale = Vector3.one* this.rangeCoef;
	}

	/// <summary>
	/// The quit handler is removed before the direct save, so the save runs once here and not again
	/// on quit.
	/// </summary>
	public override void OnHide ()
	{

		DependSceneEvent<ApplicationQuitUnityEvent>.GlobalUnsubscribe (OnSaveConsumeCubeToDb);
		OnSaveConsumeCubeToDb ();

		base.OnHide ();
		
		_instance = null;
		
		GameObject.Destroy (CatchField);
		CatchField = null;
	}

	private void OnSaveConsumeCubeToDb()
	{
		UserArtikulController.Get.Unlag();
	}

	/// <summary>
	/// Projects the creature onto the circle plane in fakeCamera space, rescales it to the units of
	/// pos, and compares the throw's distance with the outer radius. Inside it is a hit with the
	/// base chance, plus a modifier inside the green circle. Above the creature within 45 degrees
	/// it also counts as a hit. Anything else sets catchChance to 0 and returns false. returnCenter
	/// receives the projected centre in every case.
	/// </summary>
	public bool CheckPokeballAim(Vector3 pos, bool rotate, out Vector3 returnCenter)
	{
		int result = 100;
		curvedThrowTxt.gameObject.SetActive (false);
		goodThrowTxt.gameObject.SetActive (false);
		greatThrowTxt.gameObject.SetActive (false);
		perfectThrowTxt.gameObject.SetActive (false);
		//
		//Расчитываем попадание
		//
		float planeHeight = CameraHeight;
		// Corners of the plane at CircleZPosition, centred on the camera axis.
		float planeWidth = planeHeight*(perspectiveCamera.aspect);
		Vector3 planeTopLeft = new Vector3(-planeWidth*0.5f, planeHeight*0.5f,CircleZPosition);
		Vector3 planeTopRight = new Vector3(planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		Vector3 planeBottomRight = new Vector3(planeWidth*0.5f, -planeHeight*0.5f, CircleZPosition);
		//Переводим в координаты камеры
		//чтобы посчитать
		Vector3 PokemonPos = pokemonCatchField.fakeCamera.transform.InverseTransformPoint(PokemonGlobalPositionInMove);
		//Попадает под плоскость нашего попадания
		Vector3 pokemonDefaultPos = MathUtility.GetProjectionOnPlane(planeTopLeft,planeTopRight,planeBottomRight,PokemonPos);
		//Переводим координаты плоскости, в экранные координаты
		float viewHeight = TanCameraView*PokemonPos.z*2;
		// viewHeight is the frustum height at the creature's depth. Scaling by
		// planeHeight/viewHeight maps the offset onto the circle plane, so a creature twice as far
		// as the plane has its offsets halved.
		pokemonDefaultPos.x*=planeHeight/viewHeight;
		pokemonDefaultPos.y*=planeHeight/viewHeight;
		
		float screenCoef = ScreenCoef;
		// Radius converted to screen scale so it is in the same units as pos.
		float circelRadius = CircleRadius*screenCoef;
		
		//Расстояние, от предполагаемой точки поала покебола, до
		//точки, где всатетили покебол
		float distancePokeball = (pokemonDefaultPos - pos).magnitude;
		
		//Процент попадания
		float percent = distancePokeball/circelRadius;
		returnCenter = pokemonDefaultPos;

		SetDebugInfo (string.Format ("from center: {0:0.0}%", percent*100), 2);
		
		// percent is the distance over the outer radius; 200 away with a radius of 400 gives 0.5,
		// which is inside.
		if (percent < 1)
		{
			bool isInCenter = false;
			// Ratio of the green circle's current scale to its start scale. The green radius is
			// the outer radius times this ratio.
			float coef = GreenCircleCT.localScale.x/startCircleScale.x;
			float circelGreenRadius = circelRadius*coef;
			
			if (distancePokeball <= circelGreenRadius)
			{
				isInCenter = true;
			}
			result = ((int)(pixelMonData.catchChance)) + this.baitChance;
			if (isInCenter)
			{
				// Truncated lookup key: a ratio of 0.874 becomes 87.
				int circleColiderScale = (int)(coef*100);
				CatchChanceModifierData ccmd = 	CatchChanceModifierStorageData.Get.GetChanceModifier(circleColiderScale, rotate);
				if(ccmd != null){
					result += ccmd.chance;
					if(rotate){
						curvedThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
						curvedThrowTxt.gameObject.SetActive (true);
					}else{
						// Modifier ids 2 and 3 select the great and perfect labels; any other id
						// uses the good label.
						if(ccmd.id == 2){
							greatThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
							greatThrowTxt.gameObject.SetActive (true);
						}else if(ccmd.id == 3){
							perfectThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
							perfectThrowTxt.gameObject.SetActive (true);
						}else{
							goodThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
							goodThrowTxt.gameObject.SetActive (true);
						}
					}
				}
			}else{
				if(rotate){
					// Key 99 is used for a curved throw outside the green circle; no chance is
					// added here.
					CatchChanceModifierData ccmd = 	CatchChanceModifierStorageData.Get.GetChanceModifier(99, rotate);
					if(ccmd != null){
						curvedThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
						curvedThrowTxt.gameObject.SetActive (true);
					}
				}
			}
			catchChance = result;
			SoundsController.Play (AudioEvent.POKEMON_HIT);
			// Clears the throw-quality labels after 2 seconds.
			Invoke ("HideCatchText2",2f);
			return true;
		}
		else
		{
			Vector3 delta = pos - pokemonDefaultPos;
			// Passes when the throw's offset points within 45 degrees of straight up, with both
			// ends excluded, and percent is under 10000. An offset of (0.3, 1) is about 16.7
			// degrees and counts as a hit with the base chance.
			float angle = Vector3.Angle(delta,Vector3.up);
			if (angle > 0 && angle < 45 && percent < 10000)
			{
				catchChance = ((int)(pixelMonData.catchChance)) + this.baitChance;
				if (rotate)
				{
					CatchChanceModifierData ccmd = 	CatchChanceModifierStorageData.Get.GetChanceModifier(99, rotate);
					if(ccmd != null)
					{
						curvedThrowTxt.text = LocalizationManager.GetTranslate(ccmd.text);
						curvedThrowTxt.gameObject.SetActive (true);
						Invoke ("HideCatchText2",2f);
					}
				}
				SoundsController.Play (AudioEvent.POKEMON_HIT);
				return true;
			}

			catchChance = 0;
			SoundsController.Play (AudioEvent.POKEMON_MISS);
			return false;
		}
	}

	public void HideCatchText()
	{
		this.catchTextOk.gameObject.SetActive(false);
		this.catchTextNo.gameObject.SetActive(false);
	}

	public void HideMissText()
	{
		this.missText.color = Color.white;
		this.missText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Invoked by name 2 seconds after a hit is scored.
	/// </summary>
	public void HideCatchText2()
	{
		curvedThrowTxt.gameObject.SetActive (false);
		goodThrowTxt.gameObject.SetActive (false);
		greatThrowTxt.gameObject.SetActive (false);
		perfectThrowTxt.gameObject.SetActive (false);
	}

	/// <summary>
	/// Random.Range on ints gives 0 to 99, so a roll below catchChance succeeds: chance 45 wins on
	/// 45 of 100 values, 100 or more always wins and 0 never does.
	/// </summary>
	public void OnCatchPokemonAnimationFinish (Vector3 finalPos)
	{
		int result = Random.Range (0, 100);
		bool isSuccess = false;
		// Until firstInitSpawn is set, which OnHit does, the chance is forced to 100, so that
		// catch always succeeds.
		if(!UserController.Get.CurrentUser.settings.firstInitSpawn){
			catchChance = 100;
		}
		if (result < catchChance)
		{
			isSuccess = true;
		}

		// With the custom cube, only the animation about to play gets the custom texture.
		if (CustomContentController.Get.useCustomCube)
		{
			Texture texture = Resources.Load<Texture> (string.Format ("{0}/{1}", ImageDefinitions.PathToCustom, "CubeBonus_custom"));
			Transform child = isSuccess ? pokemonCatchField.pokemonCatchAnimationSuccess.transform : pokemonCatchField.pokemonCatchAnimationFail.transform;
			Utility.SetTextureRecursive (child, texture);
		}

		if (isSuccess)
		{
			pokemonCatchField.pokemonCatchAnimationSuccess.transform.localPosition = finalPos;
			pokemonCatchField.pokemonCatchAnimationSuccess.SetActive(true);
			// The success label appears at 4.8 s and the result is processed at 6.3 s.
			Invoke ("ShowCatchText",4.8f);
			Invoke ("OnPokemonCatchSuccess", 6.3f);
		}
		else
		{
			pokemonCatchField.pokemonCatchAnimationFail.transform.localPosition = finalPos;
			pokemonCatchField.pokemonCatchAnimationFail.SetActive(true);
			Invoke ("ShowNoCatchText",4.5f);
			// A second independent 0 to 99 roll against escapeChance. Below it the creature
			// escapes at 5.5 s; otherwise the throw is retried at 6.3 s.
			int pokemonEscapeChance = pixelMonData.escapeChance;
			result = Random.Range (0, 100);
			if (result < pokemonEscapeChance)
			{
				Invoke ("escape",5.5f);
			}
			else
			{
				Invoke ("OnPokemonCatchFaild", 6.3f);
			}
		}
	}

	public void ShowCatchText()
	{
		this.catchTextOk.gameObject.SetActive(true);
		catchTextOk.text = LocalizationManager.GetTranslate("ui.catch_pokemon.catch");
	}

	public void ShowNoCatchText()
	{
		this.catchTextNo.gameObject.SetActive(true);
		catchTextNo.text = LocalizationManager.GetTranslate("ui.catch_pokemon.no_catch");
	}

	/// <summary>
	/// Hides the success visuals, then grants the reward, counts the catch and reports the
	/// integration event.
	/// </summary>
	public void OnPokemonCatchSuccess()
	{
		this.catchTextOk.gameObject.SetActive(false);
		pokemonCatchField.pokemonCatchAnimationSuccess.SetActive(false);
		OnHit();
		UserController.Get.AddPokemonCaught ();
		IntegrationsManager.Get.SendEvent (engine.integrations.IntegrationPokemonCaughtEvent.Get);
	}

	/// <summary>
	/// Restores the creature and ball for another throw, then OnMiss shrinks the circles and moves
	/// the creature further away.
	/// </summary>
	public void OnPokemonCatchFaild()
	{
		this.catchTextNo.gameObject.SetActive(false);
		pokemonCatchField.pokemonCatchAnimationFail.SetActive(false);
		this.mainGameObject.SetActive(true);
		this.pokeball.gameObject.SetActive(true);
		pokeball.myCollider.enabled = true;
		pokeball.myCollider.enabled = false;
		pokeball.Restart();
		OnMiss();
	}

	/// <summary>
	/// Puts the creature where the fail animation played, lowered by pokemonYshift to match the
	/// centre offset. It then starts the push and escape effect at 0.15 s and leaves the screen at
	/// 1.5 s.
	/// </summary>
	void escape()
	{
		this.catchTextNo.gameObject.SetActive(false);
		pokemonCatchField.pokemonCatchAnimationFail.SetActive(false);
		this.mainGameObject.SetActive(true);
		Vector3 pos = pokemonCatchField.pokemonCatchAnimationFail.transform.position;
		pokemonCatchField.pokemonEscapeAnimation.transform.position = pos;
		pos.y -= pokemonYshift;
		this.mainGameObject.transform.position =pos;
		Invoke("escapePokemon",0.15f);
		Invoke("startEscapeAnim",0.15f);
		Invoke("onEscape",1.5f);
	}

	void startEscapeAnim()
	{
		pokemonCatchField.pokemonEscapeAnimation.SetActive(true);
	}

	/// <summary>
	/// Switches on physics and pushes the creature with an impulse of 50 toward the screen's other
	/// side. A creature right of the camera goes left, and the camera-space force is turned into
	/// world space.
	/// </summary>
	void escapePokemon()
	{
		this.mainGameObject.GetComponent<Rigidbody>().isKinematic = false;
		Vector3 loc = perspectiveCameraCT.InverseTransformPoint(mainGameObject.transform.position);
		Vector3 force = loc.x > 0 ? Vector3.left : Vector3.right;
		force*=50f;
		force = perspectiveCameraCT.TransformVector(force);
		this.mainGameObject.GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
	}

	/// <summary>
	/// Removes the creature's map point, returns to the map and shows a message-only escape window.
	/// </summary>
	void  onEscape()
	{
		if(pixelMon != null)pixelMon.DestroyMapGamePoint();
		MapScreen.Get.Show();
		MessageWindowParams mwp = new MessageWindowParams(LocalizationManager.GetTranslate("ui.pixelmon_escape"), LocalizationManager.GetTranslate("ui.pixelmon_escape.title"),string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE, KeyCode.None, WindowController.GameEvent.UNUSED);
		MessageWindow.Show(mwp);
	}

	public void ShowCircles()
	{
		WhiteCircle.SetActive(true);
		GreenCircle.SetActive(true);
	}

	public void HideCircles()
	{
		WhiteCircle.SetActive(false);
		GreenCircle.SetActive(false);
	}

	/// <summary>
	/// The text container stays hidden while the camera is still starting.
	/// </summary>
	public override void Start()
	{
		base.Start();
		if (!cameraStarting)
		{
			textContainer.SetActive(true);
		}
		else
		{
			textContainer.SetActive(false);
		}
	}

	void OnDestroy()
	{
		UserArtikulController.Unsubscribe<UserArtikulController.EventType>(UserArtikulController.EventType.ARTIKUL_CHANGED, OnArtikulChanged);
		GyroController.Get.Free ();
	}

	public override void ShowUI()
	{
		base.ShowUI ();
		PokeballCount.gameObject.SetActive (true);
		textContainer.SetActive (true);
		SetAppleButton (true);
	}

	public override void HideUI()
	{
		base.HideUI ();
		PokeballCount.gameObject.SetActive (false);
		textContainer.SetActive (false);
		SetAppleButton (false);
	}

	/// <summary>
	/// Grants the reward and shows the result window. The first catch also sets firstInitSpawn,
	/// which ends the forced 100 chance.
	/// </summary>
	void OnHit()
	{
		int catchEssentialCount = GetRevardForCatch();
		CatchResultWindow.Show(new CatchResultWindowParameters() { PokemonId = pixelMonData.id, essentialCount = catchEssentialCount });

		if(!UserController.Get.CurrentUser.settings.firstInitSpawn){
			UserController.Get.SetFirstInitSpawn();
		}

		if(pixelMon != null)pixelMon.DestroyMapGamePoint();
	}

	/// <summary>
	/// Checks whether the user already holds this creature's id before adding one. The first catch
	/// of a kind therefore gets FirstCatchPokemonByType and later ones OtherCatchPokemonByType. It
	/// returns the essential money from the applied bonus.
	/// </summary>
	int GetRevardForCatch()
	{
		UserArtikul ua = UserArtikulController.Get.GetUserArtikulByArtikulId(pixelMonData.id);
		int sum = ua == null ? SettingsController.Get.FirstCatchPokemonByType : SettingsController.Get.OtherCatchPokemonByType;
		BonusResult bnsRes = BonusController.Get.ProcessBonus (sum).Apply ();
		UserArtikulController.Get.AddUserArtikulByArtikulId(pixelMonData.id, 1);
		return bnsRes.money [MoneyType.MONEY_TYPE_ESSENTIAL];
	}

	/// <summary>
	/// Reacts only to consumable items. It refreshes both counters and rechecks the ball state only
	/// on gains, which restores the ball after a purchase. It closes an open shop once the cube
	/// item changes.
	/// </summary>
	void OnArtikulChanged(UserArtikulController.EventData eventData)
	{
		ArtikulData data = ArtikulController.Get.GetArtikul(eventData.artikulId);
		if (data != null && data.artikulType == ArtikulType.CONSUMABLES)
		{
			PokeballCount.text = UserArtikulController.Get.GetCubesCount().ToString();
			appleCount.text = string.Format("x{0}", UserArtikulController.Get.GetBaitsCount().ToString());
			if (eventData.count > 0)
			{
				CheckZeroPokeball();
			}

			if (ShopWindow.Get != null && ShopWindow.Get.IsShow)
			{
				if (data.id == ArtikulController.Get.GetCubeData().id)
				{
					ShopWindow.Get.Hide();
				} 
			}
		}
	}

	
	/// <summary>
	/// With zero balls it disables dragging, shows the ads offer, hides the ball and photo buttons,
	/// and leaves photo mode if needed. Otherwise it restores them. It returns early while
	/// UserArtikulController.Get is null.
	/// </summary>
	public void CheckZeroPokeball()
	{
		if (UserArtikulController.Get == null) return;

		int pokeballCount = UserArtikulController.Get.GetCubesCount();

		if (pokeballCount == 0)
		{
			handler.GetCollider.enabled = false;
			// The translated string is used as a format with the cube amount given for ads.
			adsText.text = string.Format(LocalizationManager.GetTranslate("ui.catch.ads"), SettingsController.Get.CubesCntForAds);
			adsIcon.spriteName = CustomContentController.Get.useCustomCube ? "pokecub2_custom" : "pokecub";
			ads.SetActive(true);
			PokeballCount.text = string.Empty;
			pokeball.gameObject.SetActive(false);
			if (snapshotActive)
			{
				CameraPhotoOff();
			}
			ButtonCameraPhoto.SetActive(false);
			ButtonCameraPhotoOff.SetActive(false);
			SetAppleButton(false);
		}
		else
		{
			SetAppleButton(true);
			handler.GetCollider.enabled = true;
			ads.SetActive(false);
			pokeball.gameObject.SetActive(true);
		}

		pokeball.myCollider.enabled = true;
		pokeball.myCollider.enabled = false;
	}

	/// <summary>
	/// In the tutorial before any catch, the button stays hidden whatever isActive asks.
	/// </summary>
	void SetAppleButton(bool isActive)
	{
		if (TutorialController.Get.UseTutorial &&
		    UserController.Get.CurrentUser.stats.pokemonsCaught == 0 )
		{
			appleButton.SetActive(false);
			return;
		}
		appleButton.SetActive(isActive);
	}

	public override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Runs three projections each frame. The first places the circles and text. The second zeroes
	/// the camera's pitch and roll to get the arrow's x. The third takes objectContainer's yaw with
	/// zero roll to get the arrow's y. The camera's angles are restored before the arrows update.
	/// </summary>
	void LateUpdate()
	{
		float planeHeight = CameraHeight;
		float planeWidth = planeHeight*(perspectiveCamera.aspect);
		Vector3 planeTopLeft = new Vector3(-planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		Vector3 planeTopRight = new Vector3(planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		Vector3 planeBottomRight = new Vector3(planeWidth*0.5f, -planeHeight*0.5f, CircleZPosition);
		Vector3 PokemonPos = perspectiveCameraCT.InverseTransformPoint(PokemonGlobalPositionInMove);
		Vector3 pokemonDefaultPos = MathUtility.GetProjectionOnPlane(planeTopLeft,planeTopRight,planeBottomRight,PokemonPos);
		Vector3 position;
		Vector3 textPosition;
		float viewHeight = TanCameraView * PokemonPos.z*2;
		pokemonDefaultPos *= planeHeight/viewHeight;
		float canvasHeight = ((circleCanvas.transform as RectTransform).sizeDelta.y);

		// Avoids division by zero before the canvas size is known.
		if (canvasHeight == 0) canvasHeight = 1f;
		pokemonDefaultPos*=canvasHeight/planeHeight;
		pokemonDefaultPos.z = 0;
		// Converts canvas units to UI root units for the text container.
		position = pokemonDefaultPos*UIRootHeight/canvasHeight;
		textPosition = position;
		// At or below the circle plane depth, the circles and text are moved to -100000 so they
		// leave the screen.
		if (PokemonPos.z <= CircleZPosition)
		{
			pokemonDefaultPos = new Vector3(-100000, -100000, 0);
			textPosition = pokemonDefaultPos;
		}
		
		GreenCircleCT.anchoredPosition3D = pokemonDefaultPos;
		WhiteCircleCT.anchoredPosition3D = pokemonDefaultPos;
		
		textContainerCT.localPosition = textPosition;

		// Passed to the arrows as true under the same depth test that moves the circles
		// off-screen.
		bool inFrontOfCamera = PokemonPos.z <= CircleZPosition;
		var cameraEuler = perspectiveCameraCT.localEulerAngles;
		var rotateStorage = cameraEuler;
		rotateStorage.x = 0;
		rotateStorage.z = 0;
		perspectiveCameraCT.localEulerAngles = rotateStorage;

		planeTopLeft = new Vector3(-planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		planeTopRight = new Vector3(planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		planeBottomRight = new Vector3(planeWidth*0.5f, -planeHeight*0.5f, CircleZPosition);
		PokemonPos = perspectiveCameraCT.InverseTransformPoint(PokemonGlobalPositionInMove);
		pokemonDefaultPos = MathUtility.GetProjectionOnPlane(planeTopLeft,planeTopRight,planeBottomRight,PokemonPos);
		// Abs keeps the scale positive when the creature's depth is negative, so the arrow
		// coordinates keep their sign.
		viewHeight = Mathf.Abs(TanCameraView * PokemonPos.z*2);
		pokemonDefaultPos *= planeHeight/viewHeight;
		pokemonDefaultPos*=canvasHeight/planeHeight;
		pokemonDefaultPos.z = 0;
		position = pokemonDefaultPos*UIRootHeight/canvasHeight;
		float xArrow = position.x;
		
		rotateStorage = cameraEuler;
		rotateStorage.y = objectContainer.transform.localEulerAngles.y;
		rotateStorage.z = 0;
		perspectiveCameraCT.localEulerAngles = rotateStorage;
		
		planeTopLeft = new Vector3(-planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		planeTopRight = new Vector3(planeWidth*0.5f, planeHeight*0.5f, CircleZPosition);
		planeBottomRight = new Vector3(planeWidth*0.5f, -planeHeight*0.5f, CircleZPosition);
		PokemonPos = perspectiveCameraCT.InverseTransformPoint(PokemonGlobalPositionInMove);
		pokemonDefaultPos = MathUtility.GetProjectionOnPlane(planeTopLeft,planeTopRight,planeBottomRight,PokemonPos);
		viewHeight = Mathf.Abs(TanCameraView * PokemonPos.z*2);
		pokemonDefaultPos *= planeHeight/viewHeight;
		pokemonDefaultPos*=canvasHeight/planeHeight;
		pokemonDefaultPos.z = 0;
		position = pokemonDefaultPos*UIRootHeight/canvasHeight;
		float yArrow = position.y;
		
		// Restores the real camera angles that the two arrow passes changed.
		perspectiveCameraCT.localEulerAngles = cameraEuler;
		position = new Vector3(xArrow, yArrow, 0);
		pixelmonArrowController.UpdateArrows(position, true, inFrontOfCamera);
		SetDebugInfo(position.ToString(), 1);
	}

	public void SetDebugInfo (string text, int line)
	{
	}

	/// <summary>
	/// Re-derives the tracked point from the transform after the base moves the camera setup.
	/// </summary>
	public override void InitCameraVirtual()
	{
		base.InitCameraVirtual ();
		PokemonGlobalPosition = MainObjectTransform.parent.TransformPoint(MainObjectTransform.localPosition) - PokemonGlobalPositionChange;
	}

	public override void InitCameraCallbackAll()
	{
		base.InitCameraCallbackAll ();
		textContainer.SetActive(true);
	}

	/// <summary>
	/// Rechecks the ball count once the camera has started.
	/// </summary>
	public override void InitCameraCallbackSuccess()
	{
		base.InitCameraCallbackSuccess ();
		int h = CameraCaptureUI.instance.controller.cameraHeight;
		int w = CameraCaptureUI.instance.controller.cameraWidth;
		int fps = CameraCaptureUI.instance.controller.cameraFPS;
		SetDebugInfo (string.Format ("({0},{1}) {2}", w, h, fps), 3);

		CheckZeroPokeball ();
	}


	public override void InitCameraCallbackError()
	{
		base.InitCameraCallbackError ();
	}

	/// <summary>
	/// In the tutorial, going back to the map is blocked until the first catch.
	/// </summary>
	public void OnToMapBtn()
	{
		if(TutorialController.Get.UseTutorial){
			if(UserController.Get.CurrentUser.stats.pokemonsCaught == 0){
				return;
			}
		}
		MapScreen.Get.Show();
	}

	/// <summary>
	/// Using a bait adds its chance, spends one, hides the ball and drag handler while the bait
	/// clip plays, and repaints the circle at the new total. With no baits it opens the bait shop.
	/// Removing before adding the handler keeps it subscribed once.
	/// </summary>
	public void OnAppleButtonClick ()
	{
		BaitData baitData = ArtikulController.Get.GetBaitData ();
		int baitCount = UserArtikulController.Get.GetUserArtikulCount (baitData.id);
		if (baitCount > 0)
		{
			baitChance += baitData.chance;
			UserArtikulController.Get.AddUserArtikulByArtikulId (baitData.id, -1);
			appleAnim.gameObject.SetActive (true);
			pokeball.gameObject.SetActive (false);
			handler.gameObject.SetActive (false);
			SetAppleButton (false);
			HideSecondAppleAnimation ();
			// Ends 0.1 s after the clip length, so the clip has finished first.
			Invoke ("AppleAnimationEnd", appleAnim.clip.length + 0.1f);
			PaintGreenCircle ();
		}
		else
		{
			ShopWindow.Show (ShopItemsBlockType.BIAT);
			ShopWindow.OnHideEvent -= OnHideShopWindow;
			ShopWindow.OnHideEvent += OnHideShopWindow;
			Container.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Brings back the ball and input, then plays the bait effect at the creature for 3 s and shows
	/// a green bonus message for 1.5 s.
	/// </summary>
	public void AppleAnimationEnd ()
	{
		pokeball.gameObject.SetActive (true);
		pokeball.myCollider.enabled = true;
		pokeball.myCollider.enabled = false;
		appleAnim.gameObject.SetActive (false);
		SetAppleButton (true);
		handler.gameObject.SetActive(true);
		pokemonCatchField.appleAnimation.transform.position = this.mainGameObject.transform.position;
		pokemonCatchField.appleAnimation.SetActive(true);
		Invoke ("HideSecondAppleAnimation", 3f);
		missText.gameObject.SetActive (true);
		missText.text = LocalizationManager.GetTranslate ("ui.bait_chance_add");
		missText.color  = Color.green;
		Invoke ("HideMissText", 1.5f);
	}

	/// <summary>
	/// Also cancels any pending call of itself, so a new bait is not cut short by an earlier timer.
	/// </summary>
	private void HideSecondAppleAnimation()
	{
		CancelInvoke("HideSecondAppleAnimation");
		pokemonCatchField.appleAnimation.SetActive(false);
	}

	/// <summary>
	/// Opens the cube shop and hides the screen's container; OnHideShopWindow is subscribed at most
	/// once.
	/// </summary>
	public void OnAds ()
	{
		ShopWindow.Show(ShopItemsBlockType.CUBES);
		ShopWindow.OnHideEvent -= OnHideShopWindow;
		ShopWindow.OnHideEvent += OnHideShopWindow;
		Container.gameObject.SetActive(false);
	}

	public override void CameraStartError (string msg, bool save = true)
	{
		base.CameraStartError (msg, save);
		textContainer.SetActive (true);
	}

	/// <summary>
	/// Resets the parent's rotation and re-derives the tracked point from the model's world
	/// position.
	/// </summary>
	public override void CameraOff (bool save = true)
	{
		base.CameraOff (true);
		MainObjectTransform.parent.localEulerAngles = Vector3.zero;
		PokemonGlobalPosition = MainObjectTransform.position - PokemonGlobalPositionChange;
	}

	/// <summary>
	/// The ball is hidden while photo mode is on.
	/// </summary>
	public override void CameraPhotoOn ()
	{
		base.CameraPhotoOn ();
		pokeball.gameObject.SetActive (false);
	}
	
	public override void CameraPhotoOff ()
	{
		base.CameraPhotoOff ();
		pokeball.gameObject.SetActive(true);
		pokeball.myCollider.enabled = true;
		pokeball.myCollider.enabled = false;
	}

	/// <summary>
	/// Shows the miss-down message for 1.5 s.
	/// </summary>
	public void MissDown()
	{
		this.missText.text = LocalizationManager.GetTranslate("ui.catch_pokemon.miss_down");
		this.missText.gameObject.SetActive(true);
		Invoke("HideMissText", 1.5f);
	}

	/// <summary>
	/// Shows the common miss message for 1.5 s.
	/// </summary>
	public void MissCommon()
	{
		this.missText.text = LocalizationManager.GetTranslate("ui.catch_pokemon.miss");
		this.missText.gameObject.SetActive(true);
		Invoke("HideMissText", 1.5f);
	}
}
