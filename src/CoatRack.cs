/*
 * Shows whether a plane ticket still hangs on the coat rack, and hands the ticket over during the
 * "Leaving The Nest" quest. Init syncs the animator flag with quest progress. InteractWith then
 * either gives the ticket and completes the FindTicket objective, or reminds the player that they
 * hid it.
 */
using UnityEngine;

public class CoatRack : Furniture 
{
    public Animator coatRackAni;
    /// <summary>
    /// Starts true and turns false once the ticket is taken, or when quest progress in Init shows
    /// it already was.
    /// </summary>
    bool hasTicket = true;

    public override void Init(Room theParent)
    {
        base.Init(theParent);
		coatRackAni.SetBool("hasTicket",hasTicket);

		Quest gettingBackInQuest = QuestManager.instance.GetQuestByName("Leaving The Nest");
		if(gettingBackInQuest.CurrState == QuestState.Complete || gettingBackInQuest.IsObjectiveComplete("FindTicket"))
		{
			hasTicket = false;
			coatRackAni.SetBool("hasTicket",hasTicket);
		}
    }

	public override void InteractWith ()
	{
		base.InteractWith ();

		if(QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.InProgress)
		{
			if(hasTicket ==true)
			{
				//add your ticket, if you don't you'll have to hide again
				if(InventoryManager.instance.AddItem(new PlaneTicket(),1,true))
				{
					hasTicket = false;
					coatRackAni.SetBool("hasTicket",hasTicket);
					QuestManager.instance.GetQuestByName("Leaving The Nest").CompleteObjective("FindTicket");
				}
			}
		}
		else if(QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.Available && hasTicket == true)
		{
			//tell the player they hid their ticket
            DialogManager.instance.DisplayDialog("hiddenPlaneTicket", new Actor[]{Player.instance},false,null,true);
		}
	}

}
