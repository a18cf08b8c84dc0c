using UnityEngine;

public class Toilet : Furniture {

	public override void InteractWith () {

		base.InteractWith ();

		//If you try to flush a spider/have a choice box open, and have to flush it
		if (QuestManager.instance.GetQuestByName ("Playing God").CurrState == QuestState.InProgress &&
			InventoryManager.instance.CheckIfHoldingItem("Tissue Spider")) {
		
			ChoiceBox.instance.DisplayChoice ("Flush spider?", 
				new ChoiceBox.ChoiceOption[]{ 
					new ChoiceBox.ChoiceOption("Yes", FlushSpider),
					new ChoiceBox.ChoiceOption("No", null)
				}, true);

		} else {
		
			DialogManager.instance.DisplayDialog ("myToilet", new Actor[]{ Player.instance });
		}
	}

	void FlushSpider() {
	
		// Flushing and releasing complete different objectives, then the same quest, so only one
		// ending can happen.
		QuestManager.instance.CompleteObjective ("Playing God", "FlushIt");

		QuestManager.instance.CompleteQuest ("Playing God");

		InventoryManager.instance.RemoveItem ("Tissue Spider");

        //Ticks down karma, shows a message
        PersistantStatsManager.instance.AddKarma(-1);
        TextMessages.instance.TextAnimation("-1 Karma \"Spider Killer\"");
    }
}
