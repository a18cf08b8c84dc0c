/*
 * Acts as a pickup: interacting hides it, removes it from the out-of-room NPC list, gives the
 * player the bag and an 8 by 4 inventory, shows the backpack and completes the bag quest and
 * objective.
 */
using UnityEngine;

public class BagNPC : NPC
{
    public override void InteractWith()
    {
        base.InteractWith();

        NPCManager.instance.RemoveNPCFromActiveOutOfRoomList(this);
        base.gameObject.SetActive(false);
        InventoryManager.instance.gotBag = true;
        InventoryManager.instance.gotBagOnce = true;
        QuestManager.instance.CompleteQuest("Storage Wars");
        InventoryManager.instance.SetNewInventoryDimensions(8, 4);
        Player.instance.ActivateBackpackVisuals();

        QuestManager.instance.GetQuestByName("Leaving The Nest").CompleteObjective("FindBackpack");
    }
}
