// Stand-in for Unity's engine (UnityEngine): Gradient, colour keys and alpha keys blended over 0..1. Not Unity's code.
using System;

namespace UnityEngine {
	public class Gradient {
		GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys {
			get { return (GradientColorKey[])ck.Clone(); }
			set { ck = (GradientColorKey[])value.Clone(); Array.Sort(ck, (p, q) => p.time.CompareTo(q.time)); }
		}
		public GradientAlphaKey[] alphaKeys {
			get { return (GradientAlphaKey[])ak.Clone(); }
			set { ak = (GradientAlphaKey[])value.Clone(); Array.Sort(ak, (p, q) => p.time.CompareTo(q.time)); }
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys){
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate(float time){
			Color c = ck[ck.Length - 1].color;
			if(time <= ck[0].time) c = ck[0].color;
			else for(int i = 1; i < ck.Length; i++) if(time <= ck[i].time){
				c = Color.LerpUnclamped(ck[i - 1].color, ck[i].color, Frac(ck[i - 1].time, ck[i].time, time));
				break;
			}
			float a = ak[ak.Length - 1].alpha;
			if(time <= ak[0].time) a = ak[0].alpha;
			else for(int i = 1; i < ak.Length; i++) if(time <= ak[i].time){
				a = Mathf.LerpUnclamped(ak[i - 1].alpha, ak[i].alpha, Frac(ak[i - 1].time, ak[i].time, time));
				break;
			}
			c.a = a;
			return c;
		}

		static float Frac(float t0, float t1, float t){ return t1 > t0 ? (t - t0) / (t1 - t0) : 1f; }
	}
}
