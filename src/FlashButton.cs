/*
 * Pulses the colors of a UILabel, or of a UI2DSprite and its child label, with a sine at 4 radians
 * per second, a period of about 1.57 seconds. Awake caches whichever components are present, and
 * only those are animated. OnDisable puts fixed resting colors back.
 */
using UnityEngine;

public class FlashButton : MonoBehaviour 
{
	UILabel theText;

	UI2DSprite the2DSprite;
	UILabel theSpriteText;

	void Awake ()
	{
		if (transform.GetComponent<UILabel>() != null)
		{
			theText = transform.GetComponent<UILabel>();
		}

		if (transform.GetComponent<UI2DSprite>() != null)
		{
			the2DSprite = transform.GetComponent<UI2DSprite>();
			// GetComponentInChildren also searches this object itself.
			theSpriteText = GetComponentInChildren<UILabel>();
		}
	}

	void Update () 
	{
		if (theText != null)
		{
			// Alpha is 0.6 ± 0.4, so it swings between 0.2 and 1.0.
			theText.color = new Color(1f, 1f, 1f, .6f + (Mathf.Sin(Time.time * 4f) * .4f));
		}

		if (the2DSprite != null)
		{
			// Red is 120 ± 40 (80 to 160) and green and blue are 90 ± 40 (50 to 130), out of 255,
			// all in phase.
			the2DSprite.color = new Color((120f + (Mathf.Sin(Time.time * 4f) * 40f))/255f, (90f + (Mathf.Sin(Time.time * 4f) * 40f))/255f, (90f + (Mathf.Sin(Time.time * 4f) * 40f))/255f, 1f);

			if (theSpriteText != null)
			{
				// Gray is 175 ± 80, so it ranges from 95 to 255.
				theSpriteText.color = new Color((175f + (Mathf.Sin(Time.time * 4f) * 80f))/255f, (175f + (Mathf.Sin(Time.time * 4f) * 80f))/255f, (175f + (Mathf.Sin(Time.time * 4f) * 80f))/255f, 1f);
			}
		
		}
	}

	void OnDisable ()
	{
		if (theText != null)
		{
			theText.color = new Color(1f, 1f, 1f, 1f);
		}

		if (the2DSprite != null)
		{
			// 160/130/130 is the sprite pulse at its peak, where sin equals 1.
			the2DSprite.color = new Color((160f)/255f, (130f)/255f, (130f)/255f, 1f);
		}

		if (theSpriteText != null)
		{
			theSpriteText.color = new Color(1f, 1f, 1f, 1f);
		}
	}
}
