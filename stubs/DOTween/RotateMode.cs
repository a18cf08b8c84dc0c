// Stand-in for DOTween (DG.Tweening): how DORotate reaches its end angles. A stand-in, not DOTween's code.
namespace DG.Tweening {
	public enum RotateMode {
		Fast, FastBeyond360
	}
}
