/*
 * Flashes this renderer in bursts at random intervals. Between bursts a timer counts toward a
 * random threshold, and no burst starts while WorldManager is transitioning. Each flash plays a
 * sound, shows the renderer and tints the shared lighting red, then hides it and restores white
 * lighting, with a blend of 0.5 or 0 depending on the locker's lightSwitch. After each burst, a
 * new interval and flash count are drawn. OnDisable resets the renderer and lighting.
 */
using UnityEngine;
using System.Collections;

public class SpriteFlicker : MonoBehaviour 
{
	public float minThreshold = 1f;
	public float maxThreshold = 3f;

	public int minFlashes = 3;
	public int maxFlashes = 5;

	public float timeBetweenFlashes = 0.1f;

	public ParentsBedsideLockerRight lockerScript;
	public CustomLightingManager theCustomLightingManager;

	Renderer rend;
	bool once;
	float randomThreshold;
	float timer;

	bool isFlashing;
	int randomFlashes;

	void Start () 
	{
		rend = GetComponent<Renderer>();

		rend.enabled = false;

		// The float Range includes both ends, so the first wait is between 1 and 3 seconds by
		// default.
		randomThreshold = UnityEngine.Random.Range(minThreshold, maxThreshold);

		// The integer Range excludes its max, so the defaults give 3 or 4 flashes.
		randomFlashes = UnityEngine.Random.Range(minFlashes, maxFlashes);
	}

	void Update () 
	{
		// The timer pauses during a burst, so the next interval counts from the end of the burst.
		if (!isFlashing)
		{
			timer += Time.deltaTime;
		}

		// During a transition the timer keeps growing, so a burst can start on the first frame
		// after the transition ends.
		if (timer > randomThreshold && !WorldManager.instance.transitioning)
		{
			timer = 0f;
			StartCoroutine(Flashing());
		}
	}

	protected IEnumerator Flashing ()
	{
		isFlashing = true;

		for (int x = 0; x < randomFlashes; x ++)
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/Npcs/TheEntity/Flickering", transform.position);

			// The components above 1 are clamped by the Color32 cast, giving (255, 0, 0, 255),
			// pure red.
			theCustomLightingManager.blendColor = (Color32)new Color (195f, 0f, 0f);
			theCustomLightingManager.blendFactor = 1f;

			rend.enabled = true;
			// Each flash takes twice timeBetweenFlashes, so three flashes at the defaults take 0.6
			// seconds.
			yield return new WaitForSeconds(timeBetweenFlashes);
			rend.enabled = false;

			theCustomLightingManager.blendColor = (Color32)Color.white;

			if (!lockerScript.lightSwitch)
			{
				theCustomLightingManager.blendFactor = 0.5f;
			}			
			else
			{
				theCustomLightingManager.blendFactor = 0f;			
			}


			yield return new WaitForSeconds(timeBetweenFlashes);
		}

		randomThreshold = UnityEngine.Random.Range(minThreshold, maxThreshold);
		randomFlashes = UnityEngine.Random.Range(minFlashes, maxFlashes);

		isFlashing = false;
	}

	void OnDisable ()
	{
		// A burst cut short here ends hidden, so the timer runs again when the object is back.
		isFlashing = false;
		GetComponent<Renderer>().enabled = false;

		// This restores the same lighting as the end of each flash, so disabling mid-flash doesn't
		// leave the red tint.
		theCustomLightingManager.blendColor = (Color32)Color.white;

		if (!lockerScript.lightSwitch)
		{
			theCustomLightingManager.blendFactor = 0.5f;
		}			
		else
		{
			theCustomLightingManager.blendFactor = 0f;			
		}
	}
}
