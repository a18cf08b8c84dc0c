// Stand-in for DOTween (DG.Tweening): the callback delegate of tweens and sequences. A stand-in, not DOTween's code.
namespace DG.Tweening {
	public delegate void TweenCallback();
}
