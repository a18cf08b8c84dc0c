// Stand-in for Unity's engine (UnityEngine): MonoBehaviour, the base of the game's scripts (coroutines, Invoke). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine){ return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName){
			if(go == null || go.isAsset || !go.activeInHierarchy) return Coroutines.Start(this, null, methodName);
			System.Reflection.MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if(m == null){ Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = Messages.Call(this, m, null);
			if(r is IEnumerator e) return Coroutines.Start(this, e, methodName);
			return null;
		}
		public void StopCoroutine(Coroutine routine){ Coroutines.Stop(this, routine, null, null); }
		public void StopCoroutine(IEnumerator routine){ Coroutines.Stop(this, null, routine, null); }
		public void StopCoroutine(string methodName){ Coroutines.Stop(this, null, null, methodName); }
		public void StopAllCoroutines(){ Coroutines.StopAll(this); }

		public void Invoke(string methodName, float time){ Coroutines.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate){ Coroutines.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(){ Coroutines.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName){ Coroutines.CancelInvoke(this, methodName); }
		public bool IsInvoking(){ return Coroutines.IsInvoking(this, null); }
		public bool IsInvoking(string methodName){ return Coroutines.IsInvoking(this, methodName); }
	}
}
