// Stand-in for Unity's engine (UnityEngine): Random, the engine's random numbers (seedable). Not Unity's code.
using System;

namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random();

		public static void InitState(int seed){ rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

		public static float Range(float min, float max){ return min + (max - min) * value; }

		// max excluded; min returned when the range is empty.
		public static int Range(int min, int max){
			if(min == max) return min;
			if(min < max) return rng.Next(min, max);
			return rng.Next(max, min) + 1;
		}

		public static Vector2 insideUnitCircle {
			get {
				double a = rng.NextDouble() * 2.0 * Math.PI;
				double r = Math.Sqrt(value);
				return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
			}
		}
	}
}
