/*
 * Loads every sprite from three Resources folders into dictionaries keyed by sprite name at Awake.
 * It exposes them through the static instance, together with fonts, atlases and materials set in
 * the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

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
		// Each Awake overwrites instance, so the most recently awakened VisualBank is the one
		// others reach.
		instance = this;
		
		foreach (Sprite singleSprite in Resources.LoadAll<Sprite>("ItemSprites")) {
			// Two sprites with the same name in one folder make Add throw.
			ItemSprites.Add(singleSprite.name,singleSprite);
		}

		foreach (Sprite singleSprite in Resources.LoadAll<Sprite>("ItemSpritesAni")) {
			ItemSpritesAni.Add(singleSprite.name,singleSprite);
		}

		foreach (Sprite singleSprite in Resources.LoadAll<Sprite>("ThrowableItemSprites")) {
			ThrowableItemSprites.Add(singleSprite.name,singleSprite);
		}
	}
}
