// Stand-in for DOTween (DG.Tweening): called members only. A tween moves its value from the value at
// its first frame to the end value over its duration (DOTween's default ease, OutQuad), then calls
// OnComplete; a sequence runs its steps in order. A hidden runner object, created on first use and
// kept across scenes, advances the live tweens each frame by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration;
		internal float elapsed;
		internal bool killed;
		internal TweenCallback onComplete;

		/// <summary>Applies the value at eased progress 0..1; false when the target is gone.</summary>
		internal abstract bool Apply(float progress);

		/// <summary>One frame; true while the tween goes on.</summary>
		internal bool Advance(float deltaTime)
		{
			if (killed) return false;
			elapsed += deltaTime;
			float t = duration > 0f ? System.Math.Min(elapsed / duration, 1f) : 1f;
			if (!Apply(t * (2f - t)))
			{
				killed = true;
				return false;
			}
			if (t < 1f) return true;
			killed = true;
			if (onComplete != null) onComplete();
			return false;
		}
	}

	public class Tweener : Tween
	{
		readonly Transform target;
		readonly Vector3 end;
		Vector3 start;
		bool started;

		internal Tweener(Transform target, Vector3 end, float duration)
		{
			this.target = target;
			this.end = end;
			this.duration = duration;
		}

		internal override bool Apply(float progress)
		{
			if (target == null) return false;
			if (!started)
			{
				start = target.localScale;
				started = true;
			}
			target.localScale = start + (end - start) * progress;
			return true;
		}
	}

	/// <summary>Steps run one after another; the stand-in's steps are intervals (waits).</summary>
	public class Sequence : Tween
	{
		internal override bool Apply(float progress) { return true; }
	}

	public static class DOTween
	{
		public static Sequence Sequence()
		{
			return DOTweenComponent.Add(new Sequence());
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTweenComponent.Add(new Tweener(target, endValue, duration));
		}
	}

	public static class TweenExtensions
	{
		public static bool IsPlaying(this Tween t) { return !t.killed; }

		/// <summary>Stops the tween where it is; with complete, it first jumps to the end and calls OnComplete.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t.killed) return;
			if (complete) t.Advance(float.MaxValue);
			t.killed = true;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.duration += interval;
			return s;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	/// <summary>The hidden runner: advances the live tweens once a frame.</summary>
	internal class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		readonly List<Tween> tweens = new List<Tween>();

		internal static T Add<T>(T t) where T : Tween
		{
			if (instance == null)
			{
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenComponent>();
			}
			instance.tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
		}
	}
}
