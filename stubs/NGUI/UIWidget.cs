// Stand-in for NGUI's UIWidget (a sized, coloured UI element). A stand-in, not NGUI's code: nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected int mWidth = 100;
	protected int mHeight = 100;
	public Color color { get; set; } = Color.white;
	public int depth { get; set; }
	public Pivot pivot { get; set; } = Pivot.Center;
	public Vector4 border { get; set; }
	public bool autoResizeBoxCollider;

	public override float alpha {
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}

	public virtual int width {
		get { return mWidth; }
		set { mWidth = value; OnResize(); }
	}

	public virtual int height {
		get { return mHeight; }
		set { mHeight = value; OnResize(); }
	}

	// Shown: enabled, active and not fully transparent through its panels.
	public bool isVisible {
		get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
	}

	protected virtual void OnResize() { }

	public void SetDimensions(int w, int h) {
		mWidth = w;
		mHeight = h;
		OnResize();
	}

	public virtual void MakePixelPerfect() { }

	// Local-space bounds of the rectangle, placed by the pivot.
	public Bounds CalculateBounds() {
		float px = 0.5f, py = 0.5f;
		if (pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft) px = 0f;
		if (pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight) px = 1f;
		if (pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight) py = 0f;
		if (pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight) py = 1f;
		Vector3 center = new Vector3((0.5f - px) * width, (0.5f - py) * height, 0f);
		return new Bounds(center, new Vector3(width, height, 0f));
	}
}
