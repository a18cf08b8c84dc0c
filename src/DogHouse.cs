/*
 * Shows one of two player dialogs when the dog house is used, switching to the second once the
 * view quest is complete.
 */
using UnityEngine;

public class DogHouse : Furniture
{
	public override void InteractWith()
	{
		base.InteractWith();
		if(QuestManager.instance.GetQuestByName("Going To Miss That View").CurrState != QuestState.Complete)
		{
			DialogManager.instance.DisplayDialog("dogHouse", new Actor[] { Player.instance }, false, null, true);
		}
		else
		{
			DialogManager.instance.DisplayDialog("dogHouse1", new Actor[] { Player.instance }, false, null, true);
		}
	}
}
