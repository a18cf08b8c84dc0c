/*
 * While "Playing God" is in progress and the player holds the tissue spider, the window offers to
 * release it. In every other case it shows a plain window dialog. Choosing Yes runs ReleaseSpider.
 */
using UnityEngine;

public class DownStairsWindow : Furniture 
{
    public override void InteractWith()
    {
        base.InteractWith();
        if (QuestManager.instance.GetQuestByName("Playing God").CurrState == QuestState.InProgress 
            && InventoryManager.instance.CheckIfHoldingItem("Tissue Spider"))
        {
            ChoiceBox.instance.DisplayChoice("Set spider free?", new ChoiceBox.ChoiceOption[]{
                new ChoiceBox.ChoiceOption("Yes" , ReleaseSpider), 
                new ChoiceBox.ChoiceOption("No", null) }, true);
        }
        else
        {
            DialogManager.instance.DisplayDialog("downStairsWindow", new Actor[] { Player.instance }, false, null, true);
        }
    }

    /// <summary>
    /// Completes the SaveIt objective before the quest itself, then removes the spider and grants
    /// one karma point with a message.
    /// </summary>
    void ReleaseSpider()
    {
        QuestManager.instance.CompleteObjective("Playing God", "SaveIt");
        QuestManager.instance.CompleteQuest("Playing God");
        InventoryManager.instance.RemoveItem("Tissue Spider");
        PersistantStatsManager.instance.AddKarma(1);
        TextMessages.instance.TextAnimation("+1 Karma \"Spider Guardian\"");
    }
}
