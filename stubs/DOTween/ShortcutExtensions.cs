// Stand-in for DOTween (DG.Tweening): shortcut tweens of Transform, Material and Camera values. A stand-in, not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false){
			Vector3 a = Vector3.zero;
			return DOTween.Add(new Tweener(target, duration, () => a = target.position,
				e => target.position = Snap(Vector3.LerpUnclamped(a, endValue, e), snapping)));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false){
			Vector3 a = Vector3.zero;
			return DOTween.Add(new Tweener(target, duration, () => a = target.localPosition,
				e => target.localPosition = Snap(Vector3.LerpUnclamped(a, endValue, e), snapping)));
		}

		// The other axes keep whatever they are at each step.
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false){
			float a = 0f;
			return DOTween.Add(new Tweener(target, duration, () => a = target.localPosition.x, e => {
				Vector3 p = target.localPosition;
				p.x = Snap(a + (endValue - a) * e, snapping);
				target.localPosition = p;
			}));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false){
			float a = 0f;
			return DOTween.Add(new Tweener(target, duration, () => a = target.localPosition.y, e => {
				Vector3 p = target.localPosition;
				p.y = Snap(a + (endValue - a) * e, snapping);
				target.localPosition = p;
			}));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration){
			Vector3 a = Vector3.zero;
			return DOTween.Add(new Tweener(target, duration, () => a = target.localScale,
				e => target.localScale = Vector3.LerpUnclamped(a, endValue, e)));
		}

		// Fast: the shortest way to the end angles; FastBeyond360: from the start angles to the given ones, whole turns included.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode){
			Vector3 a = Vector3.zero, b = endValue;
			return DOTween.Add(new Tweener(target, duration, () => {
				a = target.rotation.eulerAngles;
				// Only Fast gets its own handling here, so every other RotateMode runs like
				// FastBeyond360, while DOTween adds the given angles to the current rotation for
				// WorldAxisAdd and LocalAxisAdd.
				if(mode == RotateMode.Fast) b = a + new Vector3(DeltaAngle(a.x, endValue.x), DeltaAngle(a.y, endValue.y), DeltaAngle(a.z, endValue.z));
			}, e => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(a, b, e))));
		}

		// World positions: from where the transform is at the start through every waypoint, at an even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode){
			PathCurve curve = null;
			// pathType and pathMode are ignored in this stub, unlike DOTween, where pathType
			// chooses between straight segments and a curve through the waypoints.
			return DOTween.Add(new Tweener(target, duration, () => curve = new PathCurve(target.position, path),
				e => target.position = curve.At(e)));
		}

		public static Tweener DOFloat(this Material target, float endValue, string property, float duration){
			float a = 0f;
			return DOTween.Add(new Tweener(target, duration, () => a = target.GetFloat(property),
				e => target.SetFloat(property, a + (endValue - a) * e)));
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration){
			float a = 0f;
			return DOTween.Add(new Tweener(target, duration, () => a = target.orthographicSize,
				e => target.orthographicSize = a + (endValue - a) * e));
		}

		static float DeltaAngle(float from, float to){
			float d = (to - from) % 360f;
			if(d > 180f) d -= 360f;
			else if(d < -180f) d += 360f;
			return d;
		}

		static float Snap(float v, bool snapping){ return snapping ? (float)Math.Round(v) : v; }
		static Vector3 Snap(Vector3 v, bool snapping){ return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }
	}
}
