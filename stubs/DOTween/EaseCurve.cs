// Stand-in for DOTween (DG.Tweening): the ease functions, time fraction 0..1 to progress. A stand-in, not DOTween's code.
using System;

namespace DG.Tweening {
	static class EaseCurve {
		public static float Evaluate(Ease ease, float t, float amplitude){
			switch(ease){
			case Ease.Linear: return t;
			case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			case Ease.InQuad: return t * t;
			case Ease.OutQuad: return t * (2f - t);
			case Ease.InCubic: return t * t * t;
			case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case Ease.InQuint: return t * t * t * t * t;
			case Ease.OutBounce: return Bounce(t);
			case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case Ease.Flash: return Flash(t, amplitude);
			}
			return t;
		}

		// Falls to 1 and bounces back up three times, each bounce lower and shorter.
		static float Bounce(float t){
			const float k = 7.5625f, d = 2.75f;
			if(t < 1f / d) return k * t * t;
			if(t < 2f / d){ t -= 1.5f / d; return k * t * t + 0.75f; }
			if(t < 2.5f / d){ t -= 2.25f / d; return k * t * t + 0.9375f; }
			t -= 2.625f / d;
			return k * t * t + 0.984375f;
		}

		// "flashes" straight runs, alternately start to end and back: an even count ends on the start value.
		static float Flash(float t, float flashes){
			int n = Math.Max(1, (int)Math.Round(flashes));
			if(t >= 1f) return n % 2 == 1 ? 1f : 0f;
			float p = t * n;
			int i = (int)p;
			float s = p - i;
			return i % 2 == 0 ? s : 1f - s;
		}
	}
}
