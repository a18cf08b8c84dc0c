/*
 * Base class for room-bound characters. Init caches the transform, body, collider and sound
 * emitters, finds the sprite, shadow and light children by name, and assigns a GUID for save
 * files. Rooms drive the rest: RoomAwake starts a coroutine that calls TargetLogic every 0.25 to
 * 0.5 seconds, RoomSleep stops it, and UpdateNPC and OutOfRoomUpdate are per-frame hooks for
 * subclasses. TransitionToNewRoom animates the entry door and schedules MoveToNewRoomByDoor after
 * a delay to re-register, place and wake the NPC. GetLoadPackage and LoadPackageData are the save
 * and restore pair that subclasses extend.
 */
using UnityEngine;
using Medvedya.SpriteDeformerTools;
using System.Collections;

public class NPC : Actor
{
	public CustomLightingMaskPrefab theLightMask;

	protected Room currentRoom;
	/// <summary>
	/// Handle of the running TargetingRoutine; StartTargetingCheck relies on null meaning none is
	/// running.
	/// </summary>
	protected Coroutine targetingCheck;
	public Actor currTarget;

	/// <summary>
	/// True from TransitionToNewRoom until MoveToNewRoomByDoor completes.
	/// </summary>
	public bool transitioningToNewRoom = false;
	protected bool dynamicallyCreated = false;
	public string guID = string.Empty;
	
	/// <summary>
	/// Destination room and door are stored by TransitionToNewRoom for the delayed
	/// MoveToNewRoomByDoor.
	/// </summary>
	protected string newRoomToTransitionTo = string.Empty;
	protected string newRoomEntranceDoor = string.Empty;
	
	public bool WasCreatedDynamically { get { return dynamicallyCreated; } }

