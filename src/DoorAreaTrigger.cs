/*
 * Tracks which NPCs stand inside a door's trigger area and saves that set by guID. When a food
 * item NPC enters, eating NPCs waiting in the linked door's area that accept that item are sent
 * through to this door's room. Those NPCs are then dropped from the other trigger's set. Door.Init
 * must call Init before any trigger event fires, because the feeding lookup goes through the
 * attached door.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorAreaTrigger : UniqueSaveable
{
	protected Door attatchedDoor;

	/// <summary>
	/// Names and NPC objects are kept in step. The names list is the duplicate guard and is what
	/// gets saved.
	/// </summary>
	protected List<string> containedNPCsNames = new List<string>();
	protected List<NPC> containedNPCs = new List<NPC>();

	public List<NPC> ContainedNPCs
	{
		get
		{
			return containedNPCs;
		}
	}

	public virtual void Init(Door theMaster)
	{
		attatchedDoor = theMaster;
	}

	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		NPC theNPC = other.gameObject.GetComponent<NPC>();
		if (theNPC != null && !containedNPCsNames.Contains(theNPC.guID))
		{
			containedNPCs.Add(theNPC);
			containedNPCsNames.Add(theNPC.guID);

			//Check if this is a feeding trigger
			if (theNPC is ItemNPC)
			{
				// The linked door is found in the active zone by the attached door's link names.
				Door connectingDoor = WorldManager.instance.GetActiveZone().GetDoorByName(attatchedDoor.ConnectingDoor, attatchedDoor.ConnectingRoom);
				List<NPC> NPCsInConnectingDoorTrigger = connectingDoor.GetDoorAreaTrigger().ContainedNPCs;
				//Find if any of the cotnained NPCs in the room can eat the food item
				List<NPC> NPCRemoveList = new List<NPC>();
				for (int i = 0; i < NPCsInConnectingDoorTrigger.Count; i++)
				{
					// Matching is skipped entirely while the world is transitioning. An eater
					// qualifies when its FoodItemList contains the entering item's itemName.
					if (!WorldManager.instance.transitioning &&  NPCsInConnectingDoorTrigger[i] is EatingNPC && ((EatingNPC)NPCsInConnectingDoorTrigger[i]).FoodItemList.Contains(((ItemNPC)theNPC).itemName))
					{
						// NPC will transition to current room.
						NPCsInConnectingDoorTrigger[i].GetCollider().enabled = true;
						NPCsInConnectingDoorTrigger[i].TransitionToNewRoom(this.attatchedDoor.ParentRoom.GetRoomName(), this.attatchedDoor.gameObject.name, 0.5f);
						NPCRemoveList.Add(NPCsInConnectingDoorTrigger[i]);
					}
				}
				// Removal happens in a second pass. Removing inside the first loop would shift the
				// list being indexed and skip entries.
				for (int i = 0; i < NPCRemoveList.Count; i++)
				{
					connectingDoor.GetDoorAreaTrigger().RemoveNPC(NPCRemoveList[i]);
				}
			}
		}
	}

	protected virtual void OnTriggerExit2D(Collider2D other)
	{
		// Exits reported while either collider is disabled or either object is inactive are
		// ignored, so NPCs stay recorded through those.
		if (GetComponent<Collider2D>().enabled && gameObject.activeSelf && other.enabled && other.gameObject.activeSelf)
		{
			NPC theNPC = other.gameObject.GetComponent<NPC>();
			if (theNPC != null)
			{
				containedNPCs.Remove(theNPC);
				containedNPCsNames.Remove(theNPC.guID);
			}
		}
	}

	public virtual void RemoveNPC(NPC toRemove)
	{
		containedNPCs.Remove(toRemove);
		containedNPCsNames.Remove(toRemove.guID);
	}

	[System.Serializable]
	public class DoorAreaTriggerLoadPackage : UniqueSaveableLoadPackage
	{
		public List<string> containedNPCsNames2 = new List<string>();

		public DoorAreaTriggerLoadPackage(List<string> containedNPCsState)
		{
			containedNPCsNames2 = containedNPCsState;
		}
	}

	public override UniqueSaveableLoadPackage GetLoadPackage()
	{
		// The package holds the same names list object, not a separate one.
		return new DoorAreaTriggerLoadPackage(containedNPCsNames);
	}

	public override void LoadPackageData(UniqueSaveableLoadPackage package)
	{
		base.LoadPackageData(package);
		// The NPC list is refilled only with NPCs currently in the parent room whose guID was
		// saved, and they are added to whatever the list already holds.
		containedNPCsNames = ((DoorAreaTriggerLoadPackage)package).containedNPCsNames2;
		NPC[] allRoomNPCs = NPCManager.instance.GetAllNPCsInRoom(attatchedDoor.ParentRoom.gameObject.name);
		for (int i = 0; i < allRoomNPCs.Length; i++)
		{
			if (allRoomNPCs[i]  != null && containedNPCsNames.Contains(allRoomNPCs[i].guID))
			{
				containedNPCs.Add(allRoomNPCs[i]);
			}
		}
	}
}
