// Stand-in for DOTween: the Transform shortcuts and settings the game calls. Tweens run on scaled time,
// stepped by a hidden updater object kept across scenes.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only three eases exist here, while DOTween's Ease enum has many more, such as InSine and
	/// InOutQuad.
	/// </summary>
	public enum Ease { Linear, OutQuad, OutBounce }

	public abstract class Tween
	{
		internal Component target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool killed;
		/// <summary>Captures the start value and returns the setter for an eased fraction (1 sets the end value exactly).</summary>
		internal Func<Action<float>> begin;
		Action<float> apply;

		/// <summary>Waits the delay, starts, moves toward the end; false once the tween is over or its target destroyed.</summary>
		internal bool Step(float dt)
		{
			if (killed || target == null)
				return false;
			elapsed += dt;
			if (elapsed < delay)
				return true;
			if (apply == null)
				apply = begin();
			float p = duration > 0 ? (elapsed - delay) / duration : 1;
			if (p >= 1)
			{
				Complete();
				return false;
			}
			apply(Eval(p));
			return true;
		}

		internal void Complete()
		{
			killed = true;
			if (apply == null)
				apply = begin();
			apply(1);
			if (onComplete != null)
				onComplete();
		}

		float Eval(float p)
		{
			if (ease == Ease.Linear)
				return p;
			if (ease == Ease.OutQuad)
				return -p * (p - 2);
			if (p < 1 / 2.75f)
				return 7.5625f * p * p;
			if (p < 2 / 2.75f)
				return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
			if (p < 2.5f / 2.75f)
				return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
			return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
		}
	}

	public abstract class Tweener : Tween
	{
	}

	sealed class TweenUpdater : MonoBehaviour
	{
		static TweenUpdater instance;
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static T Add<T>(T t) where T : Tween
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenUpdater>();
			}
			tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.Step(Time.deltaTime))
					tweens.Remove(t);
		}
	}

	public static class ShortcutExtensions
	{
		static float L(float a, float b, float k) { return k >= 1 ? b : a + (b - a) * k; }

		static TweenerCore<Vector3, Vector3, VectorOptions> V(Transform t, float duration, Func<Action<float>> begin)
		{
			return TweenUpdater.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(t, duration, begin));
		}

		/// <summary>Tweens only the x (or y) of a vector, leaving its other axes as they are each frame.</summary>
		static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform t, float end, float duration, bool x, Func<Vector3> get, Action<Vector3> set)
		{
			return V(t, duration, () =>
			{
				float s = x ? get().x : get().y;
				return k =>
				{
					Vector3 v = get();
					if (x) v.x = L(s, end, k); else v.y = L(s, end, k);
					set(v);
				};
			});
		}

		static TweenerCore<Vector3, Vector3, VectorOptions> Vec(Transform t, Vector3 e, float duration, Func<Vector3> get, Action<Vector3> set)
		{
			return V(t, duration, () =>
			{
				Vector3 s = get();
				return k => set(new Vector3(L(s.x, e.x, k), L(s.y, e.y, k), L(s.z, e.z, k)));
			});
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, endValue, duration, true, () => target.position, v => target.position = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, endValue, duration, false, () => target.position, v => target.position = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return Vec(target, endValue, duration, () => target.position, v => target.position = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, endValue, duration, true, () => target.localPosition, v => target.localPosition = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, endValue, duration, false, () => target.localPosition, v => target.localPosition = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
		{
			return Axis(target, endValue, duration, true, () => target.localScale, v => target.localScale = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return Vec(target, new Vector3(endValue, endValue, endValue), duration, () => target.localScale, v => target.localScale = v);
		}

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion e = Quaternion.Euler(endValue);
			return TweenUpdater.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration, () =>
			{
				Quaternion s = target.rotation;
				return k => target.rotation = k >= 1 ? e : Quaternion.Lerp(s, e, k);
			}));
		}

		/// <summary>Kills the tweens of the target's transform (completing them first if asked); returns how many.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			Transform tr = target.transform;
			int n = 0;
			foreach (Tween t in TweenUpdater.tweens.ToArray())
			{
				if (t.killed || t.target != tr)
					continue;
				n++;
				if (complete)
					t.Complete();
				t.killed = true;
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener
	{
		internal TweenerCore(Component target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions
	{
	}

	public struct QuaternionOptions
	{
	}
}
