using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the player between rooms and plays open and close animations and sounds, using configured
/// link names.
/// </summary>
public class Door : Furniture
{
	/// <summary>
	/// While set, InteractWith returns before any transition.
	/// </summary>
	protected bool isLocked;

	//What this door is connected to
	public string ConnectingDoor;
	public string ConnectingRoom;
	public string ConnectingZone;

	protected Transform exitPoint;

	//If the npc enters to the left facing room, or the right facing room
	public bool OpenIn;
	public SpriteRenderer HeaderRenderer;
	public Vector3 entranceOffset = Vector3.zero;

	protected DoorAreaTrigger triggerArea;

	/// <summary>
	/// Base Init must run first because it caches theTransform, which the child search below walks.
	/// </summary>
	public override void Init(Room theParent)
	{
		base.Init(theParent);
		//Pull out exit point
		foreach (Transform child in theTransform)
		{
			// If several children are named ExitPoint, the last one found is kept.
			if (child.gameObject.name == "ExitPoint")
			{
				exitPoint = child;
			}
		}

		triggerArea = this.gameObject.GetComponentInChildren<DoorAreaTrigger>();

		if(triggerArea != null)
		{
			triggerArea.Init(this);
		}

		//Already connected no need to do the rest of this
		if(ConnectingRoom != string.Empty && ConnectingDoor != string.Empty)
		{
			if (HeaderRenderer != null)
			{
				HeaderRenderer.enabled = false;
			}
			return;
		}
	}
		
	/// <summary>
	/// Doors read their renderer and animator from a child named Sprite rather than from their own
	/// object.
	/// </summary>
	protected override void GetVisualReferences()
	{
		foreach (Transform child in theTransform)
		{
			if (child.gameObject.name == "Sprite")
			{
				theRenderer = child.gameObject.GetComponent<SpriteRenderer>();
				theAnimator = child.gameObject.GetComponent<Animator>();
			}
		}
	}

	public override void InteractWith()
	{
		// While the player uses the poo mini-game animator controller, doors ignore interaction
		// entirely.
		if (Player.instance.theAnimator.runtimeAnimatorController.name == "PlayerDogPooMiniGame")
		{
		}
		else
		{
			if (isLocked)
			{
				return;
			}

			// Once Secure The House is complete, doors leading into KitchenLivingRoom no longer
			// open.
			if(ConnectingRoom == "KitchenLivingRoom" && QuestManager.instance.GetQuestByName("Secure The House").CurrState == QuestState.Complete)
			{
				return;
			}
			if (WorldManager.instance.CanTransition())
			{
				// The door animation is queued with a 0.25 second delay and runs while LoadRoom
				// starts the room change.
				OpenAnimation(0.25f);
				// The hum value is set by the destination room: 1.1 for Garden, 0.1 for
				// KitchenLivingRoom, and left unchanged for other rooms.
				if (ConnectingRoom == "Garden")
				{
					HumSelector.instance.HumNumber = 1.1f;
				}
				else if (ConnectingRoom == "KitchenLivingRoom")
				{
					HumSelector.instance.HumNumber = 0.1f;
				}
				WorldManager.instance.LoadRoom(ConnectingRoom, this.gameObject.name, ConnectingDoor, 0.6f, 0.3f);
			}
		}
	}

	public Transform GetExitPoint()
	{
		return exitPoint;
	}
	public Transform GetTransform()
	{
		return theTransform;
	}

	/// <summary>
	/// Jumps straight to the opened pose without animating. Plain doors play the normal open sound,
	/// sliding doors the sliding sound, and ladders or tree-house links stay silent. Both facing
	/// branches pick the same sound.
	/// </summary>
	public virtual void SetDoorToOpen()
	{
		if (theAnimator != null)
		{
			if (OpenIn)
			{
				theAnimator.Play("DoorOpenedIn");
				if(ConnectingDoor != "SlidingDoor" && ConnectingDoor != "TreeHouseLadder" && ConnectingRoom != "TreeHouse")
				{
					FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DoorOpen", this.transform.position);
				}else if(ConnectingDoor == "SlidingDoor")
				{
					FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/SlidingDoorOpen", this.transform.position);
				}
			}
			else
			{
				theAnimator.Play("DoorOpenedOut");
				if (ConnectingDoor != "SlidingDoor" && ConnectingDoor != "TreeHouseLadder" && ConnectingRoom != "TreeHouse")
				{
					FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DoorOpen", this.transform.position);
				}
				if (ConnectingDoor == "SlidingDoor")
				{
					FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/SlidingDoorOpen", this.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// The header is hidden even when there is no animator.
	/// </summary>
	public virtual void SetDoorToClosed()
	{
		DisableHeader ();
		if (theAnimator != null)
		{
			theAnimator.Play("DoorClosed");
		}
	}

	public virtual void OpenAnimation(float initialDelay)
	{
		StartCoroutine(PlayOpenAnimation(initialDelay));
	}

	/// <summary>
	/// Shows the header, then fires the open trigger that matches the facing set by OpenIn.
	/// </summary>
	protected virtual IEnumerator PlayOpenAnimation(float initialDelay)
	{
		yield return new WaitForSeconds(initialDelay);

		if (HeaderRenderer != null)
		{
			HeaderRenderer.enabled = true;
		}
		if (theAnimator != null)
		{
			if (OpenIn)
			{
				theAnimator.SetTrigger("OpenIn");
			}
			else
			{
				theAnimator.SetTrigger("OpenOut");
			}
		}
		yield return null;
	}

	public virtual void CloseAnimation(float initialDelay)
	{
		StartCoroutine(PlayCloseAnimation(initialDelay));
	}

	/// <summary>
	/// Sound choice follows SetDoorToOpen: normal doors play the close event, sliding doors play
	/// the sliding-door event, and ladder or tree-house links are silent. The header is hidden
	/// before the close trigger fires.
	/// </summary>
	IEnumerator PlayCloseAnimation(float initialDelay)
	{
		yield return new WaitForSeconds(initialDelay);
		if (ConnectingDoor != "SlidingDoor" && ConnectingDoor != "TreeHouseLadder" && ConnectingRoom != "TreeHouse") {
			FMODUnity.RuntimeManager.PlayOneShot ("event:/PlayerHouse/DoorClose", this.transform.position);
		} else if (ConnectingDoor == "SlidingDoor") {
			FMODUnity.RuntimeManager.PlayOneShot ("event:/PlayerHouse/SlidingDoorOpen", this.transform.position);
		}
		if (HeaderRenderer != null)
		{
			HeaderRenderer.enabled = false;
		}
		if (theAnimator != null)
		{
			theAnimator.SetTrigger("Close");
		}
		yield return null;
	}

	public virtual void DisableHeader()
	{
		if (HeaderRenderer != null)
		{
			HeaderRenderer.enabled = false;
		}
	}

	public virtual void EnableHeader()
	{
		if (HeaderRenderer != null)
		{
			HeaderRenderer.enabled = true;
		}
	}

	public DoorAreaTrigger GetDoorAreaTrigger()
	{
		return triggerArea;
	}
}