	public virtual void Init(Room startingRoom, bool dynamicCreation)
	{
		//get a guid if we don't have one already, so we can reference it for save files later
		if(guID == string.Empty)
		{
			// A GUID is generated only when the field is empty, so one already assigned before
			// Init is kept.
			guID = System.Guid.NewGuid().ToString();
		}
		
		theTransform = transform;
		theRigidBody = GetComponent<Rigidbody2D>();
		theCollider = gameObject.GetComponent<Collider2D>();
		
		if(GetComponents<FMODUnity.StudioEventEmitter>() != null)
			soundEmitters = GetComponents<FMODUnity.StudioEventEmitter>();
		
		dynamicallyCreated = dynamicCreation;
		
		currentRoom = startingRoom; //set our current Room

		//get our sprites
		foreach(Transform child in theTransform)
		{
			// Only direct children are visited, matched by exact name. A Sprite child with a
			// SpriteRenderer never sets the deformer, and its Animator is taken in either case.
			if(child.gameObject.name == "Sprite")
			{
				if(child.gameObject.GetComponent<SpriteRenderer>() != null)
				{
					theRenderer = child.gameObject.GetComponent<SpriteRenderer>();
				}
				else if(child.gameObject.GetComponent<SpriteDeformerAnimation>() != null)
				{
					theDeformerRenderer = child.gameObject.GetComponent<SpriteDeformerAnimation>();
				}
				theAnimator = child.gameObject.GetComponent<Animator>();
			}
			if(child.gameObject.name == "Shadow")
				theShadow = child.gameObject.GetComponent<SpriteRenderer>();
			
			if(child.gameObject.name == "CastLightSprite")
				theLightSprite = child.gameObject.GetComponent<SpriteRenderer>();
			
			if(child.gameObject.name == "CastLightOverlay")
			{
				theLightOverlay = child.gameObject.GetComponent<SpriteRenderer>();
				
				// The light mask comes from the same CastLightOverlay child as the overlay
				// renderer.
				theLightMask = child.gameObject.GetComponent<CustomLightingMaskPrefab>();
			}
		}
	}
	public Transform GetTransform()
	{
		return theTransform;
	}
	public SpriteRenderer GetRenderer()
	{
		return theRenderer;
	}
	/// <summary>
	/// Sorting order goes to the plain renderer if there is one, otherwise to the deformer's mesh
	/// renderer; with neither, nothing changes.
	/// </summary>
	public virtual void SetSpriteDepth(int spriteDepth)
	{
		if(theRenderer != null)
		theRenderer.sortingOrder = spriteDepth;
		else if(theDeformerRenderer != null)
		theDeformerRenderer.meshRender.sortingOrder = spriteDepth;
	}
	public virtual Vector3 GetColliderCenterWorldPosition()
	{
		// For a polygon collider, the center is the average of the first path's local vertices
		// added to the world position; a square path (0,0),(1,0),(1,1),(0,1) gives an offset of
		// (0.5, 0.5).
		if(theCollider is PolygonCollider2D)
		{
			//get our polygon collider center, (which is in local space)
			Vector2 centroid = Vector2.zero;
			foreach(Vector2 v in (theCollider as PolygonCollider2D).GetPath(0))
			{
				centroid += v;
			}
			centroid /= (theCollider as PolygonCollider2D).GetPath(0).Length;
			
			return theTransform.position + new Vector3(centroid.x, centroid.y, 0.0f);
		}
		else //a box collider
		{
			// Any other collider type uses its offset from the transform position.
			return theTransform.position + (Vector3)theCollider.offset;
		}
	}
	public virtual void InteractWith()
	{
		if(!this.gameObject.activeInHierarchy)
			return;
		
		// Turns to face the player by mapping the angle of the NPC-to-player vector to one of four
		// directions: 0 right, 1 up, 2 left (the sprite is mirrored on x), 3 down. For example,
		// delta (-1, 1) gives 135° and so direction 2, while delta (0, -1) gives -90°, becomes
		// 270° and so direction 3.
		if(theAnimator != null)
		{
			//get our delta from target to Player
			Vector2 delta = Player.instance.GetColliderCenterWorldPosition() - GetColliderCenterWorldPosition();
			
			//convert our delta to an angle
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
				if(theRenderer != null)
					theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			else if(angle > 45.0f && angle < 135.0f)
			{
				dir = 1;
				if(theRenderer != null)
					theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			else if(angle >= 135.0f && angle <= 225.0f)
			{
				dir = 2;
				if(theRenderer != null)
					theRenderer.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			}
			else
			{
				dir = 3;
				if(theRenderer != null)
					theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
			
			// Each parameter is set only if the animator defines it, so controllers lacking some
			// still work; xVel and yVel receive the raw, unnormalized delta.
			if(Utils.ContainsParam(theAnimator, "Velocity"))
				theAnimator.SetFloat("Velocity", 0.0f);
			
			if(Utils.ContainsParam(theAnimator, "xVel"))
				theAnimator.SetFloat("xVel", delta.x);
			
			if(Utils.ContainsParam(theAnimator, "yVel"))
				theAnimator.SetFloat("yVel", delta.y);
			
			if(Utils.ContainsParam(theAnimator, "Direction"))
				theAnimator.SetInteger("Direction", dir);
		}
	}
	public virtual void RoomActivate()
	{
		// Cancels any door move scheduled by TransitionToNewRoom.
		if(this.gameObject != null)
		{
			if(this.gameObject.activeInHierarchy)
				CancelInvoke("MoveToNewRoomByDoor");
		}
	}
	public virtual void RoomAwake()
	{
		if(this.gameObject != null)
		{
			if(this.gameObject.activeInHierarchy)
				StartTargetingCheck();
		}
	}
	public virtual void RoomSleep()
	{
		StopTargetingCheck();
	}
	public virtual void UpdateNPC()
	{}
	public virtual void OutOfRoomUpdate()
	{}
	/// <summary>
	/// Starts the routine only on an active object with none already running, so repeated calls
	/// never stack coroutines.
	/// </summary>
	public void StartTargetingCheck()
	{
		if(this.gameObject.activeInHierarchy && targetingCheck == null)
		{
			targetingCheck = StartCoroutine(TargetingRoutine());
		}
	}
	public virtual void StopTargetingCheck()
	{
		if(targetingCheck != null)
		{
			StopCoroutine(targetingCheck);
			targetingCheck = null;
		}
	}
	protected virtual IEnumerator TargetingRoutine()
	{
		while(true)
		{
			TargetLogic();
			// Waits a random interval between 0.25 and 0.5 seconds between TargetLogic calls.
			yield return new WaitForSeconds(Random.Range(0.25f, 0.5f));
		}
	}
	protected virtual void TargetLogic()
	{}
	//transitioning methods
	public virtual void InstantlyMoveToNewRoom(string newRoom)
	{
		// Updates only the manager's room lists and the parenting; position and currentRoom are
		// left as they were.
		NPCManager.instance.RemoveNPCFromRoom(this, currentRoom.GetRoomName());
		NPCManager.instance.AddNPCToRoom(this, newRoom);
		theTransform.parent = WorldManager.instance.GetActiveZone().GetRoomByName(newRoom).GetTransform();
	}
	public virtual void TransitionToNewRoom(string roomName, string enteringDoor, float transitionDelay)
	{
		StopTargetingCheck();
		
		transitioningToNewRoom = true;
		newRoomToTransitionTo = roomName;
		newRoomEntranceDoor = enteringDoor;
		
		// The door is found by GameObject name, so the first object with that name is used; it
		// opens at once and closes after one second.
		GameObject.Find(enteringDoor).GetComponent<Door>().OpenAnimation(0.0f);
		GameObject.Find(enteringDoor).GetComponent<Door>().CloseAnimation(1.0f);
		
		// Cancelling first means a repeated call replaces the pending move rather than queueing a
		// second one.
		CancelInvoke("MoveToNewRoomByDoor");//return to sender dude
		Invoke("MoveToNewRoomByDoor", transitionDelay);
	}
	protected virtual void MoveToNewRoomByDoor()
	{
		NPCManager.instance.RemoveNPCFromRoom(this, currentRoom.GetRoomName());
		NPCManager.instance.AddNPCToRoom(this, newRoomToTransitionTo);
		
		currentRoom = WorldManager.instance.GetActiveZone().GetRoomByName(newRoomToTransitionTo);
		theTransform.parent = WorldManager.instance.GetActiveZone().GetRoomByName(newRoomToTransitionTo).GetTransform();
		
		//set ourselves near the entering door of the new room we're transitioning to
		Door enteringDoor = WorldManager.instance.GetActiveZone().GetDoorByName(newRoomEntranceDoor, newRoomToTransitionTo);
		
		Transform enteringDoorTransform = enteringDoor.GetTransform();
		// Far edge: the door's position moved back along its negative up axis by half its box
		// height, with z flattened to 0.
		Vector3 enteringDoorFarEdge = enteringDoorTransform.position - enteringDoorTransform.up * enteringDoorTransform.GetComponent<BoxCollider2D>().size.y / 2.0f;
		enteringDoorFarEdge = new Vector3(enteringDoorFarEdge.x, enteringDoorFarEdge.y, 0.0f);
		
		// The point is then pushed further out, based on the door's rotation and the player's box
		// collider. For rotation 0 with size.y 0.5 and offset.y 0.25, it moves 0.5*6+0.25 = 3.25
		// down. Any rotation other than 0, 90, 180 or 270 adds no offset.
		if(Mathf.Approximately(enteringDoorTransform.localEulerAngles.z, 0.0f))
		{
			enteringDoorFarEdge = enteringDoorFarEdge - new Vector3(0.0f, Player.instance.GetBoxCollider().size.y * 6.0f + Player.instance.GetBoxCollider().offset.y, 0.0f);
		}
		else if(Mathf.Approximately(enteringDoorTransform.localEulerAngles.z, 90.0f))
		{
			enteringDoorFarEdge = enteringDoorFarEdge + new Vector3(Player.instance.GetBoxCollider().size.x * 0.5f - Player.instance.GetBoxCollider().offset.x, 0.0f, 0.0f);
		}
		else if(Mathf.Approximately(enteringDoorTransform.localEulerAngles.z, 180.0f))
		{
			enteringDoorFarEdge = enteringDoorFarEdge + new Vector3(0.0f, Player.instance.GetBoxCollider().size.y * 0.5f - Player.instance.GetBoxCollider().offset.y, 0.0f);
		}
		else if(Mathf.Approximately(enteringDoorTransform.localEulerAngles.z, 270.0f))
		{
			enteringDoorFarEdge = enteringDoorFarEdge - new Vector3(Player.instance.GetBoxCollider().size.x * 0.75f + Player.instance.GetBoxCollider().offset.x, 0.0f, 0.0f);
		}
		
		theTransform.position = enteringDoorFarEdge;
		
		if(theRenderer != null)
		theRenderer.enabled = true;
		else if(theDeformerRenderer != null)
		theDeformerRenderer.meshRender.enabled = true;
		// The NPC is shown and activated before RoomAwake, since StartTargetingCheck starts
		// nothing on an inactive object.
		this.gameObject.SetActive(true);
		transitioningToNewRoom = false;
		RoomAwake();
	}
	
	public virtual NPCLoadPackage GetLoadPackage()
	{
		// The base package carries no data; subclasses return their own package type and cast it
		// back in LoadPackageData.
		return new NPCLoadPackage();
	}
	public virtual void LoadPackageData(NPCLoadPackage package)
	{ }
}
