/*
 * Picks the texture from elapsed time. For example, an interval of 1 with three textures at time
 * 4.5 gives floor 4, and 4 mod 3 is 1.
 */
using UnityEngine;

public class SwitchTextures : MonoBehaviour 
{
	public Texture[] textures;
	public Renderer rend;
	public float changeInterval = 1f;

	void Start ()
	{
		rend = GetComponent<Renderer>();
	}

	void Update () 
	{
		if (textures.Length == 0)
		{
			return;
		}

		int index = Mathf.FloorToInt(Time.time / changeInterval);
		index %= textures.Length;

		rend.material.mainTexture = textures[index];
	}
}
