// Stand-in for DOTween (DG.Tweening.Core): the setter delegate of generic tweens. A stand-in, not DOTween's code.
namespace DG.Tweening.Core {
	public delegate void DOSetter<in T>(T pNewValue);
}
