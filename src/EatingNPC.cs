/*
 * Creatures that choose nearby food items by name, path to them and eat them. TargetLogic finds a
 * resting item in range. ArrivedAtDestination faces the item, marks it as antidote or poison,
 * steers other NPCs away from it and removes it, and FinishEatingFood applies the effect after a
 * delay. Targeting stops while eating and restarts at the end. Antidote sets isPascified and
 * poison clears it, and that flag and isEating go into the save package.
 */
using System.Collections.Generic;
using UnityEngine;

// Types for creatures that wander to food items to eat them.


public class EatingNPC : PathingNPC
{
    private bool isAntidote = false;
    private bool isPoison = false;
    public bool isEating = false;
    /// <summary>
    /// Vector from this creature to the food, used by EatFood to choose a facing.
    /// </summary>
    private Vector2 delta = Vector2.zero;
	protected bool isPascified = false;

	[System.Serializable]
	public class EatingNPCLoadPackage : NPCLoadPackage 
	{
		public bool isEating;
		public bool isPascified;

		public EatingNPCLoadPackage(bool eating, bool pascified)
		{
			isEating = eating;
			isPascified = pascified;
		}
	}
	// Contains food types to eat.
	protected List<string> foodItemTypes = new List<string>();
	public List<string> FoodItemList { get { return foodItemTypes; } }

	protected float foodCheckRange = 1;
	protected float sqrFoodCheckRange = 1;

