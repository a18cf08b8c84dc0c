/*
 * Re-skins a vehicle's child sprites to match the player's current sheet. Sheets load in Awake.
 * Each time the object is enabled, it copies the sheet name from the ReSkinAnimation on the object
 * named "Player". Every LateUpdate then swaps each child sprite for its same-named sprite in that
 * sheet.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReSkinAnimationVehicle : MonoBehaviour 
{
	Dictionary<string, Sprite[]> spriteBank = new Dictionary<string, Sprite[]>();
	public string spriteSheetName;

	public void Awake ()
	{
		spriteBank.Add("Barefoot", Resources.LoadAll<Sprite>("PlayerSkins/Barefoot"));
		spriteBank.Add("BarefootBagOn", Resources.LoadAll<Sprite>("PlayerSkins/BarefootBagOn"));
		spriteBank.Add("TrainersOn", Resources.LoadAll<Sprite>("PlayerSkins/TrainersOn"));
		spriteBank.Add("TrainersOnBagOn", Resources.LoadAll<Sprite>("PlayerSkins/TrainersOnBagOn"));
		spriteBank.Add("StolenTrainersOn", Resources.LoadAll<Sprite>("PlayerSkins/StolenTrainersOn"));
		spriteBank.Add("StolenTrainersOnBagOn", Resources.LoadAll<Sprite>("PlayerSkins/StolenTrainersOnBagOn"));
	}

	void OnEnable ()
	{
		// The name is copied only when enabling, so a skin change on the player shows here only
		// after re-enabling. GameObject.Find returns only active objects.
		spriteSheetName = GameObject.Find("Player").GetComponent<ReSkinAnimation>().spriteSheetName;
	}

	void LateUpdate () 
	{
		if (!spriteBank.ContainsKey(spriteSheetName))
		{
			return;
		}

		// Unlike ReSkinAnimation, the renderers are fetched every frame, so children added later
		// are included.
		SpriteRenderer[] rend = GetComponentsInChildren<SpriteRenderer>();

		foreach (SpriteRenderer r in rend)
		{
			if (r != null)
			{
				if (r.sprite != null)			
				{
					string sp = r.sprite.name;
					Sprite swap = null;
					
					foreach (Sprite s in spriteBank[spriteSheetName])
					{
						if (s.name.Equals(sp))
						{
							// The last sprite with a matching name wins.
							swap = s;
						}
					}
					
					if (swap != null)
					{
						r.sprite = swap;
					}
				}
			}
		}
	}
}
