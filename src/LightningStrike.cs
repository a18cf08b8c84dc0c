/*
 * Drifts toward the player and, when the player stays in its trigger, strikes at the player's
 * position in a timed coroutine. The coroutine flashes the global lighting, hides the bolt, and
 * then either hits the player or counts a miss. strikeCounter counts the remaining misses: each
 * miss lowers it, and a miss taken at zero or below deactivates the object, leaves the counter at
 * -1 and saves the game. The striking flag blocks overlapping strikes and pauses drifting while
 * one runs. The counter travels through LightningLoadPackage, so a spent strike is hidden again on
 * load.
 */
using UnityEngine;
using FMODUnity;
using System.Collections;

public class LightningStrike : TriggerZoneNPC
{
	public bool striking = false;
	public SpriteRenderer castLightSprite;
	public SpriteRenderer castLightOverlay;
	/// <summary>
	/// Starts at 1, so with this value two misses retire the strike: the first takes it from 1 to
	/// 0, and the second finds 0 and leaves it at -1.
	/// </summary>
	public int strikeCounter = 1;
	private void Start()
	{
		soundEmitters[0].Play();

		theLightMask.Init();
	}
	public override void InteractWith()
	{
		base.InteractWith();
	}
	protected override void TriggerStay(Collider2D other)
	{
		Player tempPlayer = other.gameObject.GetComponent<Player>();
		// Stay callbacks repeat every physics step, so the striking flag is what keeps a second
		// strike from starting while one is running.
		if(tempPlayer != null && tempPlayer.GetPlayerState() != Player.PlayerState.Dead && !striking)
		{
			StartCoroutine(HitPlayer(tempPlayer));
		}
	}
	protected IEnumerator HitPlayer(Player thePlayer)
	{
		striking = true;

		soundEmitters[0].Stop();

		// The bolt snaps onto the player first, and the hit test a quarter second later measures
		// from this spot, so a player who moves far enough in that window is missed.
		theTransform.position = thePlayer.GetColliderCenterWorldPosition();
		theAnimator.SetTrigger("Strike");

		StartCoroutine("NoTint");

		castLightSprite.enabled = false;
		castLightOverlay.enabled = false;

		yield return new WaitForSeconds(0.25f);

		float dist = Vector3.Distance(thePlayer.GetColliderCenterWorldPosition(), GetColliderCenterWorldPosition());

		bool hitPlayer = false;
		// The range is twice the circle collider's radius; with a radius of 0.5, the player's
		// center must be within 1 unit.
		if(dist <= (theCollider as CircleCollider2D).radius * 2.0f && thePlayer.GetPlayerState() != Player.PlayerState.Dead)
		{
			thePlayer.HitByLightning();
			hitPlayer = true;
		}
		if(hitPlayer)//stay lvisible for half a second if player was hit by lightning
		{
			yield return new WaitForSeconds(0.5f);

			theRenderer.enabled = false;
			castLightSprite.enabled = false;
			castLightOverlay.enabled = false;
		}
		else
		{
			yield return new WaitForSeconds(0.2f);

			theRenderer.enabled = false;
			castLightSprite.enabled = false;
			castLightOverlay.enabled = false;

			yield return new WaitForSeconds(0.5f);

			theRenderer.enabled = true;
			castLightSprite.enabled = true;
			castLightOverlay.enabled = true;

			soundEmitters[0].Play();//play lightning strike sound

			//perform death logic
			if(strikeCounter <= 0f)
			{
				this.gameObject.SetActive(false);//get rid of the lightning strike
				soundEmitters[0].Stop();
				
				// The counter is lowered after deactivating, so it ends at -1. That is the value
				// at which UpdateNPC stops drifting and LoadPackageData hides the object.
				strikeCounter--;

				//save game to comic ending state
				MusicSelector.instance.SaveTrackPositions();

				WorldManager.instance.SaveGame(false);
				
				AutosaveList.instance.AddAutosaveTip("Saving Game...");
			}
			else
			{
				strikeCounter--;
			}
		}

		striking = false;
	}
	/// <summary>
	/// Sets the global lighting blend to 1 from 0.05 s to 0.25 s after the strike starts, then
	/// returns it to 0.
	/// </summary>
	private IEnumerator NoTint()
	{
		yield return new WaitForSeconds(0.05f);
		CustomLightingManager.instance.blendFactor = 1.0f;
		yield return new WaitForSeconds(0.2f);
		CustomLightingManager.instance.blendFactor = 0.0f;
	}
	public override void UpdateNPC()
	{
		// While idle and not spent, it moves straight at the player at 1 unit per second,
		// frame-rate independent through Time.deltaTime.
		if(!striking && strikeCounter > -1)
		{
			Vector3 hDirection = Player.instance.GetColliderCenterWorldPosition() - GetColliderCenterWorldPosition();
			theTransform.position += hDirection.normalized * 1.0f * Time.deltaTime;
		}

		base.UpdateNPC();
	}
	public override NPCLoadPackage GetLoadPackage()
	{
		return new LightningLoadPackage(strikeCounter);
	}
	public override void LoadPackageData(NPCLoadPackage package)
	{
		strikeCounter = (package as LightningLoadPackage).strikeCounter;

		// A counter of -1 or below marks a retired strike, so a restored one is deactivated at
		// once.
		if(strikeCounter <= -1)
		{
			this.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Any deactivation, including the retirement in HitPlayer, stops the looping sound and resets
	/// the lighting blend, so no flash stays applied.
	/// </summary>
	void OnDisable()
	{
		soundEmitters[0].Stop();
		
		CustomLightingManager.instance.blendFactor = 0.0f;
	}
	void OnEnable()
	{
		soundEmitters[0].Play();
		
		CustomLightingManager.instance.blendFactor = 0.0f;
	}
	[System.Serializable]
	public class LightningLoadPackage : NPCLoadPackage
	{
		public int strikeCounter;

		public LightningLoadPackage(int strikeCounterState)
		{
			strikeCounter = strikeCounterState;
		}
	}
}
