// Stand-in for NGUI's UILabel (a text widget). A stand-in, not NGUI's code: the text is kept, not drawn.
// Sizes follow NGUIText's fixed glyph size; with Overflow.ResizeHeight/ResizeFreely the label
// resizes to its text as soon as the text, width or font size changes.
using UnityEngine;

public class UILabel : UIWidget {
	public enum Crispness { Never, OnDesktop, Always }
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";
	int mFontSize = 16;
	Overflow mOverflow = Overflow.ShrinkContent;

	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	public int spacingY;
	public Object ambigiousFont { get; set; }
	public int maxLineCount { get; set; }
	public NGUIText.Alignment alignment { get; set; }
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; } = Color.black;
	public Vector2 effectDistance { get; set; } = Vector2.one;

	public string text {
		get { return mText; }
		set { mText = value ?? ""; OnResize(); }
	}

	public int fontSize {
		get { return mFontSize; }
		set { mFontSize = value; OnResize(); }
	}

	public Overflow overflowMethod {
		get { return mOverflow; }
		set { mOverflow = value; OnResize(); }
	}

	public float effectiveSpacingY {
		get { return spacingY; }
	}

	// Loads this label's settings into NGUIText for the measurements that follow.
	public void UpdateNGUIText() {
		NGUIText.fontSize = mFontSize;
		NGUIText.spacingY = spacingY;
		NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? 1000000 : mWidth;
	}

	protected override void OnResize() {
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(mText);
		if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(Mathf.CeilToInt(size.x), 2);
		mHeight = Mathf.Max(Mathf.CeilToInt(size.y), mFontSize);
	}
}
