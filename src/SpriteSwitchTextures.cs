/*
 * Shows the same sprite on all child renderers, starting at index 17, then advances to the next
 * sprite cyclically every 20 seconds after a 2-second delay. As a UniqueSaveable it saves and
 * restores that index.
 */
using UnityEngine;
using System;

public class SpriteSwitchTextures : UniqueSaveable 
{
	public Sprite[] sprites;
	SpriteRenderer[] rends;

	/// <summary>
	/// Start needs sprites to hold more than 17 entries, since it uses this index with no check.
	/// </summary>
	int index = 17;

	void Awake ()
	{
		rends = GetComponentsInChildren<SpriteRenderer>();
	}

	void Start () 
	{
		foreach (SpriteRenderer r in rends)
		{
			r.sprite = sprites[index];
		}

		// InvokeRepeating finds the method by name, so renaming SwitchClouds must update this
		// string.
		InvokeRepeating("SwitchClouds", 2f, 20f);
	}

	/// <summary>
	/// Overridden with an empty body that doesn't call the base.
	/// </summary>
	public override void RoomActivate ()
	{
	}

	void SwitchClouds ()
	{
		if (sprites.Length == 0)
		{
			return;
		}

		index ++;
		// For example, with 20 sprites, index 19 becomes 20 and wraps to 0.
		index = index % sprites.Length;

		foreach (SpriteRenderer r in rends)
		{
			r.sprite = sprites[index];
		}
	}

	public override UniqueSaveableLoadPackage GetLoadPackage()
	{
		return new SpriteSwitchTexturesLoadPackage(index);
	}

	public override void LoadPackageData(UniqueSaveableLoadPackage package)
	{
		base.LoadPackageData(package);
		
		// Renderers show the loaded index only if Start runs after this call; otherwise the next
		// SwitchClouds advances past it first.
		index = ((SpriteSwitchTexturesLoadPackage)package).index2;
	}

	[System.Serializable]
	public class SpriteSwitchTexturesLoadPackage : UniqueSaveableLoadPackage
	{
		public int index2;

		public SpriteSwitchTexturesLoadPackage (int indexState)
		{
			index2 = indexState;
		}
	}
}
