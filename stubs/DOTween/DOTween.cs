// Stand-in for DOTween: transform tweens run by one runner object, with Time.deltaTime, whether or
// not their target is active; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		internal Transform target;
		internal float duration, elapsed;
		internal Action<float> sample;
		internal Action swap;
		internal TweenCallback onComplete;
	}

	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent runner;
		List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (runner == null) {
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			runner.tweens.Add(tween);
		}

		void Update()
		{
			foreach (var tw in tweens.ToList()) {
				if (tw.target == null) {
					tweens.Remove(tw);
					continue;
				}
				tw.elapsed += Time.deltaTime;
				float f = tw.duration > 0f ? Mathf.Clamp01(tw.elapsed / tw.duration) : 1f;
				tw.sample(f);
				if (f >= 1f) {
					tweens.Remove(tw);
					if (tw.onComplete != null)
						tw.onComplete();
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Make<T>(Transform target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
		{
			var start = get();
			var tw = new Tweener { target = target, duration = duration };
			// Samples here are linear in f, whereas real DOTween eases with OutQuad unless told
			// otherwise.
			tw.sample = f => set(lerp(start, end, f));
			tw.swap = () => {
				var s = start;
				start = end;
				end = s;
				set(start);
			};
			DOTweenComponent.Add(tw);
			return tw;
		}

		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			return Make(t, duration, () => t.position, v => t.position = v, end, Vector3.LerpUnclamped);
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
		{
			return Make(t, duration, () => t.localPosition, v => t.localPosition = v, end, Vector3.LerpUnclamped);
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return Make(t, duration, () => t.localScale, v => t.localScale = v, end, Vector3.LerpUnclamped);
		}

		public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float duration)
		{
			return Make(t, duration, () => t.rotation, v => t.rotation = v, end, Quaternion.Slerp);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Tweener OnComplete(this Tweener t, TweenCallback action)
		{
			t.onComplete = action;
			return t;
		}

		/// <summary>
		/// Plays from the given value back to the current one.
		/// </summary>
		public static Tweener From(this Tweener t)
		{
			t.swap();
			return t;
		}
	}
}
