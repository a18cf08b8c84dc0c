/*
 * Opens the bedroom door normally only once "Tying The Knot" is complete. Otherwise it shows a
 * blocking dialog for whichever of the two morning quests is in progress, or does nothing.
 */
using UnityEngine;

public class PlayerRoomDoor : Door
{
    //When the player exits their bedroom
    public override void InteractWith()
    {
        if (QuestManager.instance.GetQuestByName("Tying The Knot").CurrState == QuestState.Complete)
        {
            base.InteractWith();
        }
        else
        {
            // Morning Excercise is checked first, so its dialog wins if both quests are in
            // progress.
            if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.InProgress)
            {
                DialogManager.instance.DisplayDialog("morningExcerciseDoor", new Actor[] { Player.instance });
            }
            else if (QuestManager.instance.GetQuestByName("Tying The Knot").CurrState == QuestState.InProgress)
            {
                DialogManager.instance.DisplayDialog("shoesRoom", new Actor[] { Player.instance });
            }

        }
    }
}
