using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the NPCs of the loaded zone by room, and drives them each frame: UpdateNPC for those in
/// the active room, OutOfRoomUpdate for the active ones elsewhere.
/// </summary>
public class NPCManager : MonoBehaviour
{
	public static NPCManager instance;

	Dictionary<string, List<NPC>> roomNPCs = new Dictionary<string, List<NPC>>();
	List<NPC> activeOutOfRoomNPCs = new List<NPC>();
	string activeRoomName;

	public void Init()
	{
		instance = this;
	}

	public void AddNewRoomToDictionary(string roomName)
	{
		if (!roomNPCs.ContainsKey(roomName))
		{
			roomNPCs.Add(roomName, new List<NPC>());
		}
	}

	public void AddNPCToRoom(NPC npc, string roomName)
	{
		AddNewRoomToDictionary(roomName);
		if (!roomNPCs[roomName].Contains(npc))
		{
			roomNPCs[roomName].Add(npc);
		}
		if (activeRoomName != null && roomName != activeRoomName && npc.gameObject.activeSelf && !activeOutOfRoomNPCs.Contains(npc))
		{
			activeOutOfRoomNPCs.Add(npc);
		}
		else if (roomName == activeRoomName)
		{
			activeOutOfRoomNPCs.Remove(npc);
		}
	}

	public void RemoveNPCFromRoom(NPC npc, string roomName)
	{
		if (roomNPCs.ContainsKey(roomName))
		{
			roomNPCs[roomName].Remove(npc);
		}
		activeOutOfRoomNPCs.Remove(npc);
	}

	public void RemoveNPCFromActiveOutOfRoomList(NPC npc)
	{
		activeOutOfRoomNPCs.Remove(npc);
	}

	/// <summary>
	/// A copy, so callers may remove or destroy NPCs while going through it. Destroyed NPCs are
	/// dropped first; an unknown room gives an empty array.
	/// </summary>
	public NPC[] GetAllNPCsInRoom(string roomName)
	{
		List<NPC> npcs;
		if (!roomNPCs.TryGetValue(roomName, out npcs))
		{
			return new NPC[0];
		}
		npcs.RemoveAll(npc => npc == null);
		return npcs.ToArray();
	}

	public T[] GetSpecificNPCsTypeInRoom<T>(string roomName) where T : NPC
	{
		List<T> found = new List<T>();
		foreach (NPC npc in GetAllNPCsInRoom(roomName))
		{
			if (npc is T)
			{
				found.Add((T)npc);
			}
		}
		return found.ToArray();
	}

	public string[] GetAllRoomNames()
	{
		return new List<string>(roomNPCs.Keys).ToArray();
	}

	/// <summary>
	/// Forgets every room, when the zone is removed.
	/// </summary>
	public void ClearRooms()
	{
		roomNPCs.Clear();
		activeOutOfRoomNPCs.Clear();
		activeRoomName = null;
	}

	/// <summary>
	/// A thrown or reloaded item: the item's prefab from NPCs/zone/, named after its Item class,
	/// placed in the room and registered with it.
	/// </summary>
	public ItemNPC CreateItemNPC(string itemName, Room room)
	{
		string className = itemName.Replace(" ", string.Empty);
		GameObject prefab = (GameObject)Resources.Load("NPCs/" + WorldManager.instance.GetActiveZone().GetZoneName() + "/" + className);
		GameObject itemObj = Instantiate(prefab, room.GetTransform().position, Quaternion.identity);
		itemObj.name = className;
		itemObj.transform.parent = room.GetTransform();
		itemObj.layer = LayerMask.NameToLayer("NPC");

		ItemNPC item = itemObj.GetComponent<ItemNPC>();
		item.Init(room, true, className);
		AddNPCToRoom(item, room.GetRoomName());
		RegisterNPCWithRoom(item, room);

		Sprite thrownSprite;
		if (item.GetSpriteRenderer() != null && VisualBank.instance.ThrowableItemSprites.TryGetValue(className, out thrownSprite))
		{
			item.GetSpriteRenderer().sprite = thrownSprite;
		}
		return item;
	}

	/// <summary>
	/// Lets the room show, hide and switch the NPC's renderers, particles and collider with its
	/// own, as a load does.
	/// </summary>
	public void RegisterNPCWithRoom(NPC npc, Room room)
	{
		room.AddRendererToRoom(npc.GetSpriteRenderer());
		room.AddDeformRendererToRoom(npc.GetDeformerRenderer());
		room.AddRendererToRoom(npc.GetShadowRenderer());
		room.AddRendererToRoom(npc.GettheLightSpriteRenderer());
		room.AddRendererToRoom(npc.GettheLightOverlayRenderer());
		room.AddParticlesToRoom(npc.GetParticleSystem());
		room.AddColliderToRoom(npc.GetCollider());
	}

	public void UpdateNPCs()
	{
		Zone zone = WorldManager.instance.GetActiveZone();
		if (zone == null || zone.GetActiveRoom() == null)
		{
			return;
		}

		string roomName = zone.GetActiveRoom().GetRoomName();
		if (roomName != activeRoomName)
		{
			SetActiveRoom(roomName);
		}

		foreach (NPC npc in GetAllNPCsInRoom(roomName))
		{
			if (npc != null && npc.gameObject.activeInHierarchy)
			{
				npc.UpdateNPC();
			}
		}
		foreach (NPC npc in activeOutOfRoomNPCs.ToArray())
		{
			if (npc != null && npc.gameObject.activeInHierarchy)
			{
				npc.OutOfRoomUpdate();
			}
		}
	}

	/// <summary>
	/// Rebuilds the out-of-room list from the active NPCs of every other room.
	/// </summary>
	void SetActiveRoom(string roomName)
	{
		activeRoomName = roomName;
		activeOutOfRoomNPCs.Clear();
		foreach (KeyValuePair<string, List<NPC>> room in roomNPCs)
		{
			if (room.Key == roomName)
				continue;

			foreach (NPC npc in room.Value)
			{
				if (npc != null && npc.gameObject.activeSelf)
				{
					activeOutOfRoomNPCs.Add(npc);
				}
			}
		}
	}
}
