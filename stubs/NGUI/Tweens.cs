// Stand-in for NGUI 3.x tweening (UITweener, TweenPosition, TweenAlpha, UIPlayTween, ActiveAnimation,
// AnimationOrTween.Direction): called members only. A tween runs while its component is enabled,
// one step a frame by Time.deltaTime, and a one-shot tween then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;

	/// <summary>Plays from the current point towards the end.</summary>
	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, applied at once.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(mFactor);
	}

	protected void Update()
	{
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
		}
		else if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		OnUpdate(mFactor);
	}

	/// <summary>Applies the tweened value at factor 0..1.</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

/// <summary>Plays the tweens on its object (and on tweenTarget when one is given) in one direction.</summary>
public class UIPlayTween : MonoBehaviour
{
	[System.NonSerialized] public GameObject tweenTarget;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeSelf) go.SetActive(true);
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}

/// <summary>Plays a clip of a Unity Animation forward, activating its object first.</summary>
public class ActiveAnimation : MonoBehaviour
{
	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
	{
		NGUITools.SetActive(anim.gameObject, true);
		anim.Play(clipName);
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		return aa;
	}
}
