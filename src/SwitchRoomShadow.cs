/*
 * The ShadowNumber setter stores the value and immediately shows that sprite, skipping only when
 * the array is empty.
 */
using UnityEngine;


public class SwitchRoomShadow : MonoBehaviour 
{
	int shadowNumber;

	public Sprite[] sprites;
	public SpriteRenderer rend;

	public int ShadowNumber 
	{
		set
		{
			shadowNumber = value;
			SetShadowNumber ();
		}

		get
		{
			return shadowNumber;
		}
	}

	void Awake ()
	{
		// Awake replaces any renderer assigned in the inspector.
		rend = GetComponent<SpriteRenderer>();
	}

	void SetShadowNumber()
	{
		if (sprites.Length == 0)
		{
			return;
		}

		rend.sprite = sprites[shadowNumber];
	}
}
