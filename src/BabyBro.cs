/*
 * Runs the Baby Bro character: it wanders until the player gives it the teddy, can then be picked
 * up and carried, and ends up asleep in a crib. Picking it up hides the NPC and marks the player
 * with a carry status, animator flag and speed penalty. PlaceInCrib undoes the flag and the speed
 * change, fixes the character at the crib and disables its collider. The teddy and crib flags are
 * saved in BabyBroLoadPackage, and Init, LoadPackageData and SetSpriteDepth use them to restore
 * the right look and behaviour.
 */
using UnityEngine;
using FMODUnity;

public class BabyBro : RandomWanderNPC
{
    /// <summary>
    /// Save record that adds the teddy and crib flags to the wander settings passed to the base
    /// package.
    /// </summary>
    [System.Serializable] public class BabyBroLoadPackage : RandomWanderLoadPackage
    {
        public bool hasTeddy;
        public bool isInCrib;

        public BabyBroLoadPackage(float theRadius, float theTetherPointX, float theTetherPointY, float theMinWait,
            float theMaxWait, bool teddyState, bool inCribState) :
            base(theRadius, theTetherPointX, theTetherPointY, theMinWait, theMaxWait)
        {
            hasTeddy = teddyState;
            isInCrib = inCribState;

        }
    }

    private StudioEventEmitter stopStartSounds;

    public RuntimeAnimatorController baseAnimator;
    public RuntimeAnimatorController cryingAnimator;
    public RuntimeAnimatorController teddyAnimator;
    private SpriteRenderer cribRenderer;
    private Vector3 cribTether;
    /// <summary>
    /// Gates InteractWith: false leads to the teddy prompt or dialog, true to the pick-up prompt.
    /// </summary>
    private bool hasTeddy = false;
    private bool isInCrib = false;

    public static BabyBro instance;
    /// <summary>
    /// Carrying takes this amount off the player's speed in PickUpBro, and PlaceInCrib adds the
    /// same amount back, so the two calls must stay paired.
    /// </summary>
    private float speedIncrease = .75f;

    public override void Init(Room startingRoom, bool dynamicCreation)
    {
        instance = this;
        base.Init(startingRoom, dynamicCreation);
        theRigidBody.bodyType = RigidbodyType2D.Kinematic;
        speed = .5f;
        // If the player's animator still says Baby Bro is being carried and he is not in the crib,
        // the carried copy stands in for him, so the NPC object is hidden.
        if (isInCrib == false && Player.instance.theAnimator.GetBool("CarryBabyBro") == true)
            gameObject.SetActive(false);
    }

    public bool HasTeddy
    {
        get { return hasTeddy; }
    }

    public bool IsInCrib
    {
        get { return isInCrib; }
    }

    public override void RoomAwake()
    {
        base.RoomAwake();
        // A new wander starts only when nothing is already targeted or pathed, and never while he
        // is in the crib.
        if (currTarget == null && thePath == null && isInCrib == false)
        {
            StartNewWander();
        }
    }

    public override void RoomActivate()
    {
        base.RoomActivate();
        if (isInCrib == true)
        {
            theAnimator.SetBool("Sleeping", true);
        }
    }

    public override void InteractWith()
    {
        // Once he is in the crib, interacting does nothing.
        if (isInCrib == false)
        {
            base.InteractWith();
            PauseWander();
            if (hasTeddy == false)
            {
                if (InventoryManager.instance.CheckIfHoldingItem("Teddy") == true)
                {
                    ChoiceBox.instance.DisplayChoice("Give teddy to Baby Bro?",
                        new ChoiceBox.ChoiceOption[2]
                    {
                    new ChoiceBox.ChoiceOption("Yes", GiveTeddy), new ChoiceBox.ChoiceOption("No", GoBackToWander)
                    }, true);
                }

                else
                {
                    // The Teddy object's collider state chooses the line: "babybro" when it is
                    // disabled, "babybro2" when it is enabled.
                    Collider2D theTeddy = GameObject.Find("Teddy").GetComponent<Collider2D>();
                    if (theTeddy.enabled == false)
                    {
                        DialogManager.instance.DisplayDialog("babybro", new Actor[2] { this, Player.instance },
                            false, GoBackToWander, true);
                    }
                    else
                    {
                        DialogManager.instance.DisplayDialog("babybro2", new Actor[2] { this, Player.instance },
                            false, GoBackToWander, true);
                    }
                }
            }
            else
            {
                ChoiceBox.instance.DisplayChoice("Pick up Baby Bro?", new ChoiceBox.ChoiceOption[2]
                {
                new ChoiceBox.ChoiceOption("Yes", PickUpBro), new ChoiceBox.ChoiceOption("No", GoBackToWander)
                }, true);
            }
        }
    }

