/*
 * Window that offers to release the spider while "Playing God" is in progress and a Tissue Spider
 * is held; otherwise it shows a plain dialog.
 */
using UnityEngine;

public class Window : Furniture {

	#region Interactions

	public override void InteractWith () {

		base.InteractWith ();

		if (QuestManager.instance.GetQuestByName ("Playing God").CurrState == QuestState.InProgress &&
			InventoryManager.instance.CheckIfHoldingItem("Tissue Spider")) {

			ChoiceBox.instance.DisplayChoice ("Set spider free?", 
				new ChoiceBox.ChoiceOption[]{ 
					new ChoiceBox.ChoiceOption("Yes", ReleaseSpider),
					new ChoiceBox.ChoiceOption("No", null)
				}, true);

		} else {
		
			DialogManager.instance.DisplayDialog ("betterView", new Actor[]{ Player.instance });
		}
	}

	/// <summary>
	/// Completes the SaveIt objective before the quest itself, then removes the spider and gives +1
	/// karma, the kind counterpart to flushing it.
	/// </summary>
	void ReleaseSpider() {
	
		QuestManager.instance.CompleteObjective ("Playing God", "SaveIt");

		QuestManager.instance.CompleteQuest ("Playing God");

		InventoryManager.instance.RemoveItem ("Tissue Spider");
	
        //Ticks up karma, shows a message
        PersistantStatsManager.instance.AddKarma(1);
        TextMessages.instance.TextAnimation("+1 Karma \"Spider Guardian\"");
    }

	#endregion 
}
