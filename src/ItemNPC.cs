/*
 * A pickable item lying in a room. Init finds its Sprite and Shadow children, and throwing sets
 * the body's velocity and plays a DOTween bounce arc with timed bounce sounds. Interacting turns
 * the item into the inventory Item whose class name equals the object's name. The antidote and
 * poison flags are kept exclusive by their setters.
 */
using UnityEngine;
using DG.Tweening;

public class ItemNPC : NPC 
{
	private Transform spriteTransform = null;
	private SpriteRenderer shadowRend = null;

    public AnimationCurve myAnimationCurve;
    public AnimationCurve myTimeCurve;
    private float tweenTime;


	public string itemName = string.Empty;
	private Vector3 theVelocity = Vector3.zero;

	protected bool isAntidote = false;
	protected bool isPoision = false;

	/// <summary>
	/// Children are matched by name before base.Init runs; FallArc uses both.
	/// </summary>
	public void Init(Room startingRoom, bool dynamicCreation, string theItemName)
	{
		foreach (Transform t in transform)
		{
			if (t.gameObject.name == "Sprite")
			{
				spriteTransform = t;
			}
			if(t.gameObject.name == "Shadow")
			{
				shadowRend = t.GetComponent<SpriteRenderer>();
			}
		}

		itemName = theItemName;
		base.Init(startingRoom, dynamicCreation);
	}

	public void ThrowItemWithVelocity(float vel, Vector3 direction, float yDist)
	{
		theVelocity = direction;
		// Only directions within 5 degrees of an axis move the body; others leave it unchanged.
		// The arc time maps speed through myTimeCurve: vel 5 evaluates the curve at 0.5, and a
		// curve value of 1 gives 1.5 s.
		if(Vector3.Angle(direction, Vector3.right) < 5 || Vector3.Angle(direction, Vector3.left) < 5 || Vector3.Angle(direction, Vector3.up) < 5 || Vector3.Angle(direction, Vector3.down) < 5)
		{
			theVelocity = theVelocity.normalized * vel;
			theRigidBody.velocity = theVelocity;

			tweenTime = Mathf.Lerp(0, 1.5f, myTimeCurve.Evaluate(vel/10f));

			FallArc();
		}	
	}

    public void FallArc()
    {
		// The sprite is lifted 0.35 and tweened back to local height 0 with a bouncing ease while
		// the shadow fades to opaque white.
		spriteTransform.position += new Vector3(0.0f, 0.35f, 0.0f);
		spriteTransform.DOLocalMoveY(0, tweenTime).SetEase(Ease.OutBounce);
		shadowRend.DOColor(new Color(1,1,1,1), tweenTime).SetEase(Ease.OutBounce);

		// Bounce sounds play at about a third, two thirds and five sixths of the arc time, chosen
		// by object name.
		Invoke("HitGroundSound", tweenTime * 0.33f);
		Invoke("HitGroundSound", tweenTime * 0.66f);
		Invoke("HitGroundSound", tweenTime * 0.83f);
    }

	private void HitGroundSound()
	{
		if(gameObject.name == "YellowBall")
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/YellowBallBounce", transform.position);
		}
		else if(gameObject.name == "Beer")
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/BeerBounce", transform.position);
		}
		else if(gameObject.name == "Acorn")
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/AcornBounce", transform.position);
		}
	}

	public void SetToAntidote()
	{
		isAntidote = true;
		isPoision = false;
	}

	public void SetToPoision()
	{
		isPoision = true;
		isAntidote = false;
	}

	public bool IsAntidote()
	{
		return isAntidote;
	}

	public bool IsPoision()
	{
		return isPoision;
	}

	public override void InteractWith()
	{
		base.InteractWith();

		// Any failure in creating or adding the item, such as no class matching the name, is
		// logged rather than thrown.
		try
		{
			//Create the inventory item whose class name matches this object's name
			Item addMe = (Item)System.Activator.CreateInstance(System.Type.GetType(gameObject.name));
		
			//Add 1 item if there is room in our inventory
			if(InventoryManager.instance.AddItem(addMe, 1, true))
			{
	            // Every NPC in the room stops targeting before this item is unregistered and
	            // destroyed, then starts targeting again.
	            NPC[] allNPCs = NPCManager.instance.GetAllNPCsInRoom(currentRoom.GetRoomName());

	            foreach (NPC currNPC in allNPCs)
	            {
	                currNPC.StopTargetingCheck();
	            }

	            NPCManager.instance.RemoveNPCFromRoom(this, currentRoom.GetRoomName());
				Destroy(transform.gameObject);

	            foreach (NPC currNPC in allNPCs)
	            {
	                currNPC.StartTargetingCheck();
	            }
	        }
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
	}
}
