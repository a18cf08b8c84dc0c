// Stand-in for NGUI's UIRect (base of widgets and panels). A stand-in, not NGUI's code.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }

	// Own alpha times the final alpha of the rect above it (a panel on the same object comes
	// first for a widget): what the player would see.
	public float finalAlpha {
		get {
			UIRect above = null;
			if (!(this is UIPanel)) above = GetComponent<UIPanel>();
			for (Transform t = transform.parent; above == null && t != null; t = t.parent) above = t.GetComponent<UIRect>();
			return above == null ? alpha : alpha * above.finalAlpha;
		}
	}
}
