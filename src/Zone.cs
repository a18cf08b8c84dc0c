using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a zone prefab. Its Room children are the zone's rooms (by GameObject name); one is
/// active at a time and the others are hidden. It moves the player from room to room through
/// doors.
/// </summary>
public class Zone : MonoBehaviour
{
	/// <summary>
	/// Room a new game starts in; empty means the first room of the prefab.
	/// </summary>
	public string startingRoom = string.Empty;

	Dictionary<string, Room> roomBank = new Dictionary<string, Room>();
	Room activeRoom;
	Room nextRoom;
	Door exitDoor;
	Door enterDoor;

	/// <summary>
	/// Inits every room. With loadNPCs the NPCs placed in the rooms are initialised and the
	/// starting room made active; without, they are removed (a load creates the saved ones) and
	/// ForceActiveRoom comes later.
	/// </summary>
	public void Init(bool loadNPCs)
	{
		Room[] rooms = GetComponentsInChildren<Room>(true);
		Dictionary<Room, List<NPC>> placedNPCs = new Dictionary<Room, List<NPC>>();
		for (int i = 0; i < rooms.Length; i++)
		{
			roomBank[rooms[i].GetRoomName()] = rooms[i];
			placedNPCs[rooms[i]] = GetPlacedNPCs(rooms[i]);
		}

		if (!loadNPCs)
		{
			foreach (List<NPC> npcs in placedNPCs.Values)
			{
				foreach (NPC npc in npcs)
				{
					npc.gameObject.SetActive(false);
					Destroy(npc.gameObject);
				}
			}
		}

		for (int i = 0; i < rooms.Length; i++)
		{
			rooms[i].Init();
			// A room's own Start waits for its first turn as the active room.
			rooms[i].enabled = false;
		}

		if (loadNPCs)
		{
			for (int i = 0; i < rooms.Length; i++)
			{
				foreach (NPC npc in placedNPCs[rooms[i]])
				{
					npc.Init(rooms[i], false);
					NPCManager.instance.AddNPCToRoom(npc, rooms[i].GetRoomName());
					NPCManager.instance.RegisterNPCWithRoom(npc, rooms[i]);
				}
			}

			Room start = rooms[0];
			if (startingRoom != string.Empty && roomBank.ContainsKey(startingRoom))
			{
				start = roomBank[startingRoom];
			}
			activeRoom = start;
			ShowOnlyActiveRoom();
			WakeActiveRoom();
		}
	}

	/// <summary>
	/// The room's own NPCs; one inside another NPC (such as the fence hole's squirrel) is part of
	/// that NPC.
	/// </summary>
	List<NPC> GetPlacedNPCs(Room room)
	{
		List<NPC> placed = new List<NPC>();
		foreach (NPC npc in room.GetComponentsInChildren<NPC>(true))
		{
			bool nested = false;
			for (Transform t = npc.transform.parent; t != room.transform; t = t.parent)
			{
				if (t.GetComponent<NPC>() != null)
				{
					nested = true;
				}
			}
			if (!nested)
			{
				placed.Add(npc);
			}
		}
		return placed;
	}

	public string GetZoneName()
	{
		return gameObject.name;
	}

	public Room GetActiveRoom()
	{
		return activeRoom;
	}

	public Room GetRoomByName(string roomName)
	{
		Room room;
		roomBank.TryGetValue(roomName, out room);
		return room;
	}

	public Door GetDoorByName(string doorName, string roomName)
	{
		return GetRoomByName(roomName).GetDoorByName(doorName);
	}

	/// <summary>
	/// Starts the walk into roomName: the room being left falls asleep, the new one is shown with
	/// its entering door open, and the player and camera move there. The player's move calls
	/// RoomTransitionComplete (through WorldManager) when it ends.
	/// </summary>
	public void TransitionRooms(string roomName, string exitingDoor, string enteringDoor, float transitionTime, float transitionDelay)
	{
		nextRoom = GetRoomByName(roomName);
		exitDoor = activeRoom.GetDoorByName(exitingDoor);
		enterDoor = nextRoom.GetDoorByName(enteringDoor);

		foreach (NPC npc in NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName()))
		{
			npc.RoomSleep();
		}

		nextRoom.SetRenderersEnabled(true);
		enterDoor.SetDoorToOpen();
		enterDoor.EnableHeader();

		Transform exitPoint = enterDoor.GetExitPoint();
		Vector3 arrival = (exitPoint != null ? exitPoint.position : enterDoor.GetTransform().position) + enterDoor.entranceOffset;
		arrival.z = Player.instance.GetWorldPosition().z;
		Player.instance.MovePlayerToNewRoom(arrival, transitionTime, transitionDelay);

		Vector3 roomPosition = nextRoom.GetTransform().position;
		GameCamera.instance.MoveCamera(new Vector3(roomPosition.x, roomPosition.y, 0.0f), transitionTime, transitionDelay);
	}

	/// <summary>
	/// Ends the walk: the old room is hidden, its door shut, the door behind the player closes,
	/// and the new room becomes active and wakes.
	/// </summary>
	public void RoomTransitionComplete()
	{
		Room previousRoom = activeRoom;
		activeRoom = nextRoom;
		nextRoom = null;

		exitDoor.SetDoorToClosed();
		enterDoor.CloseAnimation(0.0f);
		if (previousRoom != activeRoom)
		{
			previousRoom.SetRenderersEnabled(false);
		}
		// Shown again last: every SetRenderersEnabled call pauses or resumes the baby's wander,
		// so the room shown last leaves it wandering.
		activeRoom.SetRenderersEnabled(true);
		activeRoom.enabled = true;

		WakeActiveRoom();
		PathfindingManager.instance.UpdatePathfinding();
	}

	/// <summary>
	/// Makes roomName active at once, after a load. The caller then activates its NPCs and
	/// saveables itself.
	/// </summary>
	public void ForceActiveRoom(string roomName)
	{
		activeRoom = GetRoomByName(roomName);
		ShowOnlyActiveRoom();
		activeRoom.RoomAwake();
		foreach (NPC npc in NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName()))
		{
			if (npc.gameObject.activeInHierarchy)
			{
				npc.RoomAwake();
			}
		}
		PathfindingManager.instance.UpdatePathfinding();
	}

	public void RemoveZone()
	{
		NPCManager.instance.ClearRooms();
		Destroy(gameObject);
	}

	/// <summary>
	/// Hides every other room first and shows the active one last (see RoomTransitionComplete).
	/// </summary>
	void ShowOnlyActiveRoom()
	{
		foreach (Room room in roomBank.Values)
		{
			if (room != activeRoom)
			{
				room.SetRenderersEnabled(false);
			}
		}
		activeRoom.SetRenderersEnabled(true);
		activeRoom.enabled = true;
	}

	/// <summary>
	/// Wakes the active room: its furniture, then its NPCs (activated, then woken if active) and
	/// its saveables.
	/// </summary>
	void WakeActiveRoom()
	{
		activeRoom.RoomAwake();

		NPC[] npcs = NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName());
		foreach (NPC npc in npcs)
		{
			npc.RoomActivate();
		}
		foreach (NPC npc in npcs)
		{
			if (npc != null && npc.gameObject.activeInHierarchy)
			{
				npc.RoomAwake();
			}
		}

		foreach (UniqueSaveable saveable in activeRoom.GetUniqueSaveable())
		{
			saveable.RoomActivate();
		}
	}
}
