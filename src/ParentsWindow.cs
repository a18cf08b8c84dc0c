/*
 * Window that lets the player free the tissue spider during "Playing God", completing the quest
 * for karma. Otherwise it shows a view dialog.
 */
using UnityEngine;

public class ParentsWindow : Furniture
{
    public override void InteractWith()
    {
        base.InteractWith();

        //Player is on the playing god quest and has the spider
        if (QuestManager.instance.GetQuestByName("Playing God").CurrState == QuestState.InProgress && InventoryManager.instance.CheckIfHoldingItem("Tissue Spider"))
        {
            // The choice is only offered while the quest is in progress and the spider is being
            // held; choosing "No" does nothing.
            ChoiceBox.instance.DisplayChoice("Set spider free?", new ChoiceBox.ChoiceOption[] { new ChoiceBox.ChoiceOption("Yes", ReleaseSpider), new
                                ChoiceBox.ChoiceOption("No", null) }, true);
        }
        else
        {
            // Also the fallback while the quest is active but the spider isn't held.
            DialogManager.instance.DisplayDialog("parentsWindowView", new Actor[] { Player.instance }, false, null, true);
        }
    }

    //Release the spider to save it
    private void ReleaseSpider()
    {
        // Marks the SaveIt objective before completing the whole quest, then removes the spider
        // and grants one karma with an on-screen message.
        QuestManager.instance.CompleteObjective("Playing God", "SaveIt");
        QuestManager.instance.CompleteQuest("Playing God");
        InventoryManager.instance.RemoveItem("Tissue Spider");
        PersistantStatsManager.instance.AddKarma(1);
        TextMessages.instance.TextAnimation("+1 Karma \"Spider Guardian\"");
    }

}
