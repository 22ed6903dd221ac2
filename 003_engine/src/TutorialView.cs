/*
 * Runs a tutorial overlay that shows a hand arrow over a UI widget or a world object, a localized
 * hint in a box sized to fit the text, and an optional clickable backdrop. Callers chain SetText,
 * SetTarget, SetArrow and SetClickable, then call Show. Show runs Prepare, which switches the
 * parts on or off from that stored state and starts the arrow tween. Update keeps an arrow on a
 * world object in step with the camera, while an arrow on a UI widget is placed once in SetTarget.
 * Backdrop clicks go out through a static dispatcher shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using engine.events;
using engine.unity;
using UnityEngine;

public class TutorialView : MonoBehaviour
{
	/// <summary>
	/// Estimated characters per text line; SetText multiplies the estimated line count by
	/// lineHeight and adds addHeight to size the label box.
	/// </summary>
	public const Int32 lineSymbols     = 40;
	public const Int32 lineHeight      = 54;
	public const Int32 addHeight       = 80;
	/// <summary>
	/// Fixed arrow offsets: shiftX is applied to both kinds of target, while shiftY is applied only
	/// to UI targets.
	/// </summary>
	private const Single shiftX        = 20F;
	private const Single shiftY        = 100F;
	public UIWidget arrow              = null;
	public UILabel label               = null;
	public UIWidget labelContainer     = null;
	public UIWidget back               = null;
	public UITexture arrowIcon         = null;
	private Transform _transform       = null;
	private Transform _arrowTransform  = null;
	private Transform _target          = null;
	/// <summary>
	/// Chooses the positioning path: world targets are re-projected every frame from Update, and UI
	/// targets are placed only when SetTarget runs.
	/// </summary>
	private Boolean _worldTarget       = false;
	private Boolean _isClickable       = false;
	private ArrowType _arrowType       = ArrowType.HAND_CLICK;
	private TweenPosition _arrowTweener;
	private Vector2 _shift             = Vector2.zero;
	private Boolean _isTextRelativeTarget;
	private Camera _playerCamera;
	private Single _screenAspect;
	private Vector3 _centerScreen;
	/// <summary>
	/// Caches loaded hand textures by resource path, so each path is loaded through Resources.Load
	/// at most once.
	/// </summary>
	private Dictionary<String, Texture> _arrowTextures = new Dictionary<String, Texture>();
	/// <summary>
	/// Static, so it outlives any loaded view, and subscribers stay attached until they
	/// unsubscribe.
	/// </summary>
	private static BaseEvent _dispatcher = new BaseEvent();
	private Boolean _closeByBackClick;

	private static TutorialView _instance = null;
	public static TutorialView Get
	{
		get
		{
			// Unity's overloaded null check treats a destroyed view as null, so the next access
			// loads the UITutorial screen again and caches the new component.
			return _instance != null ? _instance : (_instance = ScreenController.Get.LoadUI("UITutorial", false).GetComponent<TutorialView>());
		}
	}
	public Boolean IsVisible
	{
		get
		{
			return gameObject.activeSelf;
		}
	}

	public enum ArrowType
	{
		HAND_CLICK = 0,
		HAND_SWIPE = 1,
	}
	
	public enum EventType
	{
		CLICK = 0,
	}
	
	private void Awake()
	{
		// The arrow starts hidden, and Prepare shows it only once a target is set.
		NGUITools.SetActive(arrow.gameObject, false);
		
		// The player object must already exist when the view first loads, because its camera,
		// aspect and screen centre are cached here for world-target projection.
		var myPlayer = engine.unity.MonoSingleton<MapUnitsController>.Get.MyPlayer;
		var myPlayerComponents = myPlayer.GetComponent<PlayerComponents>();
		_playerCamera = myPlayerComponents.PlayerCameraController.PlayerCamera;
		_screenAspect = myPlayerComponents.playerControlController.SharedData.screenAspect;
		_centerScreen = myPlayerComponents.playerControlController.SharedData.centerScreen;
		_arrowTweener = arrowIcon.GetComponent<TweenPosition>();
		_arrowTransform = arrow.transform;
		_transform = transform;
	}
	
	private void OnDisable()
	{
		// Clearing the target and flags on hide keeps the next Show from reusing them, but the
		// label text stays until SetText is called again.
		_target = null;
		_worldTarget = false;
		_isClickable = false;
		_isTextRelativeTarget = false;
		NGUITools.SetActive(arrow.gameObject, false);
	}
	
	private void Update()
	{
		SyncWorldArrowPosition();
	}
	
	public void Show()
	{
		// Prepare runs before activation, so the view first appears with the right parts enabled.
		Prepare();
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	private void Prepare()
	{
		NGUITools.SetActive(arrow.gameObject, _target != null);
		// An empty label hides the text box, which is why SetText stores an empty string for null
		// or empty input.
		NGUITools.SetActive(labelContainer.gameObject, !label.text.Equals(String.Empty));
		NGUITools.SetActive(back.gameObject, _isClickable);
		PrepareArrow();
	}
	
	private void PrepareArrow()
	{
		var path = String.Empty;
		switch (_arrowType)
		{
			case ArrowType.HAND_CLICK:
                path = string.Format("{0}/{1}", ImageDefinitions.PathToImages, "hand");
				// The click hand bounces 50 units up and back once per second, while the swipe
				// hand slides 250 units over two seconds and restarts.
				_arrowTweener.style = UITweener.Style.PingPong;
				_arrowTweener.to.y = 50F;
				_arrowTweener.duration = 1F;
				_arrowTweener.PlayForward();
				break;
			case ArrowType.HAND_SWIPE:
                path = string.Format("{0}/{1}", ImageDefinitions.PathToImages, "hand2");
				_arrowTweener.style = UITweener.Style.Loop;
				_arrowTweener.to.y = 250F;
				_arrowTweener.duration = 2F;
				_arrowTweener.PlayForward();
				break;
		}
		if (!_arrowTextures.ContainsKey(path))
		{
			_arrowTextures.Add(path, Resources.Load<Texture>(path));
		}
		arrowIcon.mainTexture = _arrowTextures[path];
	}
	
	public TutorialView SetTarget(GameObject target, Vector2 shift, Boolean isWorldTarget)
	{
		_target = target.transform;
		_shift = shift;
		_worldTarget = isWorldTarget;
		// Any arrow type chosen earlier is reset here, so SetArrow has to be called after
		// SetTarget.
		_arrowType = ArrowType.HAND_CLICK;
		
		// RepositionText reads the label and the relative flag, so SetText must run before
		// SetTarget for the text to follow the target.
		RepositionText();
		
		SyncUIArrowPosition();
		SyncWorldArrowPosition();
		return this;
	}

	public TutorialView SetArrow(ArrowType arrowType)
	{
		_arrowType = arrowType;
		return this;
	}

	public TutorialView SetText(string text, Vector2 pos, Boolean relativeTarget = false)
	{
		if (string.IsNullOrEmpty(text))
		{
			label.text = string.Empty;
			return this;
		}
		_isTextRelativeTarget = relativeTarget;
		NGUITools.SetActive(labelContainer.gameObject, true);
		label.text = LocalizationManager.GetTranslate(text);
		labelContainer.transform.localPosition = pos;
		// Example: a 95-character translation gives ceil(95 / 40) = 3 lines, so with no extra
		// breaks the box height is 3 * 54 + 80 = 242.
		var lines = Mathf.CeilToInt(label.text.Length / (Single)lineSymbols);
		var lfBreaks = Regex.Matches(label.text, "\n").Count;
		var crlfBreaks = Regex.Matches(label.text, "\r\n").Count;
		// Each "\r\n" also contains "\n", so the larger count is the number of breaks. The first
		// break adds no line, so text with three "\n" breaks gets two extra lines.
		lines += Math.Max(0, Math.Max(lfBreaks, crlfBreaks) - 1);
		labelContainer.height = lines * lineHeight + addHeight;
		return this;
	}
	
	public TutorialView SetClickable(Boolean isClickable, Boolean closeByBackClick = false)
	{
		_isClickable = isClickable;
		_closeByBackClick = closeByBackClick;
		return this;
	}
	
	private void RepositionText()
	{
		if (!_isTextRelativeTarget || String.IsNullOrEmpty(label.text))
		{
			return;
		}
		// The target must carry a UIWidget, because its height sets how far the text moves away
		// from it.
		var targetSprite = _target.GetComponent<UIWidget>();
        var relativeOffset = _transform.InverseTransformPoint(_target.position);
		var localPos = labelContainer.transform.localPosition;
		// A target at or above the view's centre gets the text below it, and a lower target gets
		// it above. Example: target y 200, height 100, box 242 gives 200 - 50 - 242 = -92.
		if (relativeOffset.y >= 0)
		{
            localPos.y = relativeOffset.y - targetSprite.height * 0.5F - labelContainer.height;
		}
		else
		{
            localPos.y = relativeOffset.y + targetSprite.height * 0.5F + labelContainer.height;
		}
		labelContainer.transform.localPosition = localPos;
	}
	
	private void SyncWorldArrowPosition()
	{
		if (_target != null && _worldTarget)
		{
			var worldPos = _target.position;
			worldPos.y += _shift.x;
			worldPos.y += _shift.y;
			// The world point becomes screen pixels with depth dropped, is scaled by the cached
			// aspect, and is then shifted by the screen centre into this view's local coordinates.
			var screenPos = _playerCamera.WorldToScreenPoint(worldPos);
			screenPos.z = 0;
			screenPos *= _screenAspect;
			screenPos -= _centerScreen;
			screenPos.x += shiftX;
			_arrowTransform.localPosition = screenPos;
		}
	}

	private void SyncUIArrowPosition()
	{
		if (_target != null && !_worldTarget)
		{
			var targetSprite = _target.GetComponent<UIWidget>();
            // Example: a target at local (0, 0) with height 100 and zero shift puts the arrow at
            // (20, 150), above the widget's top edge.
            var relativeOffset = _transform.InverseTransformPoint(_target.position);
            relativeOffset.y += targetSprite.height * 0.5F;
            relativeOffset.x += shiftX;
			relativeOffset.y += shiftY;
            relativeOffset.x += _shift.x;
            relativeOffset.y += _shift.y;
            _arrowTransform.localPosition = relativeOffset;
		}
	}

	public void OnBackClick()
	{
		// Listeners hear CLICK while the view is still visible, and the view hides only afterwards
		// when closeByBackClick was set.
		Dispatch(EventType.CLICK);
		if (_closeByBackClick)
		{
			Hide();
		}
	}

	public static void Subscribe(EventType type, Action action)
	{
		// Duplicate subscriptions are skipped, so an action runs at most once per dispatch.
		if (!_dispatcher.Contains(action))
		{
			_dispatcher.Subscribe(action, type);
		}
	}
	public static void Unsubscribe(EventType type, Action action)
	{
		if (_dispatcher.Contains(action))
		{
			_dispatcher.Unsubscribe(action, type);
		}
	}
	public static void Dispatch(EventType type)
	{
		_dispatcher.Dispatch(type);
	}
}
