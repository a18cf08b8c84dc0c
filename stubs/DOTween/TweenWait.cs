// Stand-in for DOTween (DG.Tweening): what WaitForCompletion returns, run by the coroutine runner as a nested coroutine. A stand-in, not DOTween's code.
using System.Collections;

namespace DG.Tweening {
	class TweenWait : UnityEngine.YieldInstruction, IEnumerator {
		readonly Tween tween;

		public TweenWait(Tween tween){ this.tween = tween; }

		public object Current { get { return null; } }
		public bool MoveNext(){ return tween.active && !tween.complete; }
		public void Reset(){}
	}
}
