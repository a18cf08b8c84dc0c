// Stand-in for DOTween (DG.Tweening): path modes; they only matter for look-at orientation, which is not used. A stand-in, not DOTween's code.
namespace DG.Tweening {
	public enum PathMode {
		Sidescroller2D = 3
	}
}
