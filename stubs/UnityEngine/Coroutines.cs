// Stand-in for Unity's engine (UnityEngine): coroutines, yield instructions and Invoke. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction {
		internal int readyFrame;
		/// <summary>
		/// Done as soon as the frame counter reaches readyFrame, a set frame, whereas Unity's
		/// isDone follows the actual loading.
		/// </summary>
		public bool isDone { get { return Engine.frameCount >= readyFrame; } }
	}
	public class ResourceRequest : AsyncOperation {
		internal Object result;
		public Object asset { get { return result; } }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal string method;
		internal object wait;
		internal int readyFrame;
		internal float until;
		internal bool done;
	}

	static class Coroutines {
		static readonly List<Coroutine> running = new List<Coroutine>();
		class Inv { public MonoBehaviour owner; public string name; public float due, rate; public bool dead; }
		static readonly List<Inv> invokes = new List<Inv>();

		internal static void Clear(){ running.Clear(); invokes.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method){
			if(owner.destroyed || owner.go == null || owner.go.isAsset || !owner.go.activeInHierarchy){
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			if(routine == null) throw new NullReferenceException("routine is null");
			Coroutine c = new Coroutine{ owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			running.Add(c);
			Step(c);
			return c;
		}

		static void Finish(Coroutine c){ c.done = true; c.stack.Clear(); running.Remove(c); }

		// A coroutine that waits on one that has just ended goes on in the same frame.
		static void ResumeWaiters(Coroutine done){
			foreach(Coroutine w in running.ToArray())
				if(!w.done && ReferenceEquals(w.wait, done)) Step(w);
		}

		static void Step(Coroutine c){
			while(!c.done){
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch(Exception e){
					Debug.LogError(Messages.Describe(e));
					Finish(c);
					return;
				}
				if(c.done) return;
				if(!more){
					c.stack.Pop();
					if(c.stack.Count == 0){ Finish(c); ResumeWaiters(c); return; }
					continue;
				}
				object y = top.Current;
				if(y is IEnumerator nested){ c.stack.Push(nested); continue; }
				c.wait = y;
				c.readyFrame = Engine.frameCount + 1;
				if(y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c){
			if(Engine.frameCount < c.readyFrame) return false;
			object w = c.wait;
			if(w == null) return true;
			if(w is WaitForSeconds) return Time.time >= c.until;
			if(w is Coroutine co) return co.done;
			if(w is AsyncOperation op) return op.isDone;
			// Any other object with a bool keepWaiting property is polled until it turns false;
			// Unity ignores keepWaiting on a yielded object that is not an IEnumerator and resumes
			// it the next frame.
			PropertyInfo p = w.GetType().GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(p != null && p.PropertyType == typeof(bool)) return !(bool)p.GetValue(w);
			return true;
		}

		/// <summary>
		/// Only a destroyed owner ends a coroutine here; Unity also stops a behaviour's coroutines
		/// when its GameObject is deactivated, which this loop does not check.
		/// </summary>
		internal static void Tick(){
			foreach(Coroutine c in running.ToArray()){
				if(c.done) continue;
				if(c.owner.destroyed){ Finish(c); continue; }
				if(Ready(c)) Step(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, Coroutine co, IEnumerator e, string method){
			foreach(Coroutine c in running.ToArray())
				if(ReferenceEquals(c.owner, owner) && ((co != null && c == co) || (e != null && c.root == e) || (method != null && c.method == method))) Finish(c);
		}
		internal static void StopAll(MonoBehaviour owner){
			foreach(Coroutine c in running.ToArray()) if(ReferenceEquals(c.owner, owner)) Finish(c);
		}
		internal static void Forget(MonoBehaviour owner){
			StopAll(owner);
			foreach(Inv i in invokes) if(ReferenceEquals(i.owner, owner)) i.dead = true;
			invokes.RemoveAll(i => i.dead);
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate){
			if(owner.destroyed) return;
			invokes.Add(new Inv{ owner = owner, name = name, due = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string name){
			foreach(Inv i in invokes) if(ReferenceEquals(i.owner, owner) && (name == null || i.name == name)) i.dead = true;
			invokes.RemoveAll(i => i.dead);
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name){
			foreach(Inv i in invokes) if(!i.dead && ReferenceEquals(i.owner, owner) && (name == null || i.name == name)) return true;
			return false;
		}
		internal static void TickInvokes(){
			float now = Time.time;
			foreach(Inv i in invokes.ToArray()){
				if(i.dead || i.due > now) continue;
				if(i.owner.destroyed){ i.dead = true; continue; }
				if(i.rate > 0f) i.due += i.rate; else i.dead = true;
				MethodInfo m = Messages.Find(i.owner.GetType(), i.name, 0);
				if(m == null){ Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called."); continue; }
				object r = Messages.Call(i.owner, m, null);
				if(r is IEnumerator e && i.owner.go.activeInHierarchy) Start(i.owner, e, null);
			}
			invokes.RemoveAll(i => i.dead);
		}
	}
}
