// Stand-in for DOTween (DG.Tweening.Core): the getter delegate of generic tweens. A stand-in, not DOTween's code.
namespace DG.Tweening.Core {
	public delegate T DOGetter<out T>();
}
