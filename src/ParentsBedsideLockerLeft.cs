/*
 * Bedside locker that opens for one second when used and holds the passport for the "Leaving The
 * Nest" quest. Whether the passport is still there is worked out only from quest progress in Init.
 * A hint dialog appears before the quest starts, and open and close sounds pair through soundStop.
 */
using UnityEngine;

public class ParentsBedsideLockerLeft : MultiStateFurniture
{
    private bool soundStop = false;
    public Transform soundSoundSource;

    /// <summary>
    /// True until the passport is collected.
    /// </summary>
    private bool hasPassport = true;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        GoToState(0);

        //Check for quest
        Quest leaveNest = QuestManager.instance.GetQuestByName("Leaving The Nest");
        // Complete quest or done FindPassport objective means the passport was already taken.
        if (leaveNest.CurrState == QuestState.Complete || leaveNest.IsObjectiveComplete("FindPassport"))
        {
            hasPassport = false;
        }
    }

    public override void InteractWith()
    {
        base.InteractWith();

        //Close it automatically
        CancelInvoke("ReturnToClosed");
        // The close timer is restarted before the quest check, so the locker always closes one
        // second after the last use.
        Invoke("ReturnToClosed", 1.0f);

        //Quest item?
        if (QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.InProgress && hasPassport)
        {
            //Add it
            if (InventoryManager.instance.AddItem(new Passport(), 1, true))
            {
                //Set state
                hasPassport = false;

                //Complete it
                QuestManager.instance.GetQuestByName("Leaving The Nest").CompleteObjective("FindPassport");
            }
        }
        //Dialog
        else if (QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.NotStarted && hasPassport)
        {
            // Runs only while the quest is not started. Once the passport is taken, use just opens
            // the locker.
            DialogManager.instance.DisplayDialog("hiddenPassport", new Actor[] { Player.instance }, false, null, true);
        }
        //Sound
        if (!soundStop)
        {
            // The open sound plays after any pickup or dialog has started, and only once per
            // opening.
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }


        //Open
        GoToState(1);
    }

    /// <summary>
    /// Invoked by name from InteractWith. It resets soundStop so the next opening plays its sound
    /// again.
    /// </summary>
    private void ReturnToClosed()
    {
        GoToState(0);

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
        soundStop = false;
    }
}
