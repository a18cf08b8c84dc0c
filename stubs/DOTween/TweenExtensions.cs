// Stand-in for DOTween (DG.Tweening): controlling a running tween. A stand-in, not DOTween's code.
namespace DG.Tweening {
	public static class TweenExtensions {
		// complete: first jumps to the end, firing OnComplete (not for endless loops).
		public static void Kill(this Tween t, bool complete = false){
			if(t == null) return;
			if(complete && t.loops >= 0) t.GoTo(t.FullTime());
			t.KillNow();
		}

		public static T Pause<T>(this T t) where T : Tween {
			t.playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween {
			t.playing = true;
			return t;
		}

		public static bool IsActive(this Tween t){ return t.active; }

		// A coroutine that yields this waits while the tween is alive and not complete.
		public static UnityEngine.YieldInstruction WaitForCompletion(this Tween t){ return new TweenWait(t); }
	}
}
