// Stand-in for DOTween (DG.Tweening): shortcut tweens of a SpriteRenderer's colour. A stand-in, not DOTween's code.
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions43 {
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration){
			Color a = Color.white;
			return DOTween.Add(new Tweener(target, duration, () => a = target.color,
				e => target.color = Color.LerpUnclamped(a, endValue, e)));
		}

		// Only the alpha; the other channels keep whatever they are at each step.
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration){
			float a = 0f;
			return DOTween.Add(new Tweener(target, duration, () => a = target.color.a, e => {
				Color c = target.color;
				c.a = a + (endValue - a) * e;
				target.color = c;
			}));
		}
	}
}
