/*
 * Drives the dog NPC, which wanders between random points inside the DogCrapZone box. While the
 * "It's A Crappy Job" quest is in progress it stops at each point to drop a poop, raising a count
 * shown as a percentage of seven, and it speeds up over time. OnEnable must find DogHouse and
 * DogCrapZone before RoomActivate places the dog, and StartPoopMiniGame seeds the count and the
 * ramp start time that ArrivedAtDestination later reads. Pickups lower the count through
 * RemovePoop, and reaching seven kills the player. Once "Warn Mom" is in progress or complete, the
 * dog sits on its house instead of wandering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (Rigidbody2D))]
public class Dog : RandomWanderNPC 
{
	private GameObject minigameLabel = null;
    private float poopPercent = 0.0f;
    public int PoopCount { get { return poopCount; } }
    private string poopWord = null;
    private int poopCount = 5;

	private SpriteRenderer dogHouseRenderer = null;
	public GameObject poopNPCPrefab = null;

	private BoxCollider2D crapZone = null;

	/// <summary>
	/// Set in Init so DogPoop can reach the dog; the last dog initialized is the one stored.
	/// </summary>
	public static Dog instance = null;

    public enum DogState
    {
        WalkingAround,
        SittingOnHouse,
    }

	private float startMiniGameTimeStamp = 0.0f;
    private float minSpeed = 0.75f;
    private float maxSpeed = 0.9f;
    /// <summary>
    /// Seconds over which speed climbs from minSpeed to maxSpeed during the minigame.
    /// </summary>
    private float speedRampUpTime = 80.0f;
    private DogState currState = DogState.WalkingAround;

	/// <summary>
	/// Lowers the count after a poop is cleared and reports the new and old percentages. The stat
	/// is updated only while the count stays at or above zero, but the decremented value is
	/// returned even if it reaches -1. Example: going from 4 to 3 reports 42.9% after 57.1%.
	/// </summary>
	public int RemovePoop()
	{
		float oldPoopPercent = poopCount / 7.0f * 100.0f;

        poopCount--;
        if (poopCount >= 0)
        {
            poopPercent = poopCount / 7.0f * 100.0f;
            MiniGameInfoList.instance.SetStatInfo(poopPercent, oldPoopPercent);
        }
		
		return poopCount;
	}

	/// <summary>
	/// Save data that adds the poop count and the speed ramp position (0 to 1) to the wander
	/// settings.
	/// </summary>
	[System.Serializable]
	public class DogLoadPackage : RandomWanderNPC.RandomWanderLoadPackage
	{
        public int poopCount;
        public float speedPercent;

		public DogLoadPackage(float theRadius, float theTetherPointX, float theTetherPointY, float theMinWait, float theMaxWait, int thePoopCount, float theSpeedPercent) : base(theRadius, theTetherPointX, theTetherPointY, theMinWait, theMaxWait)
        {
            poopCount = thePoopCount;
            speedPercent = theSpeedPercent;
        }
	}

	/// <summary>
	/// Keeps the body kinematic so the dog follows its path rather than being pushed;
	/// OnCollisionEnter2D lifts this while the player touches it.
	/// </summary>
	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		instance = this;

		base.Init(startingRoom, dynamicCreation);
		theRigidBody.bodyType = RigidbodyType2D.Kinematic;

        speed = minSpeed;

        minWaitBeforeNextWander = 0.25f;
        maxWaitBeforeNextWander = 0.5f;
    }

	/// <summary>
	/// Nothing beyond the base interaction happens while the poop quest runs. Otherwise the dog
	/// gives its roaming dialog until "One Last Goodbye" has started, and in any other state of
	/// that quest it plays the goodbye dialog, which completes the quest when it closes.
	/// </summary>
	public override void InteractWith()
	{
		base.InteractWith();

		Quest theQuest = QuestManager.instance.GetQuestByName("It's A Crappy Job");
		if(theQuest.CurrState == QuestState.InProgress)
		{
			return;
		}
		else
		{
			if(QuestManager.instance.GetQuestByName("One Last Goodbye").CurrState == QuestState.NotStarted)
			{
				PauseWander();
				DialogManager.instance.DisplayRoamingDialog("dogBasic", new Actor[2] { this, Player.instance }, false, ResumeWander);
				return;
			}
		}
		PauseWander();
		DialogManager.instance.DisplayDialog("byeDog", new Actor[2] { Player.instance, this }, false, SaidGoodbye, true);
	}

	void SaidGoodbye()
	{
		ResumeWander();
		QuestManager.instance.CompleteQuest("One Last Goodbye");
	}

	void OnEnable()
	{
		GameObject houseObj = GameObject.Find("DogHouse");
		if (houseObj != null)
		{
			dogHouseRenderer = houseObj.GetComponent<SpriteRenderer>();
		}

		GameObject dogCrapZone = GameObject.Find("DogCrapZone");
		if (dogCrapZone != null)
		{
			crapZone = dogCrapZone.GetComponent<BoxCollider2D>();
		}
	}

	/// <summary>
	/// While sitting, the requested depth is ignored and the dog draws one sorting order above the
	/// house.
	/// </summary>
	public override void SetSpriteDepth(int spriteDepth)
	{
		if(currState == DogState.SittingOnHouse && dogHouseRenderer != null)
		{
			base.SetSpriteDepth(dogHouseRenderer.sortingOrder + 1);
		}
		else
		{
			base.SetSpriteDepth(spriteDepth);
		}
	}

	/// <summary>
	/// Counts the DogPoop objects already in the scene to seed the stat, and records the time the
	/// speed ramp measures from.
	/// </summary>
	public void StartPoopMiniGame()
	{
        poopCount = FindObjectsOfType<DogPoop>().Length;
        poopPercent = (poopCount / 7.0f * 100.0f);

        MiniGameInfoList.instance.NewMinigameInfo("Poop toxicity Levels:", poopPercent);

		startMiniGameTimeStamp = Time.timeSinceLevelLoad;
    }

	/// <summary>
	/// Wandering starts only before "Warn Mom" begins and only when no target or path is set, so a
	/// loaded path is kept.
	/// </summary>
	public override void RoomAwake()
	{
		base.RoomAwake();
		if(QuestManager.instance.GetQuestByName("Warn Mom").CurrState != QuestState.InProgress && QuestManager.instance.GetQuestByName("Warn Mom").CurrState != QuestState.Complete && currTarget == null && thePath == null)
		{
			StartNewWander();
		}
	}

	public override void RoomActivate()
	{
		base.RoomActivate();
		
		// After "Warn Mom" starts, the dog is parked on the house with its path cleared and the
		// pooping pose shown; this relies on OnEnable having found DogHouse.
		if(QuestManager.instance.GetQuestByName("Warn Mom").CurrState == QuestState.InProgress || QuestManager.instance.GetQuestByName("Warn Mom").CurrState == QuestState.Complete)
		{
			PauseWander();
			currState = DogState.SittingOnHouse;
			theTransform.position = dogHouseRenderer.transform.position + new Vector3(0.375f, 0.04f, 0.0f);

			currTarget = null;
			thePath = null;
			currPathIndex = -1;

			theAnimator.SetBool("Pooping", true);
			theAnimator.SetInteger("Direction", 0);
			theRenderer.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			currState = DogState.WalkingAround;
			theAnimator.SetBool("Pooping", false);
			
			// Otherwise the dog is placed at a random point in the zone: the collider centre plus
			// a uniform offset of up to half its size on each axis.
			Vector3 crapZonePos = crapZone.transform.position + (Vector3)crapZone.offset;
			crapZonePos.x += Random.Range(crapZone.size.x * -0.5f, crapZone.size.x * 0.5f);
			crapZonePos.y += Random.Range(crapZone.size.y * -0.5f, crapZone.size.y * 0.5f);
			theTransform.position = crapZonePos;
		}
	}

	/// <summary>
	/// During the quest the base arrival is skipped and Crap starts the next wander. Speed follows
	/// the ramp: 40 s in gives Lerp(0.75, 0.9, 0.5) = 0.825, and because Lerp clamps, the speed
	/// stays at 0.9 after 80 s.
	/// </summary>
	protected override void ArrivedAtDestination()
	{
		Quest theQuest = QuestManager.instance.GetQuestByName("It's A Crappy Job");
		if(theQuest.CurrState == QuestState.InProgress)
		{
            float elapsedTime = Time.timeSinceLevelLoad - startMiniGameTimeStamp;
            speed = Mathf.Lerp(minSpeed, maxSpeed, elapsedTime / speedRampUpTime);
            StartCoroutine(Crap());
		}
		else
		{
            speed = minSpeed;
            base.ArrivedAtDestination();
		}
	}

	/// <summary>
	/// Holds the pooping pose for 2 s and spawns a poop only while the count is above zero. It then
	/// waits between the two wander wait limits before picking a new point.
	/// </summary>
	IEnumerator Crap()
	{
		theAnimator.SetBool("Pooping", true);

		yield return new WaitForSeconds(2.0f);

		if(poopCount > 0)
		{
			SpawnCrap();	
		}

		yield return new WaitForSeconds(Random.Range(minWaitBeforeNextWander, maxWaitBeforeNextWander));

		theAnimator.SetBool("Pooping", false);

		StartNewWander();
	}

	protected override void StartNewWander()
	{
		waitRoutine = null;
        if (crapZone != null)
        {
			Vector3 dest = Vector3.zero;
			// Resamples until the point is at least one unit from the dog's collider centre.
			do
			{
				dest = crapZone.transform.position + (Vector3)crapZone.offset;
				dest.x += Random.Range(crapZone.size.x * -0.5f, crapZone.size.x * 0.5f);
				dest.y += Random.Range(crapZone.size.y * -0.5f, crapZone.size.y * 0.5f);
			}
			while(Vector3.Distance(dest, GetColliderCenterWorldPosition()) < 1.0f);

		    StartPath(dest);
        }
	}

	private void SpawnCrap()
	{
		Vector3 poopPos = GetColliderCenterWorldPosition();
      
        // The sign of the sprite's x scale gives the facing: negative shifts the poop right,
        // positive shifts it left, both slightly down.
        int currDir = (int)Mathf.Sign(theRenderer.transform.localScale.x);
        //poop is behind model
        if (currDir < 0)
        {
            poopPos += new Vector3(0.15f, -0.025f, 0.0f);
        }
        else
        {
            poopPos += new Vector3(-0.15f, -0.025f, 0.0f);
        }

		float oldPoopPercent = poopCount / 7.0f * 100.0f;
        poopCount++;
		poopPercent = (poopCount / 7.0f * 100.0f);

		MiniGameInfoList.instance.SetStatInfo(poopPercent, oldPoopPercent);

		// The copy takes the prefab's name, the dog's parent and the NPC layer, and is initialized
		// before being added to the room's NPC list.
		GameObject newPoop = Instantiate(poopNPCPrefab.gameObject, poopPos, Quaternion.identity);
		newPoop.name = poopNPCPrefab.gameObject.name;
		newPoop.transform.parent = theTransform.parent;
		newPoop.layer = LayerMask.NameToLayer("NPC");
		NPC newPoopNPC = newPoop.GetComponent<NPC>();
		newPoopNPC.Init(currentRoom, false);
		NPCManager.instance.AddNPCToRoom(newPoopNPC, currentRoom.GetRoomName());

        // Example: a count going from 6 to 7 shows 100% and ends the run with the pile-up death
        // screen.
        if (poopCount >= 7)
        {
            Player.instance.KillPlayer("PoopPileUpDeathScreen");
            MiniGameInfoList.instance.RemoveOldMiniGameInfo(2.0f);
        }
	}

	/// <summary>
	/// Stores speed as its position between minSpeed and maxSpeed; 0.825 saves as 0.5.
	/// </summary>
	public override NPCLoadPackage GetLoadPackage()
	{
        float speedPercent = Mathf.InverseLerp(minSpeed, maxSpeed, speed);

		return new DogLoadPackage(wanderRadius, tetherPoint.x,
                                                tetherPoint.y,
                                                minWaitBeforeNextWander,
                                                maxWaitBeforeNextWander, 
                                                poopCount, 
                                                speedPercent
            );
	}

	public override void LoadPackageData(NPCLoadPackage package)
	{
        base.LoadPackageData(package);
        poopCount = ((DogLoadPackage)package).poopCount;

        float speedPercent = ((DogLoadPackage)package).speedPercent;
        speed = Mathf.Lerp(minSpeed, maxSpeed, speedPercent);
        // Backdates the ramp start so the ramp resumes where it was: with speedPercent 0.5 the
        // start is set 40 s before now.
        startMiniGameTimeStamp = Time.timeSinceLevelLoad - speedRampUpTime * speedPercent;

        StartNewWander();
    }

    /// <summary>
    /// Only a collider named Player switches the dog to a dynamic body so physics can separate the
    /// two; wandering pauses meanwhile.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            PauseWander();
            theRigidBody.bodyType = RigidbodyType2D.Dynamic;
        }
        else { return; }
    }

    /// <summary>
    /// Velocity is zeroed before the body returns to kinematic, so no push carries into the resumed
    /// wander.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            theRigidBody.velocity = Vector2.zero;
            theRigidBody.bodyType = RigidbodyType2D.Kinematic;
            ResumeWander();
        }
        else { return; }
    }
}
