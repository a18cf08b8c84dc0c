// Stand-in for DOTween (DG.Tweening): Tweener, a tween of one value of one target. A stand-in, not DOTween's code.
using System;

namespace DG.Tweening {
	public class Tweener : Tween {
		readonly UnityEngine.Object target;
		readonly Action startup;
		readonly Action<float> apply;

		// startup reads the start value; apply sets the value for an eased progress (0 = start, 1 = end).
		internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply){
			this.target = target;
			this.duration = duration;
			this.startup = startup;
			this.apply = apply;
		}

		internal override void Startup(){ startup(); }

		internal override void Render(float position){
			float t = duration > 0f ? position / duration : 1f;
			apply(EaseCurve.Evaluate(ease, t, amplitude));
		}

		// A destroyed Unity object compares equal to null.
		internal override bool TargetGone(){ return (object)target != null && target == null; }
	}
}