	protected float eatingDuration = 1;

	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		// The squared range is computed before base.Init so range checks skip the square root;
		// foodCheckRange has to be set before this runs.
		sqrFoodCheckRange = foodCheckRange * foodCheckRange;
		base.Init(startingRoom, dynamicCreation);
	}

	public virtual void AddFoodTypes(params string[] toAdd)
	{
		foodItemTypes.AddRange(toAdd);
	}

	// Looks for resting food in range and paths to it.
	protected override void TargetLogic()
	{
		// Scans only when no target is held, taking the first item whose name is in the food list,
		// that lies within range and that has almost stopped.
		if (currTarget == null)
		{
			ItemNPC[] allItems = NPCManager.instance.GetSpecificNPCsTypeInRoom<ItemNPC>(WorldManager.instance.GetActiveZone().GetActiveRoom().GetRoomName());

			for (int i = 0; i < allItems.Length; i++)
			{
				if(allItems[i].GetTransform() != null)
				{
					Vector3 distBetween = new Vector3();
					//Subtracted position to see if we are in range of food
					distBetween = allItems[i].GetColliderCenterWorldPosition() - theTransform.position;

					// Depth is ignored: with range 1, an item offset by (0.6, 0.7) gives 0.85,
					// within the squared range of 1.
					distBetween.z = 0;

					if(!WorldManager.instance.transitioning && allItems[i] != null && allItems[i].gameObject != null && foodItemTypes.Contains(allItems[i].itemName) && distBetween.sqrMagnitude <= sqrFoodCheckRange)
					{
						// Items moving at 0.5 or faster are passed over until they settle.
						if(allItems[i].gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < 0.5f)
						{
							currTarget = allItems[i];
							FoundFood(currTarget);
							StartPath(((ItemNPC)currTarget).GetColliderCenterWorldPosition());
							break;
						}
					}
				}
			}
		}
		base.TargetLogic();
	}

	protected virtual void FoundFood(Actor foodActor)
	{

	}

	/// <summary>
	/// Arrived at a destination. Keep wandering or eat something interesting.
	/// </summary>
	protected override void ArrivedAtDestination()
	{
		base.ArrivedAtDestination();
		// Only a target not named Player is eaten.
		if (currTarget != null && currTarget.name != "Player")
		{
            StopTargetingCheck();
			delta = ((ItemNPC)currTarget).GetColliderCenterWorldPosition() - GetColliderCenterWorldPosition();
			EatFood();

			// Names are matched by substring, and Antidote is checked before Poison.
			if (((ItemNPC)currTarget).itemName.Contains("Antidote"))
			{
				isAntidote = true;
			}
			else if (((ItemNPC)currTarget).itemName.Contains("Poison"))
			{
				isPoison = true;
			}

			NPC[] allNPCs = NPCManager.instance.GetAllNPCsInRoom(currentRoom.GetRoomName());

			foreach(NPC currNPC in allNPCs)
            {
				if(currNPC != null && currNPC.gameObject.name != gameObject.name && currNPC.gameObject.GetType() != typeof(ItemNPC) )
                {
					// Another NPC chasing the same item stops, starts its JumpCooldown coroutine
					// and paths a quarter of the way toward the item instead.
					bool seesItem = currNPC.currTarget == currTarget;

					if(seesItem)
                    {
						currNPC.StopTargetingCheck();
                        currNPC.StartCoroutine("JumpCooldown");
						((PathingNPC)currNPC).StartPath(Vector3.Lerp(currNPC.GetColliderCenterWorldPosition(), ((ItemNPC)currTarget).GetColliderCenterWorldPosition(), 0.25f));
                    }
                   
                }
            }

			// Removal is queued with Invoke at zero delay. FinishEatingFood follows after the
			// eating duration chosen below, or after the field's current value for other names.
			Invoke("killCurrTarget", 0.0f);
			if(gameObject.name == "Dad"){
				eatingDuration = 2.5f;
			}else if(gameObject.name == "Squirrel" || gameObject.name == "BackyardSquirrel" || gameObject.name == "BackyardSquirrel2" || gameObject.name == "BackyardSquirrel3"){
				eatingDuration = 1.5f;
			}
			Invoke("FinishEatingFood", eatingDuration);
		}
	}

	//override in subclasses
	protected virtual void EatFood()
	{
		isEating = true;
		//ANIMATION STUFF
		float angle = Mathf.Atan2(delta.y , delta.x) * Mathf.Rad2Deg;
		if(angle < 0) angle += 360;

		int newDir = 0;

		//RIGHT
		if(angle <= 45 || angle >= 315)
		{
			newDir = 0;
			if(theRenderer != null)
				theRenderer.transform.localScale = new Vector3(1, 1, 1);
		}  //UP
		else if(angle > 45 && angle < 135)
		{
			newDir = 1;
			if(theRenderer != null)
				theRenderer.transform.localScale = new Vector3(1, 1, 1);
		}  //LEFT
		else if(angle >= 135 && angle <= 225)
		{
			newDir = 2;
			if(theRenderer != null)
				theRenderer.transform.localScale = new Vector3(-1, 1, 1);
		} //DOWN
		else
		{
			newDir = 3;
			if(theRenderer != null)
				theRenderer.transform.localScale = new Vector3(1, 1, 1);
		}

		if(theAnimator != null)
		{
			theAnimator.SetFloat("Velocity", theRigidBody.velocity.magnitude);
			theAnimator.SetInteger("Direction", newDir);
			theAnimator.SetBool("Eating", true);
			if(gameObject.name == "Squirrel" || gameObject.name == "BackyardSquirrel" || gameObject.name == "BackyardSquirrel2" || gameObject.name == "BackyardSquirrel3")
			{
				soundEmitters[1].Play();
			}
		}
	}

	/// <summary>
	/// Clears currTarget after removing it, so later target checks start fresh.
	/// </summary>
	protected virtual void killCurrTarget()
	{
		if(currTarget != null){
			NPCManager.instance.RemoveNPCFromRoom((NPC)currTarget, currentRoom.GetRoomName());
			Destroy(currTarget.gameObject);
			currTarget = null;
		}
	}
    
	protected virtual void FinishEatingFood()
	{
		// Flags set on arrival decide the effect, then all are cleared before targeting restarts.
		if (isAntidote)
		{
			EatAntidote();
		}
		else if (isPoison)
		{
			EatPoision();
		}

		if(theAnimator != null)
		{
			theAnimator.SetBool("Eating", false);
		}
        isEating = false;
		isAntidote = false;
		isPoison = false;

		StartTargetingCheck();
	}

	protected virtual void EatPoision()
	{
		isPascified = false;
	}

	protected virtual void EatAntidote()
	{
		isPascified = true;
	}

	public override NPCLoadPackage GetLoadPackage()
	{
		// Only the eating and pacified flags are saved here.
		return new EatingNPCLoadPackage(isEating, isPascified);
	}

	public override void LoadPackageData(NPCLoadPackage package)
	{
		base.LoadPackageData(package);

		isEating = ((EatingNPCLoadPackage)package).isEating;
		isPascified = ((EatingNPCLoadPackage)package).isPascified;
	}
}
