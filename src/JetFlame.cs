/*
 * Flame hazard that goes Off, Warming, Active, then Off again each time FireJet runs, and only
 * hurts a DreamPlayer or FallingEgo that touches it while Active. Init must run first: it caches
 * the collider, transform, rest scale and renderer, hides the flame and starts the idle sound.
 * When any emitters are set, two are used: index 1 loops between firings and index 0 plays while
 * the flame burns.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class JetFlame : MonoBehaviour {

	public FMODUnity.StudioEventEmitter[] soundEmitters;

	PolygonCollider2D theColldier;
	Transform theTransform;
	Vector3 restScale;
	SpriteRenderer theRenderer;

	JetState currState = JetState.Off;

	public enum JetState {
		Off,
		Warming,
		Active
	}

	public void Init () {

		if (soundEmitters.Length != 0) { 
		
			soundEmitters[1].Play ();
		}

		theColldier = gameObject.GetComponent<PolygonCollider2D> ();
		theTransform = base.transform;
		restScale = theTransform.localScale;
		theRenderer = gameObject.GetComponent<SpriteRenderer> ();

		SetColliderEnabled (false);
		theRenderer.enabled = false;

		currState = JetState.Off;
	}

	void OnTriggerEnter2D (Collider2D other) {

		// If an object carries both components, only the player is hit.
		if (currState == JetState.Active) {

			DreamPlayer thePlayer = other.gameObject.GetComponent<DreamPlayer> ();
			FallingEgo theEgo = other.gameObject.GetComponent<FallingEgo> ();

			if (thePlayer != null) {
			
				thePlayer.HitByFire ();
			} else if (theEgo != null) {
			
				theEgo.HitByDebrisOrFire ();
			}
		}
	}

	#region Colliders and Stuff

	public void SetColliderEnabled(bool newState) {

		theColldier.enabled = newState;
	}

	#endregion 

	#region Fire the Jet

	/// <summary>
	/// There is no state check here, so each call starts its own routine.
	/// </summary>
	public void FireJet() {
	
		StartCoroutine (FireRoutine ());
	}

	//big coroutine for lighting off the jet, for legibility purposes 
	IEnumerator FireRoutine() {

		currState = JetState.Warming;

		//scales down the jet flame then turns on the sprite renderer, scales them back up 
		theTransform.localScale = new Vector3 (.1f, 1.5f, 1.5f);
		theRenderer.enabled = true;
		theRenderer.color = new Color (1, 1, 1, 0);

		theRenderer.DOColor (new Color (1, 1, 1, 0.9f), .5f).SetEase(Ease.OutCubic);
		theTransform.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), .5f).SetEase (Ease.OutCubic);

		// The fade-in and growth take 0.5 s, and this wait keeps the flame harmless for 1.5 s
		// before it snaps to rest scale in 0.0625 s.
		yield return new WaitForSeconds (1.5f);

		theTransform.DOScale(restScale, .0625f).SetEase (Ease.OutCubic);

		yield return new WaitForSeconds (.0625f);

		SetColliderEnabled (true);

		currState = JetState.Active;

		//light off engines; play startup and burning sounds 
		if (soundEmitters.Length != 0) {
		
			soundEmitters [1].Stop ();
			soundEmitters [0].Play ();
		}

		// The flame burns for 2 s, then fades out in 0.125 s, so one firing lasts about 3.69 s
		// (1.5 + 0.0625 + 2 + 0.125).
		yield return new WaitForSeconds (2.0f);

		theRenderer.DOColor(new Color(1, 1, 1, 0), .125f).SetEase(Ease.Linear);
		theTransform.DOScale(restScale * 0.95f, 0.125f).SetEase(Ease.Linear);

		//stops engine firing sound, plays looped firing sound
		if (soundEmitters.Length != 0) {
		
			soundEmitters [0].Stop ();
			soundEmitters [1].Play ();
		}

		yield return new WaitForSeconds (.125f);

		currState = JetState.Off;

		theRenderer.enabled = false;

		SetColliderEnabled (false);
	}

	#endregion 

}
