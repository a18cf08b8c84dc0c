// Stand-in for NGUI's UIPanel (a group of widgets with one alpha and draw depth). A stand-in, not NGUI's code.
using UnityEngine;

public class UIPanel : UIRect {
	float mAlpha = 1f;
	public int depth { get; set; }

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
