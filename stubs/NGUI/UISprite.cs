// Stand-in for NGUI's UISprite (a sprite from an atlas). A stand-in, not NGUI's code: nothing is drawn.
public class UISprite : UIBasicSprite {
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}
