// Stand-in for DOTween (DG.Tweening): path curve types (only Catmull-Rom is used). A stand-in, not DOTween's code.
namespace DG.Tweening {
	public enum PathType {
		CatmullRom = 1
	}
}
