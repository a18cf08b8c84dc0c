/*
 * Runs Dad, who sits in his chair making random remarks, goes after beer within range, says
 * goodbye in a quest and can end up in bed. inChair decides his sitting animation, his draw order
 * against the chair, his interaction dialog and whether the chatter coroutine runs. Finding food,
 * or starting any path, takes him out of the chair, and leaving the chair or the room stops the
 * chatter. Once GetInBed has been called, finishing the beer completes the goodbye objective and
 * stairs quest, moves the bed to state 1 and hides Dad. inChair and inBed are saved, and a saved
 * bed state hides him on load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dad : EatingNPC
{
    [System.Serializable] public class DadLoadPackage : NPCLoadPackage
    {
        /// <summary>
        /// Carries the inChair value under the name isSitting.
        /// </summary>
        public bool isSitting;
        public bool isInBed;

        public DadLoadPackage(bool sitState, bool inBedState)
        {
            isSitting = sitState;
            isInBed = inBedState;
        }
    }

    public bool inChair = true;
    public bool inBed;
    /// <summary>
    /// Handle to the chatter coroutine, kept so FoundFood and RoomSleep can stop it.
    /// </summary>
    private Coroutine theCoroutine;

    private ParentsBed theBed;

    private SpriteRenderer Chair;

    public static Dad instance;

    public override void Init(Room startingRoom, bool dynamicCreation)
    {
        instance = this;
        speed = 1f;
        foodCheckRange = 2f;
        AddFoodTypes(new string[] { "Beer" });
        // Speed, food range and the Beer food type are set before base.Init, so they are already
        // in place when it runs.
        base.Init(startingRoom, dynamicCreation);
        theRigidBody.bodyType = RigidbodyType2D.Kinematic;
    }

    protected override void FoundFood(Actor foodActor)
    {
        base.FoundFood(foodActor);
        if (inChair == true)
        {
            // The first food found while seated steps him 0.1 down off the chair, stops the
            // chatter and closes any open dialog.
            theTransform.localPosition += new Vector3(0f, -.1f, 0f);
            inChair = false;
            if (theCoroutine != null)
                StopCoroutine(theCoroutine);
            if (DialogManager.instance.isDialogBeingShown)
            {
                DialogManager.instance.FinishDialog();
            }
        }
    }

    public override void RoomAwake()
    {
        base.RoomAwake();
        if (inChair == true)
        {
            theCoroutine = StartCoroutine(DadRandTalk());
        }
    }

    private void OnEnable()
    {
        // Skipped until the animator exists; otherwise it finds the chair renderer for depth
        // sorting and syncs Sitting to inChair.
        if (theAnimator != null)
        {
            GameObject theChair = GameObject.Find("DadsChair");
            if (theChair != null)
            {
                Chair = theChair.GetComponent<SpriteRenderer>();
            }
            theAnimator.SetBool("Sitting", inChair);
        }
    }

    public override void SetSpriteDepth(int spriteDepth)
    {
        if (inChair == true && Chair != null)
        {
            // While seated he is drawn one order above the chair, for example at 6 over a chair at
            // 5, and the requested depth is ignored.
            theRenderer.sortingOrder = Chair.sortingOrder + 1;
        }
        else
        {
            base.SetSpriteDepth(spriteDepth);
        }
    }

    public override void InteractWith()
    {
        base.InteractWith();
        // The goodbye dialog comes first while that quest is in progress; otherwise the chair line
        // plays only while seated, and standing interactions show nothing.
        if (QuestManager.instance.GetQuestByName("Saying My Goodbyes").CurrState == QuestState.InProgress)
        {
            DialogManager.instance.DisplayDialog("dadBye", new Actor[2] { Player.instance, this },
                false, SaidGoodBye, true);
        }
        else if (inChair == true)
        {
            DialogManager.instance.DisplayDialog("dad", new Actor[2] { this, Player.instance }, false, null, true);
        }
    }

    public override void StartPath(Vector3 targetPoint)
    {
        // Any path leaves the chair, and the flag is cleared before base.StartPath runs.
        inChair = false;
        theAnimator.SetBool("Sitting", false);
        base.StartPath(targetPoint);
    }

    protected override void EatFood()
    {
        if (currTarget != null)
        {
            base.EatFood();
        }
    }

    public override NPCLoadPackage GetLoadPackage()
    {
        return new DadLoadPackage(inChair, inBed);
    }

    public override void LoadPackageData(NPCLoadPackage package)
    {
        // Only the two flags are applied here, and a saved bed state hides him straight away.
        inChair = ((DadLoadPackage)package).isSitting;
        inBed = ((DadLoadPackage)package).isInBed;
        if (theAnimator != null)
        {
            theAnimator.SetBool("Sitting", inChair);
        }
        if (inBed == true)
        {
            gameObject.SetActive(false);
        }
    }

    public void GetInBed(ParentsBed pBed)
    {
        inBed = true;
        // The stored bed is used later by FinishEatingFood, so GetInBed must come before that
        // call.
        theBed = pBed;
    }

    protected override void FinishEatingFood()
    {
        if (inBed == true)
        {
            if (currTarget != null)
            {
                // In bed, the beer is removed from the room's NPC list and destroyed, the quests
                // advance, the bed moves to state 1 and Dad is hidden.
                NPCManager.instance.RemoveNPCFromRoom((NPC)currTarget, currentRoom.GetRoomName());
                Destroy(currTarget.gameObject);
                currTarget = null;
            }
            QuestManager.instance.CompleteObjective("Saying My Goodbyes", "GoodbyeToDad");
            QuestManager.instance.CompleteQuest("Stumbin' Up The Stairs");
            theBed.GoToState(1);
            StopTargetingCheck();
            gameObject.SetActive(false);
        }
        else
        {
            base.FinishEatingFood();
        }
    }

    private void SaidGoodBye()
    {
        // Activating only from Inactive means repeat goodbyes do not restart the stairs quest.
        if (QuestManager.instance.GetQuestByName("Stumbin' Up The Stairs").CurrState == QuestState.Inactive)
        {
            QuestManager.instance.ActivateQuest("Stumbin' Up The Stairs");
        }
    }

    IEnumerator DadRandTalk()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(8, 16));
            int rand = Random.Range(1, 4);
            string textFile;

            switch (rand)
            {
                case 1:
                    textFile = "dad1";
                    break;
                case 2:
                    textFile = "dad2";
                    break;
                case 3:
                    textFile = "dad3";
                    break;
                default:
                    textFile = "dad2";
                    break;
            }

            // The remark is skipped, not queued, while a dialog, choice box, inventory or room
            // transition is active.
            if(DialogManager.instance.isDialogBeingShown == false && ChoiceBox.instance.IsBeingDisplayed == false
                && InventoryManager.instance.isInvOpen() == false && WorldManager.instance.transitioning == false)
            {
                DialogManager.instance.DisplayRoamingDialog(textFile, new Actor[3] { this, Player.instance, Mom.instance }, false, null);
            }

            yield return new WaitForSeconds(Random.Range(16, 32));
        }
    }

    public override void RoomSleep()
    {
        if (theCoroutine != null)
        {
            StopCoroutine(theCoroutine);
        }
        base.RoomSleep();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            // He is dynamic only while the player touches him, and on exit his velocity is zeroed
            // and he goes back to kinematic.
            theRigidBody.bodyType = RigidbodyType2D.Dynamic;
        }

        else
            return;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            theRigidBody.velocity = Vector2.zero;
            theRigidBody.bodyType = RigidbodyType2D.Kinematic;
        }

        else
            return;
    }
}
