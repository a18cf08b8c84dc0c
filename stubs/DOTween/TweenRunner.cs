// Stand-in for DOTween (DG.Tweening): the hidden component whose Update advances every live tween. A stand-in, not DOTween's code.
using UnityEngine;

namespace DG.Tweening {
	class TweenRunner : MonoBehaviour {
		void Update(){ DOTween.Step(); }
	}
}
