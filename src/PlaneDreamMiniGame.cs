using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Falling-plane dream: the player survives to win, or loses once 16 egos fall off.
/// </summary>
public class PlaneDreamMiniGame : MiniGame {

	GameObject currItem;
	DreamPlayer dreamPlayer;
	DreamPlane dreamPlane;

	Vector3 lerpValue = Vector3.zero;

	int deadEgos;

	#region Play Minigame

	public override void Play(MiniGameState theParentManager) {

		base.Play (theParentManager);

		//turns on the ui, this is actually really clever and I'm proud of it 
		foreach (Transform child in MainUiCamera.instance.transform) {
		
			if (child.name != "BlackSprite") {
			
				child.gameObject.SetActive (true);
			}
		}

		//fades out the sprites turned on by the above routine 
		SpriteRenderer[] spriteRenderers = MainUiCamera.instance.GetComponentsInChildren<SpriteRenderer> ();

		for (int i = 0; i < spriteRenderers.Length; i++) {
		
			if (spriteRenderers [i] != null && spriteRenderers [i].name != "BlackSprite") {
			
				// Fade starts 1.5 s in and lasts 2 s, ending at 3.5 s, just after GiveControl
				// turns these children off at 3.5 s.
				spriteRenderers [i].DOFade (0, 2).SetDelay(1.5f).SetEase (Ease.InOutSine);
			}
		}

		StartCoroutine (GiveControl ());
		StartCoroutine (RevealPlayerTip ());

		//turns off the quest list briefly, that's it 
		HudQuestList.instance.SetAlpha (0);

		//Turns on the appropriate ui and flags the right quests 
		QuestManager.instance.ActivateQuest ("Save Yourself");

		InGameUI.instance.TurnOnUI ();

		//zooms in
		MiniGameCamera.instance.Camera.orthographicSize = 15.0f;

		//sets it up so the player, the background and the plane are initialised
		foreach (Transform child in theTransform) {
		
			if (child.gameObject.name == "Player") {
				
				dreamPlayer = child.gameObject.GetComponent<DreamPlayer> ();
				dreamPlayer.Init (this);
			} else if (child.gameObject.name == "Background") {
			
				foreach (Transform background in child) {
				
					if (background.gameObject.name == "CloudScroller") {
					
						CloudScroller cloudScroller = background.gameObject.GetComponent<CloudScroller> ();
						cloudScroller.Init ();
					}

					if (background.gameObject.name == "IndividualCloudScroller") {

						IndividualCloudScroller individualCloudScroller = background.gameObject.GetComponent<IndividualCloudScroller> ();
						individualCloudScroller.Init ();
					}
				}
			} else if (child.gameObject.name == "Plane") {
			
				dreamPlane = child.gameObject.GetComponent<DreamPlane> ();
				dreamPlane.Init (this);
			}
		}

		// The overlay fades from black to clear over a quarter second.
		theParentManager.FadeOverlayColor (Color.black, new Color(0,0,0,0), .25f, 0);
	}

	#endregion 

	#region Control the Player (Honestly, break this into new script, I would)

	/// <summary>
	/// Gravity is eased on 0.1 s before control returns so the player is already drifting when
	/// input starts.
	/// </summary>
	IEnumerator GiveControl() {
	
		yield return new WaitForSeconds (3.4f);

		DreamPlayer.instance.RigidBody2D.gravityScale = 0.1f;

		yield return new WaitForSeconds (0.1f);

		DreamPlayer.instance.DreamPlayerControlled = true;

		//oh wow, this also has it's own function to turn off the ui elements 
		foreach (Transform child in MainUiCamera.instance.transform) {

			if (child.name != "BlackSprite") {

				child.gameObject.SetActive (false);
			}
		}
	}

	#endregion 

	#region Text

	IEnumerator RevealPlayerTip () {

		yield return new WaitForSeconds (4.0f);

		//This was like one of five tips, that's why it's a list, but now it's only one tip, so I should be more economic 
		//about it. 
		PlayerTipsList.instance.AddPlayerTip ("Press AWSD or Arrow Keys to move");

		yield return new WaitForSeconds (5.0f);

		PlayerTipsList.instance.RemoveOldPlayerTip ();
	}

	#endregion 

	/// <summary>
	/// Start reads dreamPlayer, which only Play assigns, so Play must run before this Start.
	/// </summary>
	void Start () {

		DreamPlayer.instance.RigidBody2D.gravityScale = 0.0f;
		DreamPlayer.instance.DreamPlayerControlled = false;

		currItem = GameObject.Find ("UI Root/InGameUI/InventoryManager/CurrentItem");
		currItem.SetActive (false); 

		//zooms the camera so that the plane and whatnot can be smaller than they will be 
		MiniGameCamera.instance.Camera.orthographicSize = 0.5f;
		MiniGameCamera.instance.transform.position = dreamPlayer.transform.position;

		// SetUpdate(true) makes both 10 s camera tweens run on unscaled time, unaffected by
		// timeScale.
		MiniGameCamera.instance.transform.DOMove (new Vector3 (0, 0, 0), 10).SetEase (Ease.InOutSine).SetUpdate(true);
		DOTween.To(() => MiniGameCamera.instance.Camera.orthographicSize, x => MiniGameCamera.instance.Camera.orthographicSize = x, 15f, 10).SetEase (Ease.InOutSine).SetUpdate(true);

		MainUiCamera.instance.ScreenFadeIn (2f);
	}

