using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-wide holder of fonts, materials, atlases and name-keyed item sprites.
/// </summary>
public class VisualBank : MonoBehaviour {
	public static VisualBank instance;
	
	public UIFont inGameUIFont;
	public Material SpriteMaterialMoveable;
	public Material SpriteMaterialStatic;
	public Material GlassesOverlayMaterial;
	public UIAtlas mainAtlas;
	public UIAtlas inventoryAtlas;
	public Dictionary<string,Sprite> ItemSprites = new Dictionary<string, Sprite>();
	public Dictionary<string,Sprite> ItemSpritesAni = new Dictionary<string, Sprite>();
	public Dictionary<string,Sprite> ThrowableItemSprites = new Dictionary<string, Sprite>();

	// Use this for initialization

	void Awake () {
		// The last instance to wake replaces any earlier one.
		instance = this;
		
		Sprite[] lSprite = Resources.LoadAll<Sprite>("ItemSprites");
		foreach (Sprite singleSprite in lSprite) {
			// Keys are sprite names; two sprites with the same name in one folder throw on Add.
			ItemSprites.Add(singleSprite.name,singleSprite);
		}

		Sprite[] mSprite = Resources.LoadAll<Sprite>("ItemSpritesAni");
		foreach (Sprite singleSprite in mSprite) {
			ItemSpritesAni.Add(singleSprite.name,singleSprite);
		}

		Sprite[] nSprite = Resources.LoadAll<Sprite>("ThrowableItemSprites");
		foreach (Sprite singleSprite in nSprite) {
			ThrowableItemSprites.Add(singleSprite.name,singleSprite);
		}
	}
}
