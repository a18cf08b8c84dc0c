/*
 * Makes an eating NPC lunge at the player. When the periodic target check finds the living player
 * within jump range while isPascified is false, targeting stops and the body turns dynamic and is
 * launched toward the player. UpdateNPC ends the jump once physics has slowed it nearly to rest,
 * and a one-second cooldown then clears the target and resumes checks. Touching the player
 * mid-jump kills the player and deactivates the NPC, unless the player is defending or a world
 * transition is running.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

public class JumpAttackNPC : EatingNPC
{
	protected bool isJumping = false;
	protected float jumpRange = 1.0f;
	protected float sqrJumpRange = 1.0f; //square the jump range

	protected float jumpSpeed = 1.0f;

	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		// Squared before the base Init so TargetLogic can compare squared distances without a
		// square root; with jumpRange 1 it stays 1.
		sqrJumpRange = jumpRange * jumpRange;

		base.Init(startingRoom, dynamicCreation);

		theRigidBody.bodyType = RigidbodyType2D.Kinematic;
	}
	protected override void TargetLogic()
	{
		base.TargetLogic();

		if(currTarget == null && !isPascified)
		{
			Vector3 direction = Player.instance.GetColliderCenterWorldPosition() - GetColliderCenterWorldPosition();
			direction.z = 0.0f;
			if(Player.instance.GetPlayerState() != Player.PlayerState.Dead && direction.sqrMagnitude <= sqrJumpRange)
			{
				// Stopping the check and setting currTarget keep further checks from launching
				// again during the jump.
				StopTargetingCheck();
				currTarget = Player.instance;
				Jump(direction);
			}
		}
	}
	protected void Jump(Vector3 delta)
	{
		theRigidBody.bodyType = RigidbodyType2D.Dynamic;

		isJumping = true;

		//get our direction as an angle value
		float angle = Mathf.Atan2(delta.y, delta.x) * 180.0f / Mathf.PI;
		//angle would default to be -PI to PI, so +360 (one full rotation) if negative to clamp ourselves between 0 - 360:
		if(angle < 0.0f)
			angle += 360.0f;

		//initialize at 0 as non-existent
		int dir = 0;
		//use our angle to get our final direction result:
		if(angle <= 45.0f || angle >= 315.0f)
		{
			dir = 0;
			theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else if(angle > 45.0f && angle < 135.0f)
		{
			dir = 1;
			theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else if(angle >= 135.0f && angle <= 225.0f)
		{
			dir = 2;
			theRenderer.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		}
		else
		{
			dir = 3;
			theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}

		// Launch speed is always jumpSpeed, whatever the distance; only the direction comes from
		// the delta.
		theRigidBody.velocity = delta.normalized * jumpSpeed;

		theAnimator.SetFloat("Velocity", jumpSpeed);
		theAnimator.SetInteger("Direction", dir);
		theAnimator.SetBool("Jumping", true);

		if(this.gameObject.name == "Squirrel" || this.gameObject.name == "BackyardSquirrel" ||
			this.gameObject.name == "BackyardSquirrel2" || this.gameObject.name == "BackyardSquirrel3")
		{
			soundEmitters[0].Play(); //play squirrel sound
		}
	}
	public override void UpdateNPC()
	{
		base.UpdateNPC();

		if(isJumping)
		{
			// Below 0.1 units per second (0.01 squared) the jump ends, and the body is stopped and
			// made kinematic again.
			if(theRigidBody.velocity.sqrMagnitude < 0.01f)
			{
				theRigidBody.velocity = Vector2.zero;
				theRigidBody.bodyType = RigidbodyType2D.Kinematic;

				isJumping = false;

				theAnimator.SetBool("Jumping", false);
				theAnimator.SetFloat("Velocity", 0.0f);

				// If the object is inactive, no cooldown starts, so currTarget stays set and
				// checking does not resume.
				if(this.gameObject.activeInHierarchy)
					StartCoroutine(JumpCooldown());
			}
		}
	}
	public IEnumerator JumpCooldown()
	{
		yield return new WaitForSeconds(1.0f);

		currTarget = null;
		StartTargetingCheck();
	}
	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{
		if(isJumping && Player.instance.GetPlayerState() != Player.PlayerState.Defend && !WorldManager.instance.transitioning)
		{
			Player tempPlayer = collision.collider.gameObject.GetComponent<Player>();
			PogoStick tempVehicle = collision.collider.gameObject.GetComponent<PogoStick>();
			// A player hit directly dies only when not riding. Hitting a PogoStick instead throws
			// the rider off and then applies the same death.
			if(tempPlayer != null && tempVehicle == null && tempPlayer.GetPlayerState() != Player.PlayerState.Dead)
			{
				tempPlayer.DeathBySquirrel("SquirrelDeathScreen");
				this.gameObject.SetActive(false);
			}
			if(tempVehicle != null && tempPlayer == null)//hit pogo stick while in pogo stick
			{
				tempVehicle.ViolentGetOffVechicle();
				Player.instance.DeathBySquirrel("SquirrelDeathScreen");
				this.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Any contact with an object named Player, jumping or not, halts and re-freezes the body as
	/// the contact ends, so it does not slide on after bouncing off.
	/// </summary>
	void OnCollisionExit2D(Collision2D collision) //bouncing off the player
	{
		if(collision.gameObject.name == "Player")
		{
			theRigidBody.velocity = Vector2.zero;
			theRigidBody.bodyType = RigidbodyType2D.Kinematic;
		}
	}
}
