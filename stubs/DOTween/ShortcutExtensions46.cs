// Stand-in for DOTween (DG.Tweening): shortcut tween of a Unity UI element's colour (Image, Text). A stand-in, not DOTween's code.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public static class ShortcutExtensions46 {
		public static Tweener DOColor(this Graphic target, Color endValue, float duration){
			Color a = Color.white;
			return DOTween.Add(new Tweener(target, duration, () => a = target.color,
				e => target.color = Color.LerpUnclamped(a, endValue, e)));
		}
	}
}
