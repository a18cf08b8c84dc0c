// Stand-in for DOTween (DG.Tweening): the chained settings and callbacks of tweens, and building sequences. A stand-in, not DOTween's code.
namespace DG.Tweening {
	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}

		// For Flash, amplitude is the number of flashes; the period (always 0 in the game: straight runs) is not kept.
		public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween {
			t.ease = ease;
			t.amplitude = amplitude;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween {
			t.delay = delay;
			return t;
		}

		// loops -1: forever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
			t.loops = loops;
			t.yoyo = loopType == LoopType.Yoyo;
			return t;
		}

		// true: runs on unscaled time, so it goes on while Time.timeScale is 0.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
			t.independentUpdate = isIndependentUpdate;
			return t;
		}

		// Setting a callback again replaces the earlier one.
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween {
			t.onStart = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween {
			t.onUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.onComplete = action;
			return t;
		}

		// The tween leaves the list of live tweens and runs on the sequence's clock, starting at atPosition seconds.
		public static Sequence Insert(this Sequence s, float atPosition, Tween t){
			t.nested = true;
			s.Add(atPosition, t, null);
			return s;
		}

		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback){
			s.Add(atPosition, null, callback);
			return s;
		}
	}
}
