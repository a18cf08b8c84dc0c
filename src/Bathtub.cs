/*
 * Bathtub that shows a bobbing spider while the "Playing God" quest is still locked, and lets the
 * player catch it with a tissue, which swaps a tissue for a TissueSpider and activates that quest.
 * Because Init reads the spider's presence from the quest state, a caught spider stays gone on
 * later loads.
 */
using UnityEngine;

public class Bathtub : Furniture {

	SpriteRenderer spiderRenderer;

	Transform spiderTransform;
	Vector3 spiderRest;

	bool hasSpider = true;

	public override void Init (Room theParent) {

		base.Init (theParent);

		hasSpider = QuestManager.instance.GetQuestByName ("Playing God").CurrState == QuestState.Locked;

		spiderTransform = theTransform.Find ("Spider");
		spiderRest = spiderTransform.localPosition;

		spiderTransform.gameObject.SetActive (hasSpider);

		spiderRenderer = spiderTransform.gameObject.GetComponent<SpriteRenderer> ();
	}

	#region Interactions

	public override void SetSpriteDepth (int spriteDepth) {

		base.SetSpriteDepth (spriteDepth);

		if (hasSpider) {
			// Sets the spider one above the tub's depth so it draws over the tub.
			spiderRenderer.sortingOrder = spriteDepth + 1;
		}
	}

	public override void UpdateFurniture() {
	
		base.UpdateFurniture ();

		if (hasSpider) {

			// Theta wraps every 2π seconds, so x sweeps ±0.2 once per cycle while y bobs three
			// times between -0.01 and 0.09 around the rest position.
			float theta = Time.timeSinceLevelLoad % (Mathf.PI * 2f);
			float horPos = Mathf.Sin (theta) * 0.2f;
			float vertPos =  Mathf.Cos (theta * 3f) * 0.05f;

			spiderTransform.localPosition = spiderRest + new Vector3 (horPos, vertPos + 0.04f, 0);
		}
	}

	public override void InteractWith () {

		base.InteractWith ();

		if (hasSpider) {
		
			if (InventoryManager.instance.CheckIfHoldingItem ("Tissue")) {
			
				ChoiceBox.instance.DisplayChoice ("Catch spider with tissue?", 
					new ChoiceBox.ChoiceOption[]{ 
						new ChoiceBox.ChoiceOption ("Yes", CatchSpider), 
						new ChoiceBox.ChoiceOption ("No", null)
					}, true
				);
			} else {
			
				DialogManager.instance.DisplayDialog ("spiderCatch", new Actor[]{ Player.instance });
			}
		}
	}

	void CatchSpider() {

		// A full inventory blocks the catch only when more than one tissue is held; with exactly
		// one, the catch goes ahead, and the tissue is removed before the TissueSpider is added.
		if (InventoryManager.instance.IsInventoryFull () && InventoryManager.instance.CheckHowManyHolding ("Tissue") > 1) {

			if (!InventoryManager.instance.gotBag) {
			
				DialogManager.instance.DisplayDialog ("carryingTooMuch", new Actor[]{ Player.instance });

				//Prompts you to get the bag 
				if (QuestManager.instance.GetQuestByName ("Storage Wars").CurrState != QuestState.Complete && QuestManager.instance.GetQuestByName ("Storage Wars").CurrState != QuestState.InProgress) {

					QuestManager.instance.ActivateQuest ("Storage Wars");
				}
			} else {
			
				DialogManager.instance.DisplayDialog ("carryingTooMuchWithBag", new Actor[]{ Player.instance });
			}
		} else {
		
			InventoryManager.instance.RemoveItem ("Tissue");
			InventoryManager.instance.AddItem (new TissueSpider (), 1);

			QuestManager.instance.ActivateQuest ("Playing God");

			hasSpider = false;
			spiderRenderer.gameObject.SetActive (hasSpider);
		}
	}

	#endregion 
}
