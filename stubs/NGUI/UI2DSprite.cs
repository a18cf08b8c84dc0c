// Stand-in for NGUI's UI2DSprite (a widget showing a Unity Sprite). A stand-in, not NGUI's code: nothing is drawn.
using UnityEngine;

public class UI2DSprite : UIBasicSprite {
	public Sprite sprite2D { get; set; }
	public Material material { get; set; }

	// Sizes the widget to the sprite's pixels.
	public override void MakePixelPerfect() {
		if (sprite2D == null) return;
		SetDimensions(Mathf.RoundToInt(sprite2D.rect.width), Mathf.RoundToInt(sprite2D.rect.height));
	}
}
