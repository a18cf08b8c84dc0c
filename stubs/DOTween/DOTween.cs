// Stand-in for DOTween (DG.Tweening): DOTween, creation of generic tweens and sequences, and the list of live tweens. A stand-in, not DOTween's code.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening {
	public static class DOTween {
		static readonly List<Tween> tweens = new List<Tween>();
		static TweenRunner runner;

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration){
			float a = 0f;
			return Add(new Tweener(null, duration, () => a = getter(), e => setter(a + (endValue - a) * e)));
		}

		// Tweens only the alpha; the other channels are read back each time.
		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration){
			float a = 0f;
			return Add(new Tweener(null, duration, () => a = getter().a, e => {
				Color c = getter();
				c.a = a + (endValue - a) * e;
				setter(c);
			}));
		}

		public static DG.Tweening.Sequence Sequence(){ return Add(new DG.Tweening.Sequence()); }

		internal static T Add<T>(T t) where T : Tween {
			// The runner is gone after the engine was reset: the old tweens belonged to the old world.
			if(runner == null){
				tweens.Clear();
				GameObject go = new GameObject("[Tweens]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			tweens.Add(t);
			return t;
		}

		internal static void Step(){
			foreach(Tween t in tweens.ToArray()){
				if(!t.active || t.nested || !t.playing) continue;
				try {
					if(t.TargetGone()) t.KillNow();
					else t.GoTo(t.elapsed + (t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime));
				} catch(Exception e){
					t.KillNow();
					Debug.LogWarning("Tween killed after an error: " + e.Message);
				}
			}
			tweens.RemoveAll(t => !t.active || t.nested);
		}
	}
}
