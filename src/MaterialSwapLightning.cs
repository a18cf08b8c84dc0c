/*
 * Sets the SpriteRenderer's shared material to materials[0] for PlayerMaterial or materials[1] for
 * ShockMaterial, and does nothing when the array is empty.
 */
using UnityEngine;

public class MaterialSwapLightning : MonoBehaviour 
{
	public Material[] materials;
	public SpriteRenderer rend;

	void Start () 
	{
		rend = GetComponent<SpriteRenderer>();
	}

	public void PlayerMaterial ()
	{
		if (materials.Length == 0)
		{
			return;
		}

		rend.sharedMaterial = materials[0];
	}

	public void ShockMaterial ()
	{
		if (materials.Length == 0)
		{
			return;
		}

		// This needs at least two entries in materials.
		rend.sharedMaterial = materials[1];
	}
}
