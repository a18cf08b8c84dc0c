/*
 * Fades the camera out over half a second, waits that long, switches the game panel to world
 * state, and then reports completion to the Cinematic found on this object or one of its parents.
 */
using UnityEngine;
using System.Collections;

public class EndCinematicFromAni : MonoBehaviour 
{
	Cinematic parentCin;

	void Awake () 
	{
		parentCin = transform.GetComponentInParent<Cinematic>();
	}

	public void EndCinematic ()
	{
		StartCoroutine(FadeEndCinematic());
	}

	IEnumerator FadeEndCinematic ()
	{
		CinematicCamera.instance.ScreenFadeOut(0.5f);

		// The wait matches the fade length, so the state switch happens once the screen is dark.
		yield return new WaitForSeconds(0.5f);

		GamePanel.instance.SwitchToWorldState();

		parentCin.CinematicComplete();
	}
}
