// Stand-in for NGUI's UIBasicSprite (base of the sprite widgets). A stand-in, not NGUI's code.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	float mFill = 1f;
	public Type type { get; set; }

	public float fillAmount {
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}
