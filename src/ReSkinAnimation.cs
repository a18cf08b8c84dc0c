/*
 * Re-skins the animated sprites under this object. After Init loads six named sprite sheets into
 * spriteBank, every LateUpdate replaces each child renderer's sprite with the same-named sprite
 * from the sheet named by spriteSheetName. Running in LateUpdate lets the swap override the frame
 * the Animator set that frame. Calling Init twice throws, because Dictionary.Add rejects duplicate
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReSkinAnimation : MonoBehaviour 
{

	Dictionary<string, Sprite[]> spriteBank = new Dictionary<string, Sprite[]>();

	SpriteRenderer[] rend;
	public string spriteSheetName;

	public void Init ()
	{
		// The renderer list is cached once, so renderers added later are not re-skinned.
		rend = GetComponentsInChildren<SpriteRenderer>();

		spriteBank.Add("Barefoot", Resources.LoadAll<Sprite>("PlayerSkins/Barefoot"));
		spriteBank.Add("BarefootBagOn", Resources.LoadAll<Sprite>("PlayerSkins/BarefootBagOn"));
		spriteBank.Add("TrainersOn", Resources.LoadAll<Sprite>("PlayerSkins/TrainersOn"));
		spriteBank.Add("TrainersOnBagOn", Resources.LoadAll<Sprite>("PlayerSkins/TrainersOnBagOn"));
		spriteBank.Add("StolenTrainersOn", Resources.LoadAll<Sprite>("PlayerSkins/StolenTrainersOn"));
		spriteBank.Add("StolenTrainersOnBagOn", Resources.LoadAll<Sprite>("PlayerSkins/StolenTrainersOnBagOn"));
	}	

	void LateUpdate () 
	{
		// Before Init the bank is empty, and an unknown sheet name also ends the frame here.
		if (!spriteBank.ContainsKey(spriteSheetName))
		{
			return;
		}

		foreach (SpriteRenderer r in rend)
		{
			if (r != null)
			{
				if (r.sprite != null)			
				{
					string sp = r.sprite.name;
					Sprite swap = null;

					// This is a linear, case-sensitive name scan, and the last match wins if
					// several sprites share a name.
					foreach (Sprite s in spriteBank[spriteSheetName])
					{
						if (s.name.Equals(sp))
						{
							swap = s;
						}
					}

					// A sprite with no same-named entry in the sheet is left as it is.
					if (swap != null)
					{
						r.sprite = swap;
					}
				}
			}
		}
	}
}
