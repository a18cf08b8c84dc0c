/*
 * Furniture the player can drag. It sits on a static Rigidbody2D until AttatchToPlayer makes it
 * dynamic and ties it to the player's body with a DistanceJoint2D. While it is attached, its mass
 * is updated every frame from the player's strength. DetatchFromPlayer reverses this, sets the
 * mass again by object name, reports whether the piece now covers its barricade trigger, and
 * returns the player to Idle. Subclasses can refuse dragging through CanDrag and CantDragAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragableFurniture : NPC
{
	protected Rigidbody2D theRigidbody 				= null;
	protected DistanceJoint2D theDistanceJoint 		= null;
	public string BarricadeTarget = string.Empty;
	private float orginalMass = 0.0f;
	private Coroutine massRoutine = null;

	public virtual bool CanDrag()
	{
		return true;
	}

	public virtual void CantDragAction()
	{
	}

	//Called when dragable furniture is instantiated during level construction
	public override void Init(Room theParent, bool dynamicCreation)
	{
		base.Init(theParent, dynamicCreation);

		// The body and joint are added only if missing, so a repeated Init reuses them; mass is
		// chosen by object name (1500, 750, or 25 for anything else).
		if (theRigidbody == null)
		{
			// The body is created only once, and so is the joint below.
			theRigidbody 				= gameObject.AddComponent<Rigidbody2D>();
			theRigidbody.constraints 	= RigidbodyConstraints2D.FreezeRotation;
			theRigidbody.bodyType 		= RigidbodyType2D.Static;
						
			theRigidbody.gravityScale = 0.0f;

			if(gameObject.name == "PlayerBed" || gameObject.name == "BookShelf"){
				theRigidbody.mass = 1500.0f;
			}
			else if(gameObject.name == "Toybox" || gameObject.name == "BBQ" || gameObject.name == "CompostBin")
			{
				theRigidbody.mass = 750.0f;
			}
			else{
				theRigidbody.mass = 25.0f;
			}

			theRigidbody.drag = 10.0f;
		}

		if (theDistanceJoint == null)
			theDistanceJoint = gameObject.AddComponent<DistanceJoint2D>();
		theDistanceJoint.enabled = false;
		theDistanceJoint.enableCollision = true;
		theDistanceJoint.maxDistanceOnly = false;

		// Base mass for the strength scaling in UpdateMass.
		orginalMass = theRigidbody.mass;
	}

	public virtual void AttatchToPlayer(Rigidbody2D playersBody, Vector2 playerAnchor, float distance)
	{
		theRigidbody.bodyType = RigidbodyType2D.Dynamic;		
		theDistanceJoint.connectedBody = playersBody;
		theDistanceJoint.anchor =  theCollider.offset;

		theDistanceJoint.connectedAnchor = playerAnchor;
		// The joint length is three quarters of the given distance.
		theDistanceJoint.distance = distance * 0.75f;
		theDistanceJoint.enabled = true;
		if (massRoutine != null)
		{
			StopCoroutine(massRoutine);
		}
		massRoutine = StartCoroutine(UpdateMass());
	}

	IEnumerator UpdateMass()
	{
		while(true)
		{
			// Mass scales with 200 minus strength, as a percent: strength 100 keeps the base mass,
			// strength 50 makes a 25 mass weigh 37.5, and strength 150 halves it.
			theRigidbody.mass = orginalMass * ((200 - Player.instance.playerStrength) * 0.01f);
			yield return null;
		}
	}

	//Set rigidbody to static
	public virtual void DetatchFromPlayer()
	{
		if (massRoutine != null)
		{
			StopCoroutine(massRoutine);
			massRoutine = null;
		}
		theRigidbody.bodyType = RigidbodyType2D.Static;
		
		theDistanceJoint.enabled = false;
		theDistanceJoint.connectedBody = null;

		// Mass is set again by name; CompostBin gets 325 on release.
		if(gameObject.name == "PlayerBed" || gameObject.name == "BookShelf"){
				theRigidbody.mass = 1500.0f;
			}
			else if(gameObject.name == "Toybox" || gameObject.name == "BBQ"){
				theRigidbody.mass = 750.0f;
			}
			else if(gameObject.name == "CompostBin"){
				theRigidbody.mass = 325.0f;
			}
			else{
				theRigidbody.mass = 25.0f;
			}

		if(BarricadeTarget != string.Empty)
		{
			//Hackey
			GameObject targetObj = GameObject.Find(BarricadeTarget);
			if(targetObj != null)
			{
				BarricadeTrigger barTrigger = targetObj.GetComponent<BarricadeTrigger>();
				if(barTrigger != null)
				{
					// The objective counts as met when this collider's bounds overlap the
					// trigger's bounds at release.
					barTrigger.SetObjective(theCollider.bounds.Intersects(barTrigger.theCollider.bounds));
				}
			}
		}

		Player.instance.SetPlayerState(Player.PlayerState.Idle);
	}
}
