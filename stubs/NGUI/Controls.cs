// Stand-in for NGUI 3.x controls (EventDelegate, UIWidgetContainer, UIButtonColor, UIButton, UIInput,
// UIProgressBar, UIScrollView, UITable, UIRoot, UICamera): called members only. Input reaches them
// as NGUI sends it, by message name (OnClick, OnPress, OnDrag), which the host does through
// SendMessage; their lists of EventDelegates run on click/change.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback kept in a control's list: a delegate, or a method named on a target behaviour.</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;
	readonly MonoBehaviour mTarget;
	readonly string mMethodName;

	public EventDelegate(Callback call) { mCallback = call; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the callback; false when there is nothing to call (its target is gone).</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null) return false;
		MethodInfo m = mTarget.GetType().GetMethod(mMethodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) return false;
		m.Invoke(mTarget, null);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool mIsEnabled = true;
	[SerializeField] string mNormalSprite;

	/// <summary>A disabled button ignores clicks.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	/// <summary>The sprite shown in the normal state: set on the object's UISprite at once.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	protected void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";

	/// <summary>The typed text; a new value runs the onChange list.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

/// <summary>Moves its content (this transform) by drags and by MoveRelative; no spring is simulated.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Vertical;
	public UIProgressBar verticalScrollBar;

	Vector3 mStartPosition;
	bool mPressed;

	public bool isDragging { get; private set; }

	protected void Awake() { mStartPosition = transform.localPosition; }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}

	/// <summary>Puts the content back where it started.</summary>
	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
	}

	/// <summary>Stops a spring pulling the content back; the stand-in has none running.</summary>
	public void DisableSpring() { }

	protected void OnPress(bool pressed)
	{
		mPressed = pressed;
		if (!pressed) isDragging = false;
	}

	protected void OnDrag(Vector2 delta)
	{
		if (!mPressed) return;
		isDragging = true;
		if (movement == Movement.Horizontal) delta.y = 0f;
		else if (movement == Movement.Vertical) delta.x = 0f;
		MoveRelative(delta);
	}
}

/// <summary>Lays its active children out in a grid, sorted by name, from the top-left down.</summary>
public class UITable : UIWidgetContainer
{
	/// <summary>Cells per row; 1 stacks the children in one column.</summary>
	public int columns = 1;
	public Vector2 padding = Vector2.zero;

	public void Reposition()
	{
		var children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) children.Add(child);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int cols = columns > 0 ? columns : Mathf.Max(children.Count, 1);
		var bounds = new Bounds[children.Count];
		var colWidth = new float[cols];
		var rowHeight = new float[(children.Count + cols - 1) / cols];
		for (int i = 0; i < children.Count; i++)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
			colWidth[i % cols] = Math.Max(colWidth[i % cols], bounds[i].size.x + padding.x * 2f);
			rowHeight[i / cols] = Math.Max(rowHeight[i / cols], bounds[i].size.y + padding.y * 2f);
		}

		float y = 0f;
		for (int row = 0; row < rowHeight.Length; row++)
		{
			float x = 0f;
			for (int col = 0; col < cols && row * cols + col < children.Count; col++)
			{
				int i = row * cols + col;
				Bounds b = bounds[i];
				Vector3 pos = children[i].localPosition;
				pos.x = x + padding.x - b.min.x;
				pos.y = y - padding.y - b.max.y;
				children[i].localPosition = pos;
				x += colWidth[col];
			}
			y -= rowHeight[row];
		}
	}
}

/// <summary>The UI's root: scales itself so that activeHeight UI units fill the screen's height.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return Mathf.Max(manualHeight, 2); } }

	protected void Awake() { UpdateScale(); }

	protected void Update() { UpdateScale(); }

	void UpdateScale()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}

/// <summary>The UI camera (a Camera on the same object); NGUI's events are sent by the host.</summary>
public class UICamera : MonoBehaviour
{
	public bool allowMultiTouch = true;

	/// <summary>The camera of the UI that handles input (the last UICamera enabled).</summary>
	public static Camera currentCamera;

	Camera mCamera;

	protected void Awake()
	{
		mCamera = GetComponent<Camera>();
		if (mCamera == null) mCamera = gameObject.AddComponent<Camera>();
	}

	protected void OnEnable() { currentCamera = mCamera; }
}
