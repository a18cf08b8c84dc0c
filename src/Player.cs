/*
 * Drives the player character. A manager calls Init once, then calls UpdatePlayer every frame;
 * UpdatePlayer reads Unity input and moves the Rigidbody2D, sets Animator parameters and advances
 * a small state machine kept in currState. While playerControlled is false, the same input moves
 * the inventory cursor instead, and the menu toggle buttons are checked in both modes. Interaction
 * runs a short circle cast ahead of the facing direction and hands off to NPCs, furniture, doors
 * or draggable objects. The remaining public methods are called from elsewhere to handle deaths
 * and game over, room transitions, vehicles, status effects, equipment skins and scripted scenes,
 * mostly by changing playerControlled, currState and animator flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using FMODUnity;
using DG.Tweening;
using FMOD.Studio;

public class Player : Actor
{
	/// <summary>
	/// UpdatePlayer only writes a movement velocity in Idle, Jump, PushHeavy and Drag. Dead makes
	/// it return right after the shadow copy. Rummage, Drag and InAnimation block the four menu
	/// toggles.
	/// </summary>
	public enum PlayerState
	{
		Idle,
		Defend,
		Dodge,
		Jump,
		Throw,
		Drag,
		Pickup,
		Rummage,
		Climb,
        PushHeavy,
        Dead,
        InAnimation
	}

	/// <summary>
	/// Created in Init. Started by DeathBySquirrel or SquirrelStealAnimation, and stopped and
	/// released by GameOverRoutine or StopSquirrelStealAnimation.
	/// </summary>
	private EventInstance squirrelEating;
	/// <summary>
	/// Assigned in Init, so it stays null until Init has run. UpdatePlayer itself goes through it
	/// for HasStatusEffect.
	/// </summary>
	public static Player instance;
	public ReSkinAnimation reskinAnimation;
	private Tweener alphaTween;
	private Transform spriteTransform;
	private Vector3 spriteRestPosition;

	/// <summary>
	/// Holds one of the labels "Move Left", "Move Right", "Move Up" or "Move Down", written from
	/// button input and compared by the double-tap test.
	/// </summary>
	private string prevMovementDirection;
	/// <summary>
	/// Cleared whenever a direction registers. It is set again only once the stick is back inside
	/// the ±0.25 dead zone, so the release snapshot and its timestamp are taken once per release
	/// rather than every idle frame.
	/// </summary>
	private bool axisOnce;
	/// <summary>
	/// Arms the inventory cursor. It becomes true when the stick is within ±0.8 and false after
	/// each cursor step, so holding the stick past 0.8 moves the cursor only one slot.
	/// </summary>
	private bool axisOnce2;
	/// <summary>
	/// The direction label written by the latest frame with stick or button input.
	/// </summary>
	private string prevAxisDirection;
	/// <summary>
	/// A copy of prevAxisDirection taken when the stick returns to the dead zone; the stick half of
	/// the double-tap test compares against it.
	/// </summary>
	private string newPrevAxisDirection;
	private bool isRunning;
    /// <summary>
    /// Written by a door interaction in CheckIteractions and read by MovePlayerToNewRoom. It keeps
    /// its value until the next door that matches one of the four angles.
    /// </summary>
    public string faceDoor;

	private float jumpHeight; //How high the player is above the ground
	private float jumpVelocity; //How much upwards force the player had when jumping
	private const float playerGravity = -9.8f; //Gravity specifically for jumping

	private AudioListener theListener;

	private SpriteRenderer jumpShadow;
	public SpriteRenderer castShadow;
	private bool interactWithHeldDown;

	/// <summary>
	/// Assigned whenever the interaction cast's first NPC hit is a DragableFurniture, even when
	/// dragging is refused. It is cleared when INTERACT is released.
	/// </summary>
	private DragableFurniture currentDragable;

	/// <summary>
	/// While this is non-null, UpdatePlayer hands its controlled frame to the vehicle, and
	/// GetColliderCenterWorldPosition reports the vehicle's collider centre.
	/// </summary>
	public Vehicle activeVehicle;

    private PlayerState currState = PlayerState.Idle;

    public RuntimeAnimatorController playerController;
    public RuntimeAnimatorController pooMinigameController;
	/// <summary>
	/// Base multiplier for every movement speed. At the default 1.5, walking is 1.5, running is
	/// 3.375, dragging is 0.75 and the dodge burst is 7.5.
	/// </summary>
	public float speed = 1.5f;
    public string speedLevel = "LV0";
    public float coreTemp = 37.0f;
    public int playerStrength = 100;
	/// <summary>
	/// Keeps speed while GetOnVehicle has it set to 0. GetOffVehicle restores it, so each
	/// GetOnVehicle must be followed by GetOffVehicle before the next GetOnVehicle.
	/// </summary>
	private float previousspeed = 1.5f;
	/// <summary>
	/// Starts as Vector3.back. That is none of the four directions UpdateFacing writes, and it
	/// stays until the first non-zero movement.
	/// </summary>
	private Vector3 facing = Vector3.back;
	public bool playerControlled = true;
	/// <summary>
	/// Starting at -1 means timeSinceLevelLoad minus this stamp is at least 1 at level start, which
	/// is above the 0.25 window. No dodge can therefore fire before a direction has actually been
	/// released.
	/// </summary>
	private float prevMoveTimeStamp = -1;
	[SerializeField]
	public bool hasBackpack;
	/// <summary>
	/// True while the drag sound is stopped. It flips each time the drag animation speed crosses
	/// 0.01, so the start and stop calls happen once per crossing instead of every frame.
	/// </summary>
	private bool playOnce = true;

	public bool PlayerControlled {
		get {
			return playerControlled;
		}
		set {
			playerControlled = value;
		}
	}

	public bool IsRunning {
		get {
			return isRunning;
		}
		set {
			isRunning = value;
		}
	}

	/// <summary>
	/// Holds duplicates and mixed subclasses. Type queries below match with "is", so a derived
	/// effect also counts as its base type.
	/// </summary>
	private List<StatusEffect> statusEffects = new List<StatusEffect>();

	//initialize the references in the player script. This needs to be called before the update function because update will reference them but they won't have values until manager.init() is called
	public void Init()
	{
		instance = this;
		theTransform = transform;
		theRigidBody = GetComponent<Rigidbody2D>();
		theCollider = gameObject.GetComponent<BoxCollider2D>();
		// Adds an AudioListener to the player object only when none exists yet, so audio is heard
		// from the player's position.
		theListener = NGUITools.AddMissingComponent<AudioListener>(gameObject);
		reskinAnimation = gameObject.GetComponent<ReSkinAnimation>();
		reskinAnimation.Init();

		//Grab references for the sprites and cached components
		foreach (Transform child in theTransform)
		{
			// Children are matched by exact name. UpdatePlayer dereferences castShadow,
			// theRenderer and theAnimator every frame, so the "Sprite" and "CastShadow" children
			// must exist before it runs.
			if (child.gameObject.name == "Sprite")
			{
				spriteTransform = child;
				spriteRestPosition = child.localPosition;
				theRenderer = child.gameObject.GetComponent<SpriteRenderer>();
				theAnimator = child.gameObject.GetComponentInChildren<Animator>();
			}
			else if (child.gameObject.name == "JumpShadow")
			{
				jumpShadow = child.gameObject.GetComponent<SpriteRenderer>();
				jumpShadow.enabled = false;
			}
			else if (child.gameObject.name == "CastShadow")
			{
				castShadow = child.gameObject.GetComponent<SpriteRenderer>();
				castShadow.enabled = true;
			}
        }

		// Creates the eating sound here but does not start it; only the squirrel death and steal
		// paths start it.
		squirrelEating = RuntimeManager.CreateInstance("event:/Enemies/Squirrel/AttackEating");
	}

    /// <summary>
    /// Each call starts an independent countdown chain, so two calls at once lower strength twice
    /// as fast.
    /// </summary>
    public void DecreaseStrength(float xSeconds, int xdecreaseAmount)
    {
        StartCoroutine(StrengthCountDown(xSeconds, xdecreaseAmount));
    }

    /// <summary>
    /// Strength above 100 drops by 1 every xSeconds until it reaches 100. For example, 103 with
    /// xSeconds 2 reaches 100 after 6 seconds and the chain stops. Strength below 100 is raised to
    /// 100 at once, and exactly 100 ends immediately. Each step starts a fresh coroutine rather
    /// than looping.
    /// </summary>
    IEnumerator StrengthCountDown(float xSeconds, int xdecreaseAmount)
    {
        if (playerStrength > 100)
        {
            yield return new WaitForSeconds(xSeconds);
            playerStrength = playerStrength - 1;
            
            StartCoroutine(StrengthCountDown(xSeconds, xdecreaseAmount));
        }
        else if (playerStrength < 100)
        {
            playerStrength = 100;
            yield break;
        }
    }

	public void UpdatePlayer()
	{
		// Runs before the death check, so the cast shadow keeps mirroring the current animation
		// frame, including death animations.
		castShadow.sprite = theRenderer.sprite;

        //don't do anything if the player is dead
        if (currState == PlayerState.Dead)
        {
            return;
        }

		// When control is off, the else branch below repurposes directional input for the
		// inventory cursor. The menu toggles at the end run in either mode.
		if(playerControlled)
		{
			if (activeVehicle == null) 
			{
				//INVENTORY Key was pressed
                if (Input.GetButtonDown ("INVENTORY") && !theAnimator.GetBool("CarryBabyBro") && currState == PlayerState.Idle && !instance.HasStatusEffect<CarryingPoop>())
                {
					// Opening the inventory is only allowed from Idle, when not carrying the baby
					// and without a CarryingPoop effect. Returning here skips movement and the
					// menu toggles for this frame.
					currState = PlayerState.Rummage;
					theAnimator.SetBool ("Rummage", true);
					soundEmitters [2].Play ();
					InventoryManager.instance.OpenInventory ();
					playerControlled = false;
					return;
				}

				//INTERACT Button Pressed and HELD DOWN
				if(Input.GetButtonDown("INTERACT") && (currState == PlayerState.Idle || currState == PlayerState.PushHeavy))
				{
					// CheckIteractions may start a drag, trigger a door move or open dialog. A
					// door move turns playerControlled off, and the check below then stops the
					// rest of the frame.
					interactWithHeldDown = true;
					CheckIteractions ();

					//Leave this here so we don't short circut out of functions below.
					if (!playerControlled) {
						return;
					}
				}
				//released Interact Button, some of the above interactions need it to be related to this button so it lands here
				else if(Input.GetButtonUp("INTERACT") && theAnimator.runtimeAnimatorController != pooMinigameController)
				{
					// Releasing INTERACT ends a drag. This is skipped while the poo minigame
					// controller is active, so a drag cannot end through this path then.
					interactWithHeldDown = false;
					if(currentDragable != null)
					{
						currState = PlayerState.Idle;
						theAnimator.SetBool ("Drag", false);
						currentDragable.DetatchFromPlayer ();
                        if (currentDragable.soundEmitters.Length > 0)
                        {
                            currentDragable.soundEmitters[0].Stop();
                        }
						currentDragable = null;
					}
				}

				//create a movement Vector for the player
				Vector2 movementVector = new Vector2 (0, 0);
                // Run is held by the button but refused under the poo controller or while carrying
                // the baby. It is also cleared further down on any frame with no movement.
                if (Input.GetButton("RUN") && theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro"))
                {
					isRunning = true;
					theAnimator.SetBool ("Run", isRunning);
				}
				if(Input.GetButtonUp("RUN"))
				{
					isRunning = false;
					theAnimator.SetBool ("Run", isRunning);
				}

				// Each direction adds a unit vector when its button is held or its analog axis is
				// past 0.25. Left plus up gives (-1,1), normalised later to about (-0.707,0.707);
				// left plus right cancel to zero.
				if((Input.GetButton ("HORIZONTAL") && Input.GetAxisRaw ("HORIZONTAL") < 0) || Input.GetAxis("HORIZONTAL") < -0.25f)
				{
					axisOnce = false;
					prevAxisDirection = "Left";
					movementVector += -Vector2.right;
				}
				if((Input.GetButton ("HORIZONTAL") && Input.GetAxisRaw ("HORIZONTAL") > 0) || Input.GetAxis("HORIZONTAL") > 0.25f)
				{
					axisOnce = false;
					prevAxisDirection = "Right";
					movementVector += Vector2.right;
				}
				if((Input.GetButton ("VERTICAL") && Input.GetAxisRaw ("VERTICAL") > 0) || Input.GetAxis("VERTICAL") > 0.25f)
				{
					axisOnce = false;
					prevAxisDirection = "Up";
					movementVector += Vector2.up;
				}
				if((Input.GetButton ("VERTICAL") && Input.GetAxisRaw ("VERTICAL") < 0) || Input.GetAxis("VERTICAL") < -0.25f)
				{
					axisOnce = false;
					prevAxisDirection = "Down";
					movementVector += -Vector2.up;
				}

				//JUMP is pressed
				if (currState == PlayerState.Idle && jumpVelocity == 0 && Input.GetButtonDown ("JUMP/ACTION") && theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro"))
                {
					//add a lttle boost to the initial jump
					jumpVelocity = 2.5f;
                    // Only allowed from Idle with jumpVelocity at 0, so a second jump cannot start
                    // mid-air. The arc itself is integrated further down.
                    theAnimator.SetBool("PushHeavy", false);
					theAnimator.SetBool("Jump",true);
					RuntimeManager.PlayOneShot ("event:/Player/Jump", transform.position);

					currState = PlayerState.Jump;
					jumpShadow.enabled = true;
				}

				//THROW button is pressed while Idle
				if (currState == PlayerState.Idle && Input.GetButton("THROW ITEM")) {
					// An empty selected slot returns from UpdatePlayer entirely, skipping the rest
					// of this frame's movement and the menu toggles.
					if (InventoryManager.instance.GetItemsHeld () [InventoryManager.instance.GetCurrentSelectedIndex ()].theItem == null) {
						return;
					}

					if (InventoryManager.instance.GetItemsHeld () [InventoryManager.instance.GetCurrentSelectedIndex ()].theItem.GetIsThrowable ()) {
						currState = PlayerState.Throw;
						theAnimator.SetBool ("Throw", true);
					}
				}

				//While player is charging throw
				if (currState == PlayerState.Throw) {
					// Adds 0.025 to the meter on every UpdatePlayer call while charging. Release
					// starts PlayerThrowItem, which reads the meter after a 0.1 second wait, and
					// puts the state back to Idle at once.
					ThrowMeterScript.instance.FillUpMeter (0.025f);

					if (Input.GetButtonUp ("THROW ITEM")) {
						theAnimator.SetBool ("Throw", false);
						StartCoroutine (PlayerThrowItem ());	//throw item waiting for animation to finish 
						currState = PlayerState.Idle;
					}
				}
                
				//Defend Key is pressed
				if(currState == PlayerState.Idle && Input.GetButton("DEFEND") && theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro"))
				{
					// Defend is entered while DEFEND is held from Idle and left when the button is
					// released. The dodge below can only start from this state.
					currState = PlayerState.Defend;
					theAnimator.SetBool ("Defend", true);
					RuntimeManager.PlayOneShot("event:/Player/Defend", new Vector3(0f, 0f, 0f));
				}
				else if(currState == PlayerState.Defend && Input.GetButtonUp("DEFEND"))
				{
					currState = PlayerState.Idle;
					theAnimator.SetBool ("Defend", false);
				}
                
                //push heavy is only change when the player is pusinging
				movementVector.Normalize (); //Normalize speed, diagonals are same speed now.
				if(movementVector == Vector2.zero && currState == PlayerState.PushHeavy)
				{
					theAnimator.SetBool ("PushHeavy", false);
				}
                else if (movementVector != Vector2.zero && currState == PlayerState.PushHeavy)
                {
                    theAnimator.SetBool("PushHeavy", true);
                }

				// No net movement here also ends running, so the next step needs RUN held again.
				if(movementVector == Vector2.zero)
				{
					isRunning = false;

					//other states here
					if(!axisOnce)
					{
						// Fires once per release: when both axes come back inside ±0.25, it
						// snapshots the last stick direction and stamps the time for the
						// double-tap window.
						if(Input.GetAxis("HORIZONTAL") >= -0.25f && Input.GetAxis("HORIZONTAL") <= 0.25f &&
							Input.GetAxis("VERTICAL") >= -0.25f && Input.GetAxis("VERTICAL") <= 0.25f)
						{
							newPrevAxisDirection = prevAxisDirection;
							prevMoveTimeStamp = Time.timeSinceLevelLoad;
							axisOnce = true;
						}
					}

					// The double-tap test below compares against these same labels.
					if(Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0) {
						// These branches only see held buttons whose direction was cancelled out,
						// because a lone held button would have made movementVector non-zero.
						prevMovementDirection = "Move Down";
						prevMoveTimeStamp = Time.timeSinceLevelLoad;
					} else if(Input.GetButton("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0) {
						prevMovementDirection = "Move Up";
						prevMoveTimeStamp = Time.timeSinceLevelLoad;
					} else if(Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0) {
						prevMovementDirection = "Move Left";
						prevMoveTimeStamp = Time.timeSinceLevelLoad;
					} else if(Input.GetButton("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0) {
						prevMovementDirection = "Move Right";
						prevMoveTimeStamp = Time.timeSinceLevelLoad;
					}
				}
				else {
					// The dodge window is 0.25 seconds from the last stamp. For example, a release
					// at 10.00 followed by a press at 10.20 gives 0.20, which counts; a press at
					// 10.30 does not.
					if(Time.timeSinceLevelLoad - prevMoveTimeStamp <= 0.25f) {
						//a second press of a button, or a second push of the stick, in the same direction
						if((Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0 && prevMovementDirection == "Move Left") ||
							(Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0 && prevMovementDirection == "Move Right") ||
							(Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0 && prevMovementDirection == "Move Up") ||
							(Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0 && prevMovementDirection == "Move Down") ||
							(Input.GetAxis("HORIZONTAL") < -0.25f && newPrevAxisDirection == "Left") ||
							(Input.GetAxis("HORIZONTAL") > 0.25f && newPrevAxisDirection == "Right") ||
							(Input.GetAxis("VERTICAL") > 0.25f && newPrevAxisDirection == "Up") ||
							(Input.GetAxis("VERTICAL") < -0.25f && newPrevAxisDirection == "Down"))
						{
							// A dodge needs Defend to be held and the minigame and baby
							// restrictions to be off. Its velocity of speed times 5 persists
							// because no branch below writes velocity in the Dodge state, and
							// ResetDodge ends it after 0.5 seconds.
							if(theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro") && currState == PlayerState.Defend)
							{
								currState = PlayerState.Dodge;
								theAnimator.SetBool ("Defend", false);
								theAnimator.SetTrigger ("Dodge");
								RuntimeManager.PlayOneShot ("event:/Player/Dodge", transform.position);
								theRigidBody.velocity = movementVector * speed * 5f;
								Invoke ("ResetDodge", 0.5f);
							}
						}
					}
				}

				// Called even with a zero vector; in that case UpdateFacing keeps the previous
				// facing.
				UpdateFacing (movementVector);
				if(currState == PlayerState.Idle || currState == PlayerState.Jump || currState == PlayerState.PushHeavy)
				{
					//update based on any current air stuff
					float currentSpeed = (isRunning ? 1.5f + 0.75f : 1.0f + 0.0f) * speed;

					theAnimator.SetBool ("Run", isRunning);
					theAnimator.SetFloat ("Speed", currentSpeed * movementVector.magnitude);
					theAnimator.SetFloat ("xVel", currentSpeed * movementVector.x);
					theAnimator.SetFloat ("yVel", currentSpeed * movementVector.y);

					theRigidBody.velocity = movementVector * currentSpeed;

					//Code for Jumping 
					if (jumpVelocity != 0) {
						//Assume this is called at a fixed rate unaffected by any lag
						jumpHeight += jumpVelocity * Time.deltaTime;//Apply jump velocity to the player's height off the ground

						//Apply gravity
						jumpVelocity += playerGravity * Time.deltaTime;
					
						//if the player was moving in a downwards direction, and the player's height is less than 0, 
						if (jumpVelocity < 0 && jumpHeight <= 0) {
							// Landing needs both a falling velocity and a height at or below zero,
							// so the first frame, where height is still near zero but velocity is
							// positive, does not count as a landing.
							currState = PlayerState.Idle;
							theAnimator.SetBool ("Jump", false);
							jumpHeight = 0;
							jumpVelocity = 0;
							jumpShadow.enabled = false;
						}
						//Update the shadow and the sprite to reflect the jump.
						jumpShadow.color = new Color (1f, 1f, 1f, Mathf.Lerp (1.0f, 0.5f, jumpHeight / 0.333f));
						// Mathf.Lerp and Vector3.Lerp clamp t to 0..1, so 0.333 is the height of
						// full effect. At the 0.319 peak the shadow alpha is about 0.52 and its
						// scale about 0.76.
						jumpShadow.transform.localScale = Vector3.Lerp (Vector3.one, Vector3.one * 0.75f, jumpHeight / 0.333f);

						castShadow.transform.localPosition = Vector3.Lerp (new Vector3 (0, -0.5f, 0), new Vector3 (0, -0.8f, 0), jumpHeight / 0.333f);

						// Lifts only the sprite child. The body and collider stay on the ground
						// while jumping.
						spriteTransform.localPosition = spriteRestPosition + new Vector3 (0, jumpHeight, 0);
					}
				}
                
				else if(currState == PlayerState.Drag)
				{
					// Dragging moves at half speed, 0.75 at the default speed, and never runs.
					float currentSpeed = 0.5f * speed;
					Vector3 playerToDragableVector = (currentDragable.GetColliderCenterWorldPosition() - GetColliderCenterWorldPosition()).normalized;
					theAnimator.SetBool ("Run", false);
					theAnimator.SetFloat ("Speed", currentSpeed * movementVector.magnitude);
					// The animator direction comes from the player-to-object vector rather than
					// from the input, so the player keeps facing the object while pulling away
					// from it.
					theAnimator.SetFloat ("xVel", currentSpeed * playerToDragableVector.x);
					theAnimator.SetFloat ("yVel", currentSpeed * playerToDragableVector.y);

					theRigidBody.velocity = movementVector * currentSpeed;

					// The left flip is done here because UpdateFacing skips flipping in the Drag
					// state.
					if (theAnimator.GetFloat ("xVel") < -0.05f) {
						//player sprite is flipped to face left(in real life sprites will be drawn seperatly)
						spriteTransform.localScale = new Vector3(-1, 1, 1);
						castShadow.transform.localScale = new Vector3 (-1, -1, 1);
					}

                    // Starts the drag sounds once motion begins and stops the object's looping
                    // emitter once the animation speed drops below 0.01.
                    if (theAnimator.GetFloat("Speed") > 0.01f  && playOnce)
                    {
                        playOnce = false;
                        RuntimeManager.PlayOneShot("event:/Player/DragItem", currentDragable.transform.position);
                        if (currentDragable.soundEmitters.Length > 0)
                        {
                            currentDragable.soundEmitters[0].Play();
                        }
                    }
                    else if (theAnimator.GetFloat("Speed") < 0.01f && playOnce == false)
                    {
                        playOnce = true;
                        if (currentDragable.soundEmitters.Length > 0)
                        {
                            currentDragable.soundEmitters[0].Stop();
                        }
                    }
				}
			}
			else 
			{
				// While in a vehicle, the player's own movement, jump, throw and defend handling
				// is skipped entirely.
				activeVehicle.UpdateVehicle ();
			}
		}
		else
		{
            //don't overwrite a fading sequence you may have started before calling this function
            if (!WorldManager.instance.transitioning)
            {
                // Clears movement animation so the player stands still, unless a room transition
                // is running.
                theAnimator.SetBool("Run", false);
                theAnimator.SetFloat("Speed", 0);
                theAnimator.SetFloat("xVel", 0);
                theAnimator.SetFloat("yVel", 0);
            }

			//if the inventory is open, and the player's movement is NOT controlled, use movment as inventory cursor movement
			if(InventoryManager.instance.isInvOpen())
			{
				//create a movement Vector for the player
				if(!axisOnce2)
				{
					// Re-arms the cursor only after the stick has come back within ±0.8 on both
					// axes.
					if(Input.GetAxis("HORIZONTAL") >= -0.8f && Input.GetAxis("HORIZONTAL") <= 0.8f &&
						Input.GetAxis("VERTICAL") >= -0.8f && Input.GetAxis("VERTICAL") <= 0.8f)
					{
						axisOnce2 = true;
					}
				}

				// For example, pushing the stick to -0.9 steps the cursor left once. It cannot
				// step again until the stick returns inside ±0.8, while a button press steps on
				// every press.
				if((Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0) || (Input.GetAxis("HORIZONTAL") < -0.8f && axisOnce2))
				{
					axisOnce2 = false;
					InventoryManager.instance.MoveInventoryCursor("left");
				}
				if((Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0) || (Input.GetAxis("HORIZONTAL") > 0.8f && axisOnce2))
				{
					axisOnce2 = false;
					InventoryManager.instance.MoveInventoryCursor("right");
				}
				if((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0) || (Input.GetAxis("VERTICAL") > 0.8f && axisOnce2))
				{
					axisOnce2 = false;
					InventoryManager.instance.MoveInventoryCursor("up");
				}
				if((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0) || (Input.GetAxis("VERTICAL") < -0.8f && axisOnce2))
				{
					axisOnce2 = false;
					InventoryManager.instance.MoveInventoryCursor("down");
				}

				//when inventory key is pressed while inv is open, close the inventory
				if(Input.GetButtonDown("INVENTORY"))
				{
					// Closing by the same key restores Idle and control, and returns so that input
					// from this frame does not also move the player.
					currState = PlayerState.Idle;
					theAnimator.SetBool ("Rummage", false);
					InventoryManager.instance.CloseInventory();
					playerControlled = true;
					axisOnce2 = false;
					return;
				}
	            
				// The first release picks the selected slot's object as the first combine item,
				// and the next release combines with the slot then selected.
				if(Input.GetButtonUp("COMBINE ITEM"))
				{
					if(!InventoryManager.instance.GetIsCombining())
						InventoryManager.instance.SelectItemForCombine(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theSprite.transform.parent.transform);
					else
						InventoryManager.instance.CombineTwoItems(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theSprite.transform.parent.transform);
				}

				if(Input.GetButtonDown("EQUIP ITEM"))
				{
					// An empty selected slot returns from UpdatePlayer, skipping the menu toggles
					// this frame.
					if(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem == null)
					{
						return;
					}

					if(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem.GetIsEquipable())
					{
						// GetIsEquipable is checked just above before this cast to EquipableItem.
						EquipableItem newEquip = (EquipableItem)InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem;
						InventoryManager.instance.EquipNewItem(newEquip);
					}
				}

				if(Input.GetButtonDown("USE ITEM"))
				{
					if(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem == null)
					{
						return;
					}

					if(InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem.GetIsUseable())
					{
						InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem.Use();
					}
				}
			}
		}

		//Start Screen Stuff
		if(Input.GetButtonDown("OPTIONS SCREEN") && !ControlsScreen.instance.IsMenuOpen && !QuestScreen.instance.IsMenuOpen && !QuitGameScreen.instance.IsMenuOpen && 
			currState != PlayerState.Rummage && currState != PlayerState.Drag && currState != PlayerState.InAnimation && QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete && QuestManager.instance.GetQuestByName("It's A Crappy Job").CurrState != QuestState.InProgress)
		{
			// All four screen toggles share the same rules. Each refuses while any of the other
			// three screens is open, during Rummage, Drag or InAnimation, before "Wake Up" is
			// complete, or while "It's A Crappy Job" is in progress. Opening pauses meds
			// decreasing and takes control away; closing reverses both.
			if(!StatusScreenManager.instance.isMenuOpen())
            {
				StatusScreenManager.instance.OpenMenu();
				PersistantStatsManager.instance.isMedsDecreasing = false;
				playerControlled = false;
			}
			else
			{
				StatusScreenManager.instance.CloseMenu();
				PersistantStatsManager.instance.isMedsDecreasing = true;
				playerControlled = true;
			}
		}
		// The quest log uses the same gate and the same meds and control handling as the status
		// screen.
		if (Input.GetButtonDown ("QUEST LOG") && !StatusScreenManager.instance.isMenuOpen () && !ControlsScreen.instance.IsMenuOpen && !QuitGameScreen.instance.IsMenuOpen && 
			currState != PlayerState.Rummage && currState != PlayerState.Drag && currState != PlayerState.InAnimation && QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete && QuestManager.instance.GetQuestByName("It's A Crappy Job").CurrState != QuestState.InProgress) 
		{
			if (!QuestScreen.instance.IsMenuOpen) 
			{
				QuestScreen.instance.OpenMenu ();
				PersistantStatsManager.instance.isMedsDecreasing = false;
				playerControlled = false;
			} 
			else 
			{
				QuestScreen.instance.CloseMenu ();
				PersistantStatsManager.instance.isMedsDecreasing = true;
				playerControlled = true;
			}
		}
		// The controls screen uses the same gate and the same meds and control handling.
		if(Input.GetButtonDown("CONTROLS") && !StatusScreenManager.instance.isMenuOpen() && !QuestScreen.instance.IsMenuOpen && !QuitGameScreen.instance.IsMenuOpen && 
			currState != PlayerState.Rummage && currState != PlayerState.Drag && currState != PlayerState.InAnimation && QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete && QuestManager.instance.GetQuestByName("It's A Crappy Job").CurrState != QuestState.InProgress)
		{
			if(!ControlsScreen.instance.IsMenuOpen)
            {
				ControlsScreen.instance.OpenMenu();
				PersistantStatsManager.instance.isMedsDecreasing = false;
				playerControlled = false;
			}
			else
			{
				ControlsScreen.instance.CloseMenu();
				PersistantStatsManager.instance.isMedsDecreasing = true;
				playerControlled = true;
			}
		}
		// The quit screen uses the same gate but leaves meds decreasing untouched.
		if(Input.GetButtonDown("QUIT GAME") && !StatusScreenManager.instance.isMenuOpen() && !QuestScreen.instance.IsMenuOpen && !ControlsScreen.instance.IsMenuOpen &&
			currState != PlayerState.Rummage && currState != PlayerState.Drag && currState != PlayerState.InAnimation && QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete && QuestManager.instance.GetQuestByName("It's A Crappy Job").CurrState != QuestState.InProgress)
		{
			if(!QuitGameScreen.instance.IsMenuOpen)
            {
				QuitGameScreen.instance.OpenMenu();
				playerControlled = false;
			} 
			else
			{
				QuitGameScreen.instance.CloseMenu();
				playerControlled = true;
			}
		}
	}

	//this set the animator facing ints to what our 4 directional movemnt system expects.
	//0=right, 1=up, 2=left, 3=down
	public Vector3 GetFacing()
	{
		return facing;
	}
	/// <summary>
	/// Vertical input wins over horizontal, so a diagonal (0.7,0.7) faces up with Direction 1. Only
	/// the four directions are ever written.
	/// </summary>
	public void UpdateFacing(Vector2 movementVector)
	{
		if(movementVector.y < 0)
		{
			facing = -Vector2.up;
			theAnimator.SetInteger ("Direction", 3);
		}
		else if(movementVector.y > 0)
		{
			facing = Vector2.up;
			theAnimator.SetInteger ("Direction", 1);
		}
		else if(movementVector.x > 0)
		{
			facing = Vector2.right;
			theAnimator.SetInteger ("Direction", 0);
		}
		else if(movementVector.x < 0)
		{
			facing = -Vector2.right;
			theAnimator.SetInteger ("Direction", 2);
		}

		//player sprite is flipped to face left(in real life sprites will be drawn seperatly)
		if(currState != PlayerState.Drag)
		{
			// Only facing left mirrors the sprite. The cast shadow always keeps y at -1, as it is
			// drawn flipped vertically.
			if(facing == -Vector3.right)
			{
				spriteTransform.localScale = new Vector3(-1, 1, 1);
				castShadow.transform.localScale = new Vector3 (-1, -1, 1);
			}
			else
			{
				spriteTransform.localScale = Vector3.one;
				castShadow.transform.localScale = new Vector3 (1, -1, 1);
			}
		}
	}

	/// <summary>
	/// Applies the same direction mapping as UpdateFacing but also sets Speed to 1, so a walk
	/// animation plays during scripted moves, and it flips the sprite even during a drag.
	/// </summary>
	public void ForceFacing(Vector2 direction)
	{
		if(direction.y < 0)
		{
			facing = -Vector2.up;
			theAnimator.SetInteger ("Direction", 3);
		}
		else if (direction.y > 0)
		{
			facing = Vector2.up;
			theAnimator.SetInteger ("Direction", 1);
		}
		else if(direction.x > 0)
		{
			facing = Vector2.right;
			theAnimator.SetInteger ("Direction", 0);
		}
		else if (direction.x < 0)
		{
			facing = -Vector2.right;
			theAnimator.SetInteger ("Direction", 2);
		}

		theAnimator.SetFloat ("Speed", 1);

		//player sprite is flipped to face left(in real life sprites will be drawn seperatly)
		if(facing == -Vector3.right)
		{
			spriteTransform.localScale = new Vector3(-1, 1, 1);
			castShadow.transform.localScale = new Vector3 (-1, -1, 1);
		}
		else
		{
			spriteTransform.localScale = Vector3.one;
			castShadow.transform.localScale = new Vector3 (1, -1, 1);
		}
	}

	//do a linecast(or circlecast) to see if we can interact with an object in the world, call its interact function if we can
	private void CheckIteractions()
	{
		// The cast starts at the collider centre, nudged 0.01 along facing, and sweeps a 0.25
		// radius circle a further 0.25 over the Interactable and NPC layers only.
		const float COLCHECKDIST = 0.25f;
		//create an array of RaycaseHits that stores hits from our ray cast
		RaycastHit2D[] theHits;

		//We do a circle cast in the direction the player is facing starting from the player's center
        theHits = Physics2D.CircleCastAll(theTransform.position + (Vector3)theCollider.offset + facing * 0.01f, COLCHECKDIST, facing, COLCHECKDIST, LayerMask.GetMask("Interactable", "NPC"));

        //store a list of each possible type of object we can collide with
        List<NPC> NPCHits = new List<NPC>();
        List<Furniture> FurnitureHits = new List<Furniture>();

        //ID what type of object the ray hit
        foreach(RaycastHit2D theHit in theHits)
        {
            // A hit with an NPC component goes to the NPC list even if it also has Furniture, so
            // NPC handling always takes priority.
            if(theHit.collider != null)
            {
                NPC hitNPC = theHit.collider.gameObject.GetComponent<NPC>();
                Furniture hitFurniture = theHit.collider.gameObject.GetComponent<Furniture>();

                //if we hit an NPC add it to the NPC list
                if(hitNPC != null)
                {
                    NPCHits.Add(hitNPC);
                }
                //if the ray hit a Furniture add it to the Furniture list
                else if(hitFurniture != null)
                {
                    FurnitureHits.Add(hitFurniture);
                }
                //if its something different, just debug log to catch this case
                else
                {
                    Debug.Log("theHit is something else: " + theHit.collider.gameObject.name);
                }
            }
        }


		//We must NOT be currently in a dialog to create a new dialog.
		if(!DialogManager.instance.isDialogBeingShown)
		{
			//make sure our ray hit SOMETHING
			if(FurnitureHits.Count > 0 || NPCHits.Count > 0)
			{
                if (NPCHits.Count > 0)
                {
                    // Only the first NPC entry is used; any others from the same cast are ignored.
                    if(!(NPCHits[0] is DragableFurniture))
                    {
                        // Ordinary NPC interaction is refused under the poo controller or while
                        // carrying the baby.
                        if (theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro"))
                        {
                            NPCHits[0].InteractWith();
                        }

                        //special case for shovel picking up poop -> initiate a different minigame
                        if (NPCHits[0] is DogPoop && theAnimator.runtimeAnimatorController == pooMinigameController && InventoryManager.instance.GetCurrentlySelectedItem().GetName() == "Shovel")
                        {
                            NPCHits[0].InteractWith();
                            theAnimator.SetTrigger("ShovelInteractWith");
                            RuntimeManager.PlayOneShot("event:/Player/Pickup", transform.position);
                        }
                        else if (!(NPCHits[0] is PathingNPC) && !(NPCHits[0] is TriggerZoneNPC))
                        {
                            // Pathing and trigger zone NPCs get no pickup animation.
                            theAnimator.SetTrigger("Pickup");
                        }
                    } 
                    else if(NPCHits[0] is DragableFurniture)
                    {
						// Assigned before the drag checks, so a refused drag still leaves it set
						// until INTERACT is released.
						currentDragable = (DragableFurniture)NPCHits [0];

						// The attach call is given the current player-to-object distance so the
						// object can keep that gap while following.
						if (currentDragable.CanDrag () && theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro") && GetPlayerState() != PlayerState.PushHeavy) {
							theAnimator.SetBool ("Drag", true);
							currState = PlayerState.Drag;
							Vector2 playerToDragableVector = currentDragable.GetColliderCenterWorldPosition () - GetColliderCenterWorldPosition ();
							currentDragable.AttatchToPlayer (theRigidBody, theCollider.offset, playerToDragableVector.magnitude);
						}
                        else if (NPCHits[0] is CompostBin && theAnimator.runtimeAnimatorController == pooMinigameController && InventoryManager.instance.GetCurrentlySelectedItem().GetName() == "Shovel")
                        {
                            NPCHits[0].InteractWith();
                        }
						else {
							// Covers both an object that cannot be dragged and a drag refused by
							// the minigame, baby or PushHeavy conditions.
							currentDragable.CantDragAction ();
						}
                    }
                }
                else if (FurnitureHits.Count > 0)
                {
                    //handle every case except doors or when in poop minigame
                    if (!(FurnitureHits[0] is Door) && theAnimator.runtimeAnimatorController != pooMinigameController && !theAnimator.GetBool("CarryBabyBro"))
                    {
                        // Plain furniture is used only outside the poo minigame and when not
                        // carrying the baby.
                        FurnitureHits[0].InteractWith();
                    }
                    //handle entering a door - face the door differently based on door rotation
                    else if (FurnitureHits[0] is Door && theAnimator.runtimeAnimatorController != pooMinigameController)
                    {
                        // Door rotation 0 walks up, 90 left, 180 down and 270 right. Any other
                        // angle leaves faceDoor as it was.
                        if (Mathf.Approximately(FurnitureHits[0].GetTransform().localEulerAngles.z, 0f))
                        {
                            faceDoor = "WalkUp";
                        }
                        else if (Mathf.Approximately(FurnitureHits[0].GetTransform().localEulerAngles.z, 90f))
                        {
                            faceDoor = "WalkLeft";
                        }
                        else if (Mathf.Approximately(FurnitureHits[0].GetTransform().localEulerAngles.z, 180f))
                        {
                            faceDoor = "WalkDown";
                        }
                        else if (Mathf.Approximately(FurnitureHits[0].GetTransform().localEulerAngles.z, 270f))
                        {
                            faceDoor = "WalkRight";
                        }

                        FurnitureHits[0].InteractWith();
                    }
                    //Special case for putting down baby bro
                    else if (FurnitureHits[0] is Crib && theAnimator.GetBool("CarryBabyBro"))
                    {
                        // Reached for a Crib only while carrying the baby, because the first
                        // condition fails on CarryBabyBro and the door condition fails on type.
                        FurnitureHits[0].InteractWith();
                    }

                    // plan interaction animation(except for in climbable areas)
                    if(!theAnimator.GetBool("Climb") && !theAnimator.GetBool("CarryBabyBro"))
						theAnimator.SetTrigger ("InteractWith");
                }
			}
		}
	}

    //this function is called by NPC end interactions for NPC interactions where the NPC moves the player. moveDelay is the initial delay time before the move starts(in seconds)
    public void MovePlayerToNewRoom(Vector3 newPositon, float moveTime, float moveDelay)
    {
        //cancel all player control
        playerControlled = false;

		// A null faceDoor skips forcing, and the player keeps its current facing.
		if(faceDoor != null)
		{
			if (faceDoor == "WalkUp")
				ForceFacing (new Vector2 (0.0f, 1.0f));
			else if (faceDoor == "WalkDown")
				ForceFacing (new Vector2 (0.0f, -1.0f));
			else if (faceDoor == "WalkLeft")
				ForceFacing (new Vector2 (-1.0f, 0.0f));
			else if (faceDoor == "WalkRight")
				ForceFacing (new Vector2 (1.0f, 0.0f));
		}

		theRigidBody.velocity = Vector2.zero;
		isRunning = false;
		theAnimator.SetBool ("Run", false);

		// Kinematic so that physics does not fight the tween while it moves the transform.
		theRigidBody.isKinematic = true;

        // OnStart fires after moveDelay, so the walk delta is measured from where the player is
        // when the move actually begins. The move is linear over moveTime.
        theTransform.DOMove(newPositon, moveTime)
            .SetDelay(moveDelay).SetEase(Ease.Linear).OnStart(() => RoomTransitionStart(newPositon - theTransform.position, moveTime)).OnComplete(RoomTransitionComplete);

    }

	private void RoomTransitionStart(Vector3 walkDelta, float moveTime)
	{
		// For example, a delta of (0,2,0) over 1 second gives Speed 2 and yVel 2, matching the
		// tween's constant speed.
		theAnimator.SetFloat ("Speed", walkDelta.magnitude / moveTime);
		theAnimator.SetFloat ("xVel", walkDelta.x / moveTime);
		theAnimator.SetFloat ("yVel", walkDelta.y / moveTime);
	}

    private void RoomTransitionComplete()
    {
        //was causing bugs with player climbing through closets and the death animation.
		if (theAnimator.GetBool ("Climb")) {
			// A room transition out of a climb must end with Climb cleared before control returns.
			theAnimator.SetBool ("Climb", false);
		}

        playerControlled = true;
        theRigidBody.isKinematic = false;

        // Called last, after control and physics are restored here.
        WorldManager.instance.RoomTransitionComplete();
    }

    public BoxCollider2D GetBoxCollider()
    {
        // The cast to BoxCollider2D relies on Init having stored a BoxCollider2D.
        return (BoxCollider2D)theCollider;
    }

    public void FadeAlpha(float newAlpha, float delay, float animationTime)
    {
        StartCoroutine(DoFade(newAlpha, delay, animationTime));
    }

    private IEnumerator DoFade(float newAlpha, float delay, float animationTime)
    {
        yield return new WaitForSeconds(delay);
        if(alphaTween!= null)
        {
            alphaTween.Kill();
        }

        yield return null;
    }

    public Vector3 GetWorldPosition()
    {
        return theTransform.position;
    }

	public Vector3 GetColliderCenterWorldPosition()
	{
        // While in a vehicle, positions used for dragging and throwing come from the vehicle.
        if(activeVehicle!=null)
        {
            return activeVehicle.GetColliderCenterWorldPosition();
        }
        else
        {
            return theTransform.position + (Vector3)theCollider.offset;
        }
	}

    //coroutine sleeps for animation and blasts the object
    IEnumerator PlayerThrowItem()
    {
        // Checks the selected slot again because this runs after the button release; an empty slot
        // ends the throw.
        if (InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem == null)
        {
            yield break;
        }

        if (InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem.GetIsThrowable())
        {

			// The throw sound plays before the 0.1 second wait, and the item spawns after it.
			RuntimeManager.PlayOneShot ("event:/Player/Throw", transform.position);

            // Yield here make the animation look better, 0.1f is good time for this
			yield return new WaitForSeconds(0.1f);

            //get throw power
			float power = ThrowMeterScript.instance.GetMeterFillAmount() * (10f * (instance.playerStrength * 0.01f)); // Shouldn't have a static multiplier based on the arms sizes/strength
			// The power was read just before this reset. It is the meter fill times 10 times
			// strength over 100; for example a fill of 0.5 at strength 100 gives 5, and at
			// strength 150 gives 7.5.
			ThrowMeterScript.instance.ResetMeter();

			//create the thrown item's npc
			ItemNPC newItem = NPCManager.instance.CreateItemNPC (InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theSprite.name, WorldManager.instance.GetActiveZone().GetActiveRoom());
			// The item starts at the player's position. Facing down moves it 0.35 down. Facing any
			// direction other than up or down moves it 0.35 along facing and then 0.15 down so it
			// does not overlap the player. Facing up adds no offset.
			newItem.GetTransform().position = this.theTransform.position;

			//facing south: push the item a bit away from the player
			if (facing == Vector3.down)
			{
                //pushes the item nearby
				newItem.transform.Translate(facing * (0.35f));
			}
			//facing left or right
			else if (facing != Vector3.up && facing != Vector3.down)
			{
                //moves the item a bit towards the direction the player is facing
				newItem.transform.Translate(facing * (0.35f));

                //lowers the item a bit, to make it not touch the player
				newItem.transform.position = newItem.transform.position + new Vector3(0, -0.15f, 0);
			}

			//apply 2d physics velocity to the item
			newItem.ThrowItemWithVelocity(power, facing, theTransform.position.y - GetColliderCenterWorldPosition().y);

			//remove the item from the player's inventory
			InventoryManager.instance.RemoveItem (InventoryManager.instance.GetItemsHeld()[InventoryManager.instance.GetCurrentSelectedIndex()].theItem, InventoryManager.instance.GetCurrentSelectedIndex());

            // Wait a little before allowing player to move again (Sleep was too long)
			yield return new WaitForSeconds (0.2f);
		}
		// The selected slot's item is removed only on the throwable path, after its velocity has
		// been applied.
		yield return null;
    }
    
	private void ResetThrow()
	{
		
	}

    /// <summary>
    /// After a dodge, control falls back to Defend if DEFEND is still held, otherwise to Idle. A
    /// death during the dodge is left alone.
    /// </summary>
    private void ResetDodge()
    {
        if(currState != PlayerState.Dead)
        {
            if (Input.GetButton ("DEFEND")) {
                currState = PlayerState.Defend;
                theAnimator.SetBool ("Defend", true);
                RuntimeManager.PlayOneShot ("event:/Player/Defend", new Vector3 (0f, 0f, 0f));
            } else {
                currState = PlayerState.Idle;
            }
        }
    }

    ////////////////////////////////////////////////////////////
    //Public Accessors and Callbacks
    ////////////////////////////////////////////////////////////
    public PlayerState GetPlayerState()
    {
        return currState;
    }

    /// <summary>
    /// Each death entry point returns at once if already Dead, so a second cause cannot restart the
    /// game-over routine.
    /// </summary>
    public void KillPlayer(string gameOverScreen)
    {
        if (currState == PlayerState.Dead)
        {
            return;
        }

        currState = PlayerState.Dead;
        DialogManager.instance.FinishDialog();
        InventoryManager.instance.CloseInventory();
        
        if(theAnimator.runtimeAnimatorController == playerController)
        {
            theAnimator.SetBool("Defend", false);
            theAnimator.SetBool("Drag", false);
            theAnimator.SetBool("Rummage", false);
            // The poop pile death screen skips the Dead animation flag. The other flags are only
            // touched when the default controller is active.
            if(gameOverScreen != "PoopPileUpDeathScreen")
                theAnimator.SetBool("Dead", true);
        }

        // The game-over screen appears after 1 second plus the 1 second fade, 2 seconds in all.
        StartCoroutine(GameOverRoutine(gameOverScreen, 1.0f));
    }

    /// <summary>
    /// This death starts the looping eating sound and waits 5 seconds before fading, so the screen
    /// shows after 6 seconds.
    /// </summary>
    public void DeathBySquirrel(string gameOverScreen)
    {
        if (currState == PlayerState.Dead)
        {
            return;
        }

        currState = PlayerState.Dead;
        DialogManager.instance.FinishDialog();
        InventoryManager.instance.CloseInventory();

        // Resets the sprite offset so any jump height in progress does not stay on the death pose.
        spriteTransform.localPosition = Vector3.zero;
        theAnimator.SetBool("Defend", false);
        theAnimator.SetBool("Drag", false);
        theAnimator.SetBool("Rummage", false);
        theAnimator.SetBool("DeathBySquirrel", true);
        RuntimeManager.PlayOneShot("event:/Player/HitBySquirrel", transform.position);
		squirrelEating.start ();

        StartCoroutine(GameOverRoutine(gameOverScreen, 5.0f));
    }

    public void DeathByLaziness(string gameOverScreen)
    {
        if (currState == PlayerState.Dead)
        {
            return;
        }

        currState = PlayerState.Dead;
        DialogManager.instance.FinishDialog();
        InventoryManager.instance.CloseInventory();

        spriteTransform.localPosition = Vector3.zero;
        theAnimator.SetBool("Defend", false);
        theAnimator.SetBool("Drag", false);
        theAnimator.SetBool("Rummage", false);

        StartCoroutine(GameOverRoutine(gameOverScreen, 0.5f));
    }

    /// <summary>
    /// Saves the death statistic first, then waits delay, fades both cameras over 1 second, waits
    /// that second, stops and releases the eating sound if it is running, and finally shows the
    /// named screen.
    /// </summary>
    IEnumerator GameOverRoutine(string gameOverScreen, float delay)
    {
        WorldManager.instance.SaveDeathStat();
        yield return new WaitForSeconds(delay);

        GameCamera.instance.ScreenFadeOut(1.0f);
        MainUiCamera.instance.ScreenFadeOut(1f);
        yield return new WaitForSeconds(1.0f);

		if (squirrelEating != null && squirrelEating.isValid ()) {
			squirrelEating.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			squirrelEating.release ();
		}

		GameOverScreenManager.instance.ShowGameOverScreen (gameOverScreen);
    }

    /// <summary>
    /// Sets the state directly without touching the animator or any other fields.
    /// </summary>
    public void SetPlayerState(PlayerState thePlayerState)
    {
        currState = thePlayerState;
    }

    /// <summary>
    /// Lightning always uses the lightning death screen and a 2 second delay, so the screen shows
    /// after 3 seconds.
    /// </summary>
    public void HitByLightning()
    {
        if (currState == PlayerState.Dead)
        {
            return;
        }

        currState = PlayerState.Dead;
        DialogManager.instance.FinishDialog();
        InventoryManager.instance.CloseInventory();

        spriteTransform.localPosition = Vector3.zero;
        theAnimator.SetBool("Defend", false);
        theAnimator.SetBool("Drag", false);
        theAnimator.SetBool("Rummage", false);
        theAnimator.SetTrigger("HitByLightning");
        RuntimeManager.PlayOneShot ("event:/EnvironDangers/HitByLightening", transform.position);

        StartCoroutine(GameOverRoutine("LightningDeathScreen", 2.0f));
    }

    /// <summary>
    /// The change is relative: speed 1.5 with delta -0.75 becomes 0.75, and the opposite delta
    /// restores it.
    /// </summary>
    public void ChangeSpeed(float delta)
    {
        speed = speed + delta;
    }

    public void ChangeSpeedLevel(string speedLevelUp)
    {
        speedLevel = speedLevelUp;
    }

    /// <summary>
    /// Sets strength directly. Values above 100 only decay once DecreaseStrength is called.
    /// </summary>
    public void ChangeStrengthLevel(int strengthLevelUp)
    {
        playerStrength = strengthLevelUp;
    }
    //Incorporated it for future uses, something happen to body - bitten rat, mosquito, etc.
    public void ChangeTempLevel(float newCoreTemp)
    {
        coreTemp = newCoreTemp;
    }

    /// <summary>
    /// Hides only the main sprite renderer; the collider and shadows stay as they are.
    /// </summary>
    public void HidePlayerAndRemoveControl()
    {
        playerControlled = false;
        theRenderer.enabled = false;
    }

    public void ShowPlayerAndRestoreControl()
    {
        playerControlled = true;
        theRenderer.enabled = true;
    }

	/// <summary>
	/// Hides the player, disables its collider and physics, and sets speed to 0 while the vehicle
	/// drives.
	/// </summary>
	public void GetOnVehicle(Vehicle newVehicle)
	{
		DialogManager.instance.FinishDialog ();
		activeVehicle = newVehicle;
		theRenderer.enabled = false;
		theCollider.enabled = false;
		theRigidBody.isKinematic = true;
		previousspeed = speed;
		speed = 0.0f;
	}
	public void GetOffVehicle()
	{
		// Places the player 0.45 above the vehicle's collider centre before the vehicle reference
		// is dropped.
		theTransform.position = activeVehicle.GetColliderCenterWorldPosition() + new Vector3(0, 0.45f, 0);
		activeVehicle = null;
		theRenderer.enabled = true;
		theCollider.enabled = true;
		theRigidBody.isKinematic = false;
		speed = previousspeed;
	}

	/// <summary>
	/// The same effect can be added more than once.
	/// </summary>
	public void AddStatusEffect(StatusEffect toAdd)
	{
		statusEffects.Add (toAdd);
	}

	/// <summary>
	/// Matches are collected first and removed afterwards, because removing inside the index loop
	/// would shift later entries and skip some.
	/// </summary>
	public void RemoveStatusEffects<T>()
	{
		//like the NPC script we need to iterate a copied list to avoid interator invalidation
		List<StatusEffect> toRemove = new List<StatusEffect>();
		for(int i = 0; i < statusEffects.Count; i++)
		{
			if(statusEffects[i] is T)
			{
				//mark this effect for deletion from the copied list
				toRemove.Add(statusEffects[i]);
			}
		}

		//remove every effect that we matched for from the main list
		foreach(StatusEffect target in toRemove)
		{
			statusEffects.Remove(target);
		}
	}

	/// <summary>
	/// List.Remove removes only the first matching entry.
	/// </summary>
	public void RemoveStatusEffect(StatusEffect toRemove)
	{
		statusEffects.Remove (toRemove);
	}

	public bool HasStatusEffect<T>()
	{
		for(int i = 0; i < statusEffects.Count; i++)
		{
			if(statusEffects[i] is T)
			{
				return true;
			}
		}
		return false;
	}
    //This function returns the first status effect of the given type, or the default if the player doesn't have one
    public T GetStatusEffect<T>()
    {
        for (int i = 0; i < statusEffects.Count; i++)
        {
            if (statusEffects[i] is T)
            {
                return (T)System.Convert.ChangeType(statusEffects[i], typeof(T));
            }
        }
        return default(T);
    }
    
	/// <summary>
	/// Returns the live list, not a copy, so changes made by the caller affect the player.
	/// </summary>
	public List<StatusEffect> GetStatusEffects()
	{
		return statusEffects;
	}

	/// <summary>
	/// Replaces the list by reference. Each CarryingBro entry sets the carry flag and lowers speed
	/// by 0.75, so 1.5 becomes 0.75.
	/// </summary>
	public void LoadStatusEffects(List<StatusEffect> effects)
	{
		statusEffects = effects;

		for (int i = 0; i < statusEffects.Count; i++)
		{
			if (statusEffects[i] is CarryingBro)
			{
				SetAnimatorBool("CarryBabyBro", true);
                ChangeSpeed(-0.75f);
			}
		}
	}

    public void SetAnimatorBool(string parameter, bool state)
    {
        theAnimator.SetBool(parameter, state);
    }

    public void SwitchToDefaultAnimationController()
    {
        theAnimator.runtimeAnimatorController = playerController;
    }

    public void SwitchToPooGameController()
    {
        theAnimator.runtimeAnimatorController = pooMinigameController;
    }

	public void ActivateBackpackVisuals()
	{
		// Set before the loop because UpdateShoeSkin reads hasBackpack to choose the bag variant.
		hasBackpack = true;

		//now check if we have shoes we should be using the bag + shoes sprite for
		EquipableItem[] allEquipments = InventoryManager.instance.GetEquippedItems ();
		for (int i = 0; i < allEquipments.Length; i++) 
		{
			if (allEquipments [i] != null && allEquipments [i].GetEquipType () == EquipableItem.TypeOfEquipment.FEET) 
			{
				UpdateShoeSkin (allEquipments [i].GetName ());
			} 
			//otherwise we have the barefoot + bag sprite
			else 
			{
				reskinAnimation.spriteSheetName = "BarefootBagOn";
			}
		}
	}
	public void DeactivateBackpackVisuals()
	{
		// Cleared before the loop so UpdateShoeSkin picks the sheet without the bag.
		hasBackpack = false;

		//now check if we have shoes we should be using the shoes sprite for
		EquipableItem[] allEquipments = InventoryManager.instance.GetEquippedItems ();
		for(int i = 0; i < allEquipments.Length; i++)
		{
			if(allEquipments[i] != null && allEquipments[i].GetEquipType() == EquipableItem.TypeOfEquipment.FEET)
			{
				UpdateShoeSkin(allEquipments[i].GetName());
			}
		}
	}

	public void EquippedNewItem(EquipableItem newItem)
	{
		// Equipping the Trainers completes their quest objective only while "Tying The Knot" is in
		// progress.
		if (newItem.GetName ().Equals ("Trainers") && QuestManager.instance.GetQuestByName ("Tying The Knot").CurrState == QuestState.InProgress) {
			QuestManager.instance.CompleteObjective ("Tying The Knot", "WearTrainers");
			PlayerTipsList.instance.RemoveOldPlayerTip ();
		}
		if (newItem.GetEquipType () == EquipableItem.TypeOfEquipment.FEET) {
			UpdateShoeSkin (newItem.GetName ());
		}
	}

	//simple overloaded function for updateing shoe skins
	private void UpdateShoeSkin(string shoeName)
	{
		if(shoeName == "Trainers")
		{
			reskinAnimation.spriteSheetName = hasBackpack ? "TrainersOnBagOn" : "TrainersOn";
		}

		if(shoeName == "StolenTrainers")
		{
			reskinAnimation.spriteSheetName = hasBackpack ? "StolenTrainersOnBagOn" : "StolenTrainersOn";
		}
	}

	//this call back is called by the itemsheld resize function which is called after switching selected item indexs
	public void SwitchedSelectedItems(Item selectedItem)
	{
		//if the selected item is null, we need to make sure we switch off the shovel minigame animator controller
		if(selectedItem == null)
		{
			theAnimator.runtimeAnimatorController = playerController;
		}
		//otherwise, setup correctly for shovel
		else
		{
			if(selectedItem.GetName() == "Shovel")
			{
				theAnimator.runtimeAnimatorController = pooMinigameController;
			}
			else
			{
				EquipableItem[] allEquipments = InventoryManager.instance.GetEquippedItems ();
				bool gotShoe = false;
				for (int i = 0; i < allEquipments.Length; i++) 
				{
					if(allEquipments[i] != null && allEquipments[i].GetEquipType() == EquipableItem.TypeOfEquipment.FEET)
					{
						UpdateShoeSkin(allEquipments[i].GetName());
						theAnimator.runtimeAnimatorController = playerController;
						gotShoe = true;
					}
				}

				//if we didnt get a shoe skin, use a default.
				if(!gotShoe)
				{
					reskinAnimation.spriteSheetName = hasBackpack ? "BarefootBagOn" : "Barefoot";
					theAnimator.runtimeAnimatorController = playerController;
				}
			}
		}
	}

	public void FenceExplosionEvent()
	{
		// Puts the player in InAnimation, which blocks the menu toggles. The camera slides over 1
		// second to the room's x while keeping its y.
		SetPlayerState (PlayerState.InAnimation);
		float yPosition = GameCamera.instance.transform.position.y;
		GameCamera.instance.MoveCamera(new Vector3(WorldManager.instance.GetActiveZone().GetActiveRoom().transform.position.x, yPosition, 0.0f), 1.0f, 0.0f);
		theAnimator.SetFloat ("xVel", 0f);
		theAnimator.SetFloat ("yVel", 0f);
		theAnimator.SetFloat ("Speed", 0f);
		// Faces left by hand, with flip and Direction 2, for the dialog.
		spriteTransform.localScale = new Vector3(-1, 1, 1);
		theAnimator.SetInteger ("Direction", 2);
		DialogManager.instance.DisplayDialog("fenceIntro", new Actor[] { Dog.instance, this }, false, ExplosionDialogComplete, false);
	}

    void ExplosionDialogComplete()
    {
        StartCoroutine(FenceExplosionRoutine());
    }

    /// <summary>
    /// Runs after the fence dialog finishes. It stops meds decreasing, then explodes the fence 0.5
    /// seconds later.
    /// </summary>
    IEnumerator FenceExplosionRoutine()
    {
		PersistantStatsManager.instance.isMedsDecreasing = false;
        yield return new WaitForSeconds(0.5f);
        FenceHole.instance.Explode();
        yield return null;
    }

    /// <summary>
    /// Uses the squirrel death animation without entering the Dead state, so the player is not
    /// killed.
    /// </summary>
    public void SquirrelStealAnimation()
    {
        theAnimator.SetBool("Defend", false);
        theAnimator.SetBool("Drag", false);
        theAnimator.SetBool("Rummage", false);
        theAnimator.SetBool("DeathBySquirrel", true);
        RuntimeManager.PlayOneShot("event:/Player/HitBySquirrel", transform.position);
        // The earlier instance (made in Init) is released before a new one replaces it.
        squirrelEating.release();
        // A fresh eating sound instance is created and started for this steal.
        squirrelEating = RuntimeManager.CreateInstance("event:/Enemies/Squirrel/AttackEating");
        squirrelEating.start();
    }

    /// <summary>
    /// The steal empties the bag: unequipped items are dropped, the bag flag is cleared, the
    /// inventory shrinks to 4 by 1, and the sprite loses the backpack.
    /// </summary>
    public void StopSquirrelStealAnimation()
    {
        RemoveAllNonEquippedItems();
        InventoryManager.instance.gotBag = false;
        InventoryManager.instance.SetNewInventoryDimensions(4, 1);
        DeactivateBackpackVisuals();
        theAnimator.SetBool("DeathBySquirrel", false);

		if (squirrelEating != null && squirrelEating.isValid ()) {
			squirrelEating.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			squirrelEating.release ();
		}
        theAnimator.SetBool("Dead", true); //keep the player in prone while the black screen occurs
    }

    /// <summary>
    /// A held item is kept when its name matches any equipped item; everything else in that slot is
    /// removed one unit at a time.
    /// </summary>
    void RemoveAllNonEquippedItems()
    {
        InventoryManager.ItemHeld[] itemsHeld = InventoryManager.instance.GetItemsHeld();
        EquipableItem[] equippedItems = InventoryManager.instance.GetEquippedItems();

        for (int i = 0; i < itemsHeld.Length; i++)
        {
			bool removeItems = true;
            for (int j = 0; j < equippedItems.Length; j++)
            {
				if (itemsHeld [i].theItem != null) {
					if (equippedItems [j] != null) {
						if (itemsHeld [i].theItem.GetName ().Equals (equippedItems [j].GetName ())) {
							removeItems = false;
							break;
						}
					}
				}
            }
			if (removeItems) {
				// The count is copied first because each RemoveItem call can change the slot's
				// amount during the loop.
				int tempNum = itemsHeld [i].amount;
				for (int j = 0; j < tempNum; j++) {
					InventoryManager.instance.RemoveItem (itemsHeld [i].theItem, -1);
				}
			}
        }
    }

    /// <summary>
    /// Ends the prone pose set by StopSquirrelStealAnimation and returns the player to Idle.
    /// </summary>
    public void GetUpFromSquirrel()
    {
        theAnimator.SetBool("Dead", false);
        SetPlayerState(PlayerState.Idle);
    }

    /// <summary>
    /// Shows the follow-up dialog 0.5 seconds later, with the player as the only actor.
    /// </summary>
    public void QuestFollowUpMessage(string dialogName)
    {
        StartCoroutine(FollowDialog(dialogName));
    }

    IEnumerator FollowDialog(string followUp)
    {
        yield return new WaitForSeconds(0.5f);
        DialogManager.instance.DisplayDialog(followUp, new Actor[] { this }, false, null, true);
    }

    /// <summary>
    /// Returns the tween so callers can chain or kill it.
    /// </summary>
    public Tweener TweenColor(Color newColor, float duration, Ease easeType, float delay = 0.0f)
    {
        Tweener retTween = theRenderer.DOColor(newColor, duration).SetEase(easeType).SetDelay(delay);

        return retTween;
    }
}
