/*
 * Handles the kitchen table's hidden letter for the "Leaving The Nest" quest: the player picks it
 * up while the quest is in progress, and before the quest starts a hint dialog is shown instead.
 * Whether the letter is still present is worked out from quest progress in Init, saved through the
 * load package, and mirrored by showing or hiding the child "Letter" sprite.
 */
using UnityEngine;

public class KitchenTable : Furniture
{
    //Letter things
    private SpriteRenderer letterRenderer;
    /// <summary>
    /// True while the letter is still on the table; once it is false, interacting only runs the
    /// base behaviour.
    /// </summary>
    private bool hasLetter = true;

    //Loading information
    [System.Serializable]
    public class KitchenTableLoadPackage : FurnitureLoadPackage
    {
        public bool hasLetter1;

        public KitchenTableLoadPackage(bool letterState)
        {
            hasLetter1 = letterState;
        }
    }

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        //Get the letter
        letterRenderer = theTransform.Find("Letter").gameObject.GetComponent<SpriteRenderer>();

        //Check for quest
        Quest leaveNest = QuestManager.instance.GetQuestByName("Leaving The Nest");
        // The letter is gone if the quest is finished or its FindLetter objective is done, so a
        // table built after the pickup never shows it again, even without saved data.
        if (leaveNest.CurrState == QuestState.Complete || leaveNest.IsObjectiveComplete("FindLetter"))
        {
            hasLetter = false;
            letterRenderer.gameObject.SetActive(false);
        }
    }

    public override void InteractWith()
    {
        base.InteractWith();

        //Do we have a quest?
        if (QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.InProgress && hasLetter)
        {
            //Add it
            if (InventoryManager.instance.AddItem(new CollegeLetter(), 1, true))
            {
                //Set state
                hasLetter = false;
                // Only reached when the inventory accepted the letter; if AddItem fails, the
                // letter stays and the objective is left open.
                letterRenderer.gameObject.SetActive(false);

                //Complete objective
                QuestManager.instance.GetQuestByName("Leaving The Nest").CompleteObjective("FindLetter");
            }
        }
        //Dialog
        else if (QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.NotStarted && hasLetter)
        {
            // Shown only before the quest starts. Once the quest is complete or the letter is
            // taken, neither branch runs.
            DialogManager.instance.DisplayDialog("hiddenCollegeLetter", new Actor[] { Player.instance }, false, null, true);
        }
    }

    /// <summary>
    /// Keeps the letter drawn just above the table, e.g. table depth 10 gives the letter a sorting
    /// order of 11.
    /// </summary>
    public override void SetSpriteDepth(int spriteDepth)
    {
        //Set renderer
        base.SetSpriteDepth(spriteDepth);

        //Letter Renderer
        letterRenderer.sortingOrder = spriteDepth + 1;
    }

    public override FurnitureLoadPackage GetLoadPackage()
    {
        return new KitchenTableLoadPackage(hasLetter);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        hasLetter = ((KitchenTableLoadPackage)package).hasLetter1;
        // Restores visibility by toggling the renderer's enabled flag, whereas Init hides the
        // whole letter object.
        letterRenderer.enabled = hasLetter;
    }
}
