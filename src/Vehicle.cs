/*
 * Base for rideable vehicles. Init caches the body, the collider, the attached NPC, and the
 * renderer and animator of a child named Sprite, so it must run before the other methods.
 * Dismounting hides the vehicle, tells the player, and re-enables the NPC at the vehicle's
 * position; the violent form also pushes the NPC in a random direction.
 */
using System;
using UnityEngine;

public class Vehicle : Actor
{
	public virtual void Init(VehicleNPC attatchedNpc)
	{
		this.theTransform = base.transform;
		this.theRigidBody = base.gameObject.GetComponent<Rigidbody2D>();
		this.theCollider = base.gameObject.GetComponent<Collider2D>();
		this.attatchedNPC = attatchedNpc;
		foreach (Transform child in this.theTransform)
		{
			if (child.gameObject.name == "Sprite")
			{
				this.theRenderer = child.gameObject.GetComponent<SpriteRenderer>();
				this.theAnimator = child.gameObject.GetComponent<Animator>();
			}
		}
	}

	public virtual Vector3 GetColliderCenterWorldPosition()
	{
		// The collider offset is added unrotated and unscaled.
		return this.theTransform.position + (Vector3)this.theCollider.offset;
	}

	public virtual void UpdateVehicle()
	{
	}

	public virtual void GetOffVechicle()
	{
		base.gameObject.SetActive(false);
		Player.instance.GetOffVehicle();
		this.attatchedNPC.gameObject.SetActive(true);
		this.attatchedNPC.transform.position = this.theTransform.position;
	}

	public virtual void ViolentGetOffVechicle()
	{
		base.gameObject.SetActive(false);
		Player.instance.GetOffVehicle();
		this.attatchedNPC.gameObject.SetActive(true);
		this.attatchedNPC.transform.position = this.theTransform.position;
		this.attatchedNPC.GetComponent<Rigidbody2D>().AddForce(UnityEngine.Random.insideUnitCircle * 50000f);
	}

	protected VehicleNPC attatchedNPC;
}