    /// <summary>
    /// Every declined choice and finished dialog comes back here, and the handler inherited from
    /// the wander base takes over again.
    /// </summary>
    private void GoBackToWander()
    {
        ArrivedAtDestination();
    }

    private void GiveTeddy()
    {
        stopStartSounds = GameObject.Find("BabyCrying").GetComponent<StudioEventEmitter>();
        stopStartSounds.Stop();
        // From now on InteractWith offers the pick-up prompt instead of the teddy.
        hasTeddy = true;
        InventoryManager.instance.RemoveItem("Teddy");
        PersistantStatsManager.instance.AddKarma(2);
        TextMessages.instance.TextAnimation("+1 Karma \"Teddy Rescue\"");
        theAnimator.runtimeAnimatorController = teddyAnimator;
        ArrivedAtDestination();
    }

    private void PickUpBro()
    {
        theRigidBody.isKinematic = true;
        CarryingBro theBro = new CarryingBro();
        Player.instance.AddStatusEffect(theBro);
        Player.instance.SetAnimatorBool("CarryBabyBro", true);
        Player.instance.ChangeSpeed(-speedIncrease);
        // The NPC is hidden while carried; PlaceInCrib re-enables the renderer when he is put
        // down.
        gameObject.SetActive(false);
    }

    public void PlaceInCrib(Vector3 cribPoint, SpriteRenderer theCribRenderer)
    {
        theRenderer.enabled = true;
        cribTether = cribPoint;
        isInCrib = true;
        theTransform.position = cribTether;
        thePath = null;
        // Clearing the path and setting the index to -1 stops any wander in progress, so he stays
        // at the crib point.
        currPathIndex = -1;

        cribRenderer = theCribRenderer;

        Player.instance.SetAnimatorBool("CarryBabyBro", false);
        Player.instance.ChangeSpeed(speedIncrease);
        // With the collider off he can no longer be interacted with or pushed.
        theCollider.enabled = false;

        PersistantStatsManager.instance.AddKarma(2);
        TextMessages.instance.TextAnimation("+1 Karma \"Sleep Tight\"");

        // Invoke looks the method up by its name string, so renaming GoToSleep breaks the delay
        // silently; Sleeping is set one second after placement.
        Invoke("GoToSleep", 1f);
    }

    private void GoToSleep()
    {
        theAnimator.SetBool("Sleeping", true);
    }

    public override void SetSpriteDepth(int spriteDepth)
    {
        if (isInCrib == true)
        {
            SpriteRenderer cribFront = GameObject.Find("CribFront").GetComponent<SpriteRenderer>();
            theAnimator.SetBool("Sleeping", true);
            // The requested depth is ignored and he is drawn one order below the crib front, so it
            // covers him; with CribFront at 10 he gets 9.
            base.SetSpriteDepth(cribFront.sortingOrder - 1);
        }
        else
        {
            base.SetSpriteDepth(spriteDepth);
        }
    }

    public override NPCLoadPackage GetLoadPackage()
    {
        return new BabyBroLoadPackage(wanderRadius, tetherPoint.x, tetherPoint.y,
            minWaitBeforeNextWander, maxWaitBeforeNextWander, hasTeddy, isInCrib);
    }

    public override void LoadPackageData(NPCLoadPackage package)
    {
        base.LoadPackageData(package);

        // Both casts throw if the package is not a BabyBroLoadPackage.
        hasTeddy = ((BabyBroLoadPackage)package).hasTeddy;
        isInCrib = ((BabyBroLoadPackage)package).isInCrib;

        if (theAnimator != null)
        {
            if (hasTeddy == true)
            {
                theAnimator.runtimeAnimatorController = teddyAnimator;
            }

            if (isInCrib == true)
            {
                theAnimator.SetBool("Sleeping", true);
            }
        }

        if (isInCrib == false)
        {
            StartNewWander();
        }
        else
        {
            // A saved crib state keeps the collider off, the same as PlaceInCrib.
            theCollider.enabled = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            PauseWander();
            // While the player is touching him the body is dynamic and wandering is paused, so
            // physics can push him instead of the player stopping dead against a kinematic body.
            theRigidBody.bodyType = RigidbodyType2D.Dynamic;
        }

        else
            return;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            // Velocity is zeroed before going back to kinematic so no push momentum is left over,
            // then wandering resumes.
            theRigidBody.velocity = Vector2.zero;
            theRigidBody.bodyType = RigidbodyType2D.Kinematic;
            ResumeWander();
        }

        else
            return;
    }
}
