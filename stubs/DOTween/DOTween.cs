// Stand-in for DOTween (DG.Tweening), written from the game's calls: a linear fade of a CanvasGroup's
// alpha over game time, advanced each frame by a hidden component. Not DOTween's code.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		internal CanvasGroup target;
		internal float from, to, duration, elapsed;
		internal TweenCallback onComplete;

		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
	}

	public static class ShortcutExtensions
	{
		/// <summary>Moves alpha from its current value to endValue over duration seconds.</summary>
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			var tween = new Tweener { target = target, from = target.alpha, to = endValue, duration = duration };
			DOTweenComponent.Add(tween);
			return tween;
		}
	}

	/// <summary>Advances the tweens; made again when a scene change destroys it.</summary>
	class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		static readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (instance == null) instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			tweens.Add(tween);
		}

		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				if (t.target == null) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				float k = t.duration > 0 ? Mathf.Clamp(t.elapsed / t.duration, 0, 1) : 1;
				t.target.alpha = t.from + (t.to - t.from) * k;
				if (k < 1) continue;
				tweens.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}
	}
}
