// Stand-in for DOTween (DG.Tweening): the ease curves the game uses (curves in EaseCurve). A stand-in, not DOTween's code.
namespace DG.Tweening {
	public enum Ease {
		Linear, InSine, InOutSine, InQuad, OutQuad, InCubic, OutCubic, InQuint, OutBounce, InOutBounce, Flash
	}
}
