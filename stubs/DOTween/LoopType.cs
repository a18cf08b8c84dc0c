// Stand-in for DOTween (DG.Tweening): loop types (only back-and-forth is used). A stand-in, not DOTween's code.
namespace DG.Tweening {
	public enum LoopType {
		Yoyo = 1
	}
}
