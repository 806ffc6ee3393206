// Stand-in for DOTween (Demigiant): tweens ticked once a frame by UnityEngine.Engine.onFrame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// src files import these two namespaces; a namespace only exists in the assembly if it holds a type
namespace DG.Tweening.Core { class Marker { } }
namespace DG.Tweening.Plugins.Options { class Marker { } }

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, OutQuad, InOutQuad, OutElastic }

	public class Tween
	{
		internal object target, id;
		internal float duration, delay, elapsed;
		internal int loops = 1, done;
		internal bool started, killed, unscaled;
		internal Ease ease = Ease.OutQuad;
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		internal bool Step(float dt)
		{
			if (killed || target is UnityEngine.Object o && o == null) return killed = true;
			if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
			if (!started) { started = true; begin?.Invoke(); }
			if (!Run(dt)) return false;
			if (loops < 0 || ++done < loops) { Rewind(); return false; }
			killed = true;
			onComplete?.Invoke();
			return true;
		}
		internal virtual bool Run(float dt)
		{
			elapsed += dt;
			float p = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
			apply?.Invoke(DOTween.Eval(ease, p));
			return p >= 1f;
		}
		internal virtual void Rewind() => elapsed = 0;
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		List<Tween> list = new List<Tween>();
		int i;
		public Sequence Append(Tween t) { DOTween.all.Remove(t); list.Add(t); return this; }
		internal override bool Run(float dt)
		{
			while (i < list.Count && list[i].Step(dt)) { i++; dt = 0; }
			return i >= list.Count;
		}
		internal override void Rewind()
		{
			i = 0;
			foreach (Tween t in list) { t.killed = false; t.done = 0; t.elapsed = 0; }
		}
	}

	public static class DOTween
	{
		internal static List<Tween> all = new List<Tween>();
		static DOTween() { Engine.onFrame += Tick; }

		static void Tick()
		{
			foreach (Tween t in all.ToArray()) t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			all.RemoveAll(t => t.killed);
		}
		internal static T Add<T>(T t) where T : Tween { all.Add(t); return t; }
		internal static float Eval(Ease e, float p)
		{
			switch (e)
			{
				case Ease.Linear: return p;
				case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
				case Ease.OutElastic: return p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * 2.0944) + 1);
				default: return 1 - (1 - p) * (1 - p);
			}
		}
		public static Sequence Sequence() => Add(new Sequence());
		/// <summary>
		/// The complete argument is ignored here; with complete true, real DOTween finishes the
		/// tweens first and fires their callbacks.
		/// </summary>
		public static void Kill(object id, bool complete = false) { foreach (Tween t in all) if (Equals(t.id, id)) t.killed = true; }
		public static void KillAll() => all.Clear();
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener Make(object target, float duration, Action begin, Action<float> apply) =>
			DOTween.Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
		static Tweener Move(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 to)
		{
			Vector3 a = Vector3.zero;
			return Make(target, duration, () => a = get(), p => set(a + (to - a) * p));
		}
		static float R() => UnityEngine.Random.Range(-1f, 1f);

		public static void DOKill(this Component target)
		{
			foreach (Tween t in DOTween.all) if (ReferenceEquals(t.target, target)) t.killed = true;
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) =>
			Move(t, duration, () => t.localPosition, v => t.localPosition = v, to);
		public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
			Move(t, duration, () => t.localScale, v => t.localScale = v, to);
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float duration) =>
			Move(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, to);
		/// <summary>
		/// randomness is ignored here, while real DOTween uses it to vary the shake direction.
		/// </summary>
		public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90)
		{
			Vector3 a = Vector3.zero, off = Vector3.zero;
			int seg = -1;
			return Make(t, duration, () => a = t.localScale, p =>
			{
				if ((int)(p * vibrato) != seg) { seg = (int)(p * vibrato); off = new Vector3(R(), R(), R()) * strength; }
				t.localScale = p >= 1 ? a : a + off * (1 - p);
			});
		}
		public static Tweener DOFade(this Graphic g, float alpha, float duration)
		{
			float a = 0;
			return Make(g, duration, () => a = g.color.a, p => g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.Lerp(a, alpha, p)));
		}
		public static Tweener DOColor(this Material m, Color to, float duration)
		{
			Color a = Color.white;
			return Make(m, duration, () => a = m.color, p => m.color = Color.Lerp(a, to, p));
		}
	}

	/// <summary>
	/// Delayed calls in real DOTween have no target, so they fire even after the callback's object
	/// is destroyed; this stub drops them.
	/// </summary>
	public static class DOVirtual
	{
		// the callback's object is the target: a call for a destroyed object is dropped
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
			DOTween.Add(new Tween { target = callback.Target as UnityEngine.Object, duration = delay, onComplete = callback, unscaled = ignoreTimeScale });
	}
}
