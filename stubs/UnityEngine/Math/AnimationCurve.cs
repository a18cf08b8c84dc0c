// Stand-in for Unity's engine (UnityEngine): AnimationCurve, keys joined by Hermite segments. Not Unity's code.
using System;

namespace UnityEngine {
	public class AnimationCurve {
		Keyframe[] k;

		public AnimationCurve(params Keyframe[] keys){ this.keys = keys; }

		public Keyframe[] keys {
			get { return (Keyframe[])k.Clone(); }
			set { k = (Keyframe[])value.Clone(); Array.Sort(k, (p, q) => p.time.CompareTo(q.time)); }
		}
		public int length { get { return k.Length; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd){
			// When the two times are equal, Unity returns a curve with a single key. Here the
			// slope divides by zero, and both keys are kept.
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd){
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		// Clamped outside the keys, as the default wrap mode does.
		public float Evaluate(float time){
			if(k.Length == 0) return 0f;
			if(time <= k[0].time) return k[0].value;
			if(time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			int i = 1;
			while(k[i].time < time) i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if(float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