	#region WinLose

	public override void GameWin() {

		QuestManager.instance.CompleteQuest ("Save Yourself");

		GamePanel.instance.SwitchToWorldState ();
		WorldManager.instance.LoadZoneOne ();

		DayNightManager.instance.SetTimeOfDay (.60f);

		PersistantStatsManager.instance.isMedsDecreasing = true;

		//Adjust the player, camera and hud positions appropriately 
		Player.instance.transform.position = new Vector3 (0, 0.875f, 0);
		GameCamera.instance.SetCameraZoom (200f);
		GameCamera.instance.SetCameraPosition (new Vector3 (0.75f, 1.3875f, 0));
		GameCamera.instance.ZoomCamera (0.5f, 4f, Ease.Linear, 0);

		MainUiRoot.instance.SetAlpha (0);
		MainUiRoot.instance.TweenAlpha (1, 0.5f, Ease.Linear, 4);
		HudQuestList.instance.SetAlpha (1); 
		currItem.SetActive (true);

		QuestManager.instance.ActivateQuest ("Wake Up");

		base.GameWin ();
	}
		
	/// <summary>
	/// Losing sets the wrong-side-of-bed flag and then leaves the dream through the same path as
	/// winning.
	/// </summary>
	public override void GameLose() {

		//For winning inside of the dream, going back upstairs 
		PersistantStatsManager.instance.theStats.wrongSideOfBed = true;
		GameWin ();
	}

	/// <summary>
	/// Waits 5 s, fades for 1 s, then calls GameLose; once the player has died, later calls do
	/// nothing.
	/// </summary>
	public void GameOverAnimation() {
	
		if (DreamPlayer.instance.PlayerDied) {

			return;
		}

		DreamPlayer.instance.PlayerDied = true;
		DreamPlayer.instance.DreamPlayerControlled = false;
		StartCoroutine (DelayLoseGame ());
	}

	IEnumerator DelayLoseGame() {
	
		yield return new WaitForSeconds (5.0f);

		MainUiCamera.instance.ScreenFadeOut (1f);

		yield return new WaitForSeconds (1.0f);

		GameLose ();
	}

	public void GameWinAnimation() {

		QuestManager.instance.CompleteObjective ("Save Yourself", "Survive");

		DreamPlayer.instance.DreamPlayerControlled = false;

		CameraEndZoom ();

		StartCoroutine (DelayWinGame ());
	}

	/// <summary>
	/// The 24 s lerp is still running when GameWin fires at 6 s; it keeps moving the camera until
	/// 24 s pass or this object is gone.
	/// </summary>
	IEnumerator DelayWinGame() {

		yield return new WaitForSeconds (2.0f);

		StartCoroutine (CameraTargetLerp (24f));

		yield return new WaitForSeconds (3.5f);

		MiniGameCamera.instance.ScreenFadeOut (.5f);

		yield return new WaitForSeconds (0.5f);

		GameWin ();
	}

	public void CameraEndZoom() {
	
		DOTween.To(() => MiniGameCamera.instance.Camera.orthographicSize, x => MiniGameCamera.instance.Camera.orthographicSize = x, 4.0f, 8).SetEase (Ease.InOutSine).SetUpdate(true);
	}

	IEnumerator CameraTargetLerp(float time) {

		float timer = 0;

		while (timer <= time) {

			// Lerping from the current position each frame compounds, so the camera closes in
			// faster than the SmoothStep curve alone.
			lerpValue = Vector3.Lerp (MiniGameCamera.instance.transform.position, dreamPlayer.transform.position, Mathf.SmoothStep(0f, 1f, timer/time));

			MiniGameCamera.instance.transform.position = lerpValue;

			timer += Time.deltaTime;

			yield return null;
		}
	}

	/// <summary>
	/// Anchored egos pass through; any other ego that reaches this trigger is destroyed and
	/// counted.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {

		FallingEgo theEgo = other.gameObject.GetComponent<FallingEgo> ();

		if (theEgo != null && theEgo.CurrState != FallingEgo.EgoState.Anchored) {

			deadEgos++;

			Destroy (theEgo.gameObject);

			// Egos hitting after the 16th call GameOverAnimation again, which then does nothing.
			if (deadEgos >= 16) {
			
				GameOverAnimation ();
			}
		}
	}

	#endregion 

}
