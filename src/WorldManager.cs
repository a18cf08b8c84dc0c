/*
 * Runs the world: Init publishes a static instance, the manager owns the active Zone, drives
 * player, NPC and active-room furniture updates each frame, and gates room transitions with the
 * transitioning flag. SaveGame gathers stats, player, audio settings, inventory flags, every
 * room's NPCs, furniture and unique saveables, inventory items and quests into one WorldData and
 * binary-serialises it under the persistent data path. LoadGame either starts a new game or
 * rebuilds that state in LoadRoutine once the saved zone has loaded. Zones load asynchronously
 * from Resources, replacing the current one, and the death count is kept in its own small file.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ACTS ON HIGH LEVEL OBJECTS TO KEEP VISIBLE OBJECTS UP TO DATE
/// 
/// TRANSITIONS ZONES AND ROOMS
/// SAVES AND LOADS FILES
/// 
/// </summary>
public class WorldManager : MonoBehaviour {

	/// <summary>
	/// Set in Init; other code reaches the manager through it, so Init must run first.
	/// </summary>
	public		static		WorldManager		instance;
				/// <summary>
				/// Set by LoadGame when a save exists and read near the end of LoadRoutine to start
				/// the hum player once, then cleared.
				/// </summary>
				bool								justLoaded;
				/// <summary>
				/// Replaced by LoadZoneFromResourceAsync only after a prefab loads, so it is null
				/// until the first zone finishes loading.
				/// </summary>
				Zone								activeZone;
	
	public				bool				transitioning;		// tells us if the manager is transitioning between zones and rooms, ie. don't allow player to move around
	private				Dictionary<string, Room>		RoomBank									=	new Dictionary<string, Room>();

	public				bool				JustLoaded
												{	get	{	return	justLoaded;	}
													set	{	justLoaded	=	value;	}		}

	#region General Methods
	public void Init() {
		
		instance = this;
		
	}
	
	/// <summary>
	/// Starts the opening zone: the player is hidden without control, PlayerHouse loads with the
	/// zone creating its own NPCs, and music switches to track 2 with false, where LoadRoutine
	/// passes true.
	/// </summary>
	public void LoadZoneOne() {
		
		Player.instance.HidePlayerAndRemoveControl();
		
		LoadZone("PlayerHouse", true);
		
		MusicSelector.instance.StopTracks();
		MusicSelector.instance.PlayTrack(2, false);
		
	}
	
	#endregion
	#region Start Up
	/// <summary>
	/// Used when no save file exists: hides the main UI, disables menus and hands over to GamePanel
	/// to start the game.
	/// </summary>
	public void FreshStart() {
		
		// hide the main ui
		MainUiRoot.instance.SetAlpha(0);
		
		MainMenuManager.instance.DisableMenus();
		
		GamePanel.instance.StartGame();
		
	}
	/// <summary>
	/// Adds one death, then writes the updated count to the death file; SetupDeathStat writes the
	/// same file without incrementing. File.Create truncates, so each write replaces the previous
	/// count.
	/// </summary>
	public void SaveDeathStat(){
		
		PersistantStatsManager.instance.AddDeathCount(1);
        
        DeathData data = new DeathData();
        data.numberOfDeaths = PersistantStatsManager.instance.theStats.numberOfDeaths;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/MSVdeathData.dat");
        bf.Serialize(file, data);
        file.Close();
	}
	public void SetupDeathStat(){

        DeathData data = new DeathData();
        data.numberOfDeaths = PersistantStatsManager.instance.theStats.numberOfDeaths;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/MSVdeathData.dat");
        bf.Serialize(file, data);
        file.Close();
    }
	
	#endregion
	#region Save Logic

	/// <summary>
	/// Builds one WorldData snapshot and overwrites the world save; quitApp closes the application
	/// only after the file is written and closed.
	/// </summary>
	public void SaveGame(bool quitApp){
		
		// wanted to save game meta data:	stats, quest states, inventory
		// save player data: position, zone and room
		// save NPC's: instanitable NPCs
		WorldData worldInfo = new WorldData();
		
		#region Find/Save World Data In General
		worldInfo.theStats				=	PersistantStatsManager.instance.theStats;
		worldInfo.currZone				=	activeZone.GetZoneName();
		worldInfo.currRoom				=	activeZone.GetActiveRoom().GetRoomName();
		// Player position is stored relative to the active room's origin, e.g. the player at (12,
		// 5) in a room at (10, 0) saves (2, 5); LoadRoutine adds the room position back. Only x
		// and y are kept.
		Vector3 playerPos = Player.instance.GetWorldPosition() - activeZone.GetActiveRoom().GetTransform().position;
		worldInfo.playerX				=	playerPos.x;
		worldInfo.playerY				=	playerPos.y;
		worldInfo.playerStrength        = Player.instance.playerStrength;
		worldInfo.statusEffects         = Player.instance.GetStatusEffects();
		worldInfo.questStates			=	QuestManager.instance.GetQuestData();
		worldInfo.timeOfDay				=	DayNightManager.instance.GetTimeOfDay();
		worldInfo.musicValue = MusicControls.instance.musicValue;
		worldInfo.SFXvalue = SFXControls.instance.SFXvalue;
		worldInfo.textSpeedValue = TextSpeedControls.instance.textSpeedValue;
		worldInfo.currentTextScrollSpeed = DialogManager.instance.currentTextScrollSpeed;
		worldInfo.musicVolume = MixerBusControl.instance.MusicVolume;
		worldInfo.sfxVolume = MixerBusControl.instance.SfxVolume;
		worldInfo.trackNumber = MusicSelector.instance.TrackNumber;
		worldInfo.track1Intensity = MusicSelector.instance.Track1Intensity;
		worldInfo.track2Intensity = MusicSelector.instance.Track2Intensity;
		worldInfo.track3Intensity = MusicSelector.instance.Track3Intensity;
		worldInfo.track1Position = MusicSelector.instance.Track1Position;
		worldInfo.track2Position = MusicSelector.instance.Track2Position;
		worldInfo.track3Position = MusicSelector.instance.Track3Position;
		worldInfo.gotBag = InventoryManager.instance.gotBag;
		worldInfo.gotBagOnce = InventoryManager.instance.gotBagOnce;
		worldInfo.gotFunds = InventoryManager.instance.gotFunds;
		worldInfo.gotFlower = InventoryManager.instance.gotFlower;
		worldInfo.dadTVoff = InventoryManager.instance.dadTVoff;
		worldInfo.trackTwoIntensityOnce = InventoryManager.instance.trackTwoIntensityOnce;
		worldInfo.enteredHallwayOnce = InventoryManager.instance.enteredHallwayOnce;
		worldInfo.feetItemPositionX = InventoryManager.instance.feetItemPositionX;
		worldInfo.feetItemPositionY = InventoryManager.instance.feetItemPositionY;
		worldInfo.feetItemOnce = InventoryManager.instance.feetItemOnce;
		worldInfo.bodyItemPositionX = InventoryManager.instance.bodyItemPositionX;
		worldInfo.bodyItemPositionY = InventoryManager.instance.bodyItemPositionY;
		worldInfo.bodyItemOnce = InventoryManager.instance.bodyItemOnce;
		worldInfo.headItemPositionX = InventoryManager.instance.headItemPositionX;
		worldInfo.headItemPositionY = InventoryManager.instance.headItemPositionY;
		worldInfo.headItemOnce = InventoryManager.instance.headItemOnce;
		worldInfo.hasBackpack = Player.instance.hasBackpack;
		worldInfo.humVolume = HumSelector.instance.HumVolume;
		worldInfo.humNumber = HumSelector.instance.HumNumber;
		#endregion
		#region Find/Save NPC Data
		// Rooms come from NPCManager, and each name must also resolve through
		// activeZone.GetRoomByName for its furniture and unique saveables.
		string[] roomNames = NPCManager.instance.GetAllRoomNames();
		List<RoomData> rdatas = new List<RoomData>();
		for(int r = 0; r < roomNames.Length; r++){
			
			NPC[] rnpcs = NPCManager.instance.GetAllNPCsInRoom(roomNames[r]);
			List<NPCData> npdatas = new List<NPCData>(rnpcs.Length);
			for(int n = 0; n < rnpcs.Length; n++){
				Vector3 npcPos = rnpcs[n].LocalPosition;
				// Each NPC records guID, object name, local position, z rotation, whether it was
				// created dynamically and its own load package; LoadRoutine uses the name to find
				// the prefab or item again.
				npdatas.Add(new NPCData(rnpcs[n].guID, rnpcs[n].gameObject.name, npcPos.x, npcPos.y, rnpcs[n].transform.localEulerAngles.z, rnpcs[n].WasCreatedDynamically, rnpcs[n].GetLoadPackage()));
			}
			
			Furniture[] fur = activeZone.GetRoomByName(roomNames[r]).GetFurniture();
			List<FurnitureData> furdatas = new List<FurnitureData>(fur.Length);
			for(int f = 0; f < fur.Length; f++){
				
				furdatas.Add(new FurnitureData(fur[f].gameObject.name, fur[f].GetLoadPackage()));
				
			}
			UniqueSaveable[] uniqueSaveableFurniture = activeZone.GetRoomByName(roomNames[r]).GetUniqueSaveable();
			List<UniqueSaveableData> uniqueSaveableData = new List<UniqueSaveableData>(uniqueSaveableFurniture.Length);
			for(int f = 0; f < uniqueSaveableFurniture.Length; f++){
				
				uniqueSaveableData.Add(new UniqueSaveableData(uniqueSaveableFurniture[f].gameObject.name, uniqueSaveableFurniture[f].GetLoadPackage()));
				
			}
			RoomData rd = new RoomData(roomNames[r], npdatas, furdatas, uniqueSaveableData);
			rdatas.Add(rd);
		}
		
		worldInfo.roomDatas = rdatas;
		
		#endregion
		#region Find/Save Inventory Items
		
		int width = InventoryManager.instance.GetInventoryWidth();
		int height = InventoryManager.instance.GetInventoryHeight();
		
		List<string> inames = new List<string>();
		List<int> icounts = new List<int>();
		List<int> iindexes = new List<int>();
		
		// Only slots holding an item are saved, along with their index, so the three lists stay
		// aligned entry for entry; e.g. items in slots 0 and 3 give indexes [0, 3].
		InventoryManager.ItemHeld[] ihs = InventoryManager.instance.GetItemsHeld();
		for(int i = 0; i < ihs.Length; i++){
			
			if(ihs[i].theItem != null){
				inames.Add(ihs[i].theItem.GetName());
				icounts.Add(ihs[i].amount);
				iindexes.Add(ihs[i].theIndex);
			}
		}
		
		EquipableItem[] eqItems = InventoryManager.instance.GetEquippedItems();
		string[] eqItemsNames = new string[eqItems.Length];
		
		// One entry per equip slot, with an empty string for an empty slot, so positions match
		// GetEquippedItems.
		for(int e = 0; e < eqItems.Length; e++){
			
			if(eqItems[e] != null){
				eqItemsNames[e] = eqItems[e].GetName();
			} else {
				eqItemsNames[e] = string.Empty;
			}
			
		}
		InventoryData inven = new InventoryData(width, height, inames.ToArray(), icounts.ToArray(), iindexes.ToArray(), eqItemsNames);
		
		worldInfo.inventoryData = inven;
		
		#endregion
		#region Find/Save Quest States
		
		List<QuestData> quests = new List<QuestData>();
		
		Dictionary<string, Quest> questBank = QuestManager.instance.GetQuestBank();
		foreach(KeyValuePair<string, Quest> iq in questBank){
			
			// Objective tags and completion flags go into parallel arrays of equal length, read
			// back pairwise in LoadRoutine.
			List<QuestObjective> objs = iq.Value.GetObjectives();
			string[] strs = new string[objs.Count];
			bool[] boos = new bool[objs.Count];
			
			for(int o = 0; o < objs.Count; o++){
				
				strs[o] = objs[o].tag;
				boos[o] = objs[o].isComplete;
				
			}			
			
			quests.Add(new QuestData(iq.Key, iq.Value.CurrState, strs, boos));
			
		}
		
		worldInfo.questStates = quests;
		
		#endregion
		
		// SAVE THE GAME
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/MSVworldData.dat");
		bf.Serialize(file, worldInfo);		
		file.Close();
		
		if(quitApp){
			Application.Quit();
		}
		
	}
	/// <summary>
	/// The save file decides between restoring and a fresh start; justLoaded is set before the
	/// routine so its end starts the hum player once.
	/// </summary>
	public void LoadGame(){
		
		if(File.Exists(Application.persistentDataPath + "/MSVworldData.dat")){
			
			justLoaded = true;
			
			StartCoroutine(LoadRoutine());
			
		} else {
			
			FreshStart();
			
		}
	}
	
	/// <summary>
	/// Everything here runs before the first yield, so the death count is already replaced when
	/// StartCoroutine returns to LoadRoutine.
	/// </summary>
	IEnumerator LoadDeathsRoutine(){
		
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new SaveBinder();
		using(FileStream file = File.Open(Application.persistentDataPath + "/MSVdeathData.dat", FileMode.Open)){
			DeathData deathData = (DeathData)bf.Deserialize(file);
			PersistantStatsManager.instance.theStats.numberOfDeaths = deathData.numberOfDeaths;
		}
		yield return null;
	}
	
	/// <summary>
	/// Restores a save in a fixed order: stats, quests and inventory flags; then the saved zone is
	/// loaded and awaited before room contents are rebuilt, since those need the zone's rooms; then
	/// audio, time of day and inventory items; and the player is placed and shown last.
	/// </summary>
	IEnumerator LoadRoutine(){
		
		//create binary formatter
		BinaryFormatter bf = new BinaryFormatter();
		// only the save's own types may be built from the file
		bf.Binder = new SaveBinder();
		//open file, closed at the end of the block even when reading it fails
		WorldData worldData;
		using(FileStream file = File.Open(Application.persistentDataPath + "/MSVworldData.dat", FileMode.Open)){
			//get data from the file
			worldData = (WorldData)bf.Deserialize(file);
		}
		
		// Load the invisible overall level data
		PersistantStatsManager.instance.theStats = worldData.theStats;
		// Runs after theStats is replaced, so the count from the death file overrides the one
		// stored in the world save.
		if(File.Exists(Application.persistentDataPath + "/MSVdeathData.dat")){
			
			StartCoroutine(LoadDeathsRoutine());
		}
		// Each objective is explicitly completed or uncompleted, so the result matches the save
		// whatever the quest held before loading.
		for(int q = 0; q < worldData.questStates.Count; q++){
			
			QuestData qt = worldData.questStates[q];
			
			QuestManager.instance.SetQuestState(qt.name, qt.state);
			
			for(int o = 0; o < qt.objectives.Length; o++){
				
				if(qt.objectiveStatuses[o]){
					QuestManager.instance.CompleteObjective(qt.name, qt.objectives[o]);
				} else {
					QuestManager.instance.UnCompleteObjective(qt.name, qt.objectives[o]);
				}
				
			}
		}
		
		InventoryManager.instance.gotBag = worldData.gotBag;
		InventoryManager.instance.gotBagOnce = worldData.gotBagOnce;
		InventoryManager.instance.gotFunds = worldData.gotFunds;
		InventoryManager.instance.gotFlower = worldData.gotFlower;
		InventoryManager.instance.dadTVoff = worldData.dadTVoff;
		InventoryManager.instance.trackTwoIntensityOnce = worldData.trackTwoIntensityOnce;
		InventoryManager.instance.enteredHallwayOnce = worldData.enteredHallwayOnce;
		InventoryManager.instance.feetItemPositionX = worldData.feetItemPositionX;
		InventoryManager.instance.feetItemPositionY = worldData.feetItemPositionY;
		InventoryManager.instance.feetItemOnce = worldData.feetItemOnce;
		InventoryManager.instance.bodyItemPositionX = worldData.bodyItemPositionX;
		InventoryManager.instance.bodyItemPositionY = worldData.bodyItemPositionY;
		InventoryManager.instance.bodyItemOnce = worldData.bodyItemOnce;
		InventoryManager.instance.headItemPositionX = worldData.headItemPositionX;
		InventoryManager.instance.headItemPositionY = worldData.headItemPositionY;
		InventoryManager.instance.headItemOnce = worldData.headItemOnce;
		Player.instance.GetSpriteRenderer().enabled = false;//	<- on 1st appearance in level, gets re-enabled at bottom of this fxn.
		Player.instance.hasBackpack = worldData.hasBackpack;
		Player.instance.LoadStatusEffects(worldData.statusEffects);
		// Clean up base layer objects to prepare for new zone loading
		if(activeZone != null){
			// The current zone is removed first; activeZone is only replaced once the new prefab
			// has loaded.
			activeZone.RemoveZone();
		}
		
		// Yielding on the nested coroutine waits until the zone is instantiated and initialised
		// with loadNPCs false, so NPCs come only from the save below.
		yield return StartCoroutine(LoadZoneFromResourceAsync(worldData.currZone, false));
		
		Dictionary<string,GameObject> allFurnitures = new Dictionary<string,GameObject>();
		// Both lookups are keyed by object name over the whole zone hierarchy; where names repeat,
		// the first object found depth-first is the one restored.
		GetAllFurnitures(ref allFurnitures, instance.activeZone.transform);
		
		Dictionary<string, GameObject> allUniqueSaveable = new Dictionary<string,GameObject>();
		GetAllUniqueSaveable(ref allUniqueSaveable, instance.activeZone.transform);
		
		List<RoomData> roomData = worldData.roomDatas;
		for(int r = 0; r < roomData.Count; r++){
		
			string currentRoomName = roomData[r].name;
			List<NPCData> npcStats = roomData[r].npcs;
			List<FurnitureData> furStats = roomData[r].furniture;
			List<UniqueSaveableData> uniqueSaveableData = roomData[r].uniqueSaveable;
			
			Room nroom = instance.GetActiveZone().GetRoomByName(currentRoomName);
			for(int n = 0; n < npcStats.Count; n++){
				
				// Placed NPCs are rebuilt from the prefab at NPCs/<zone>/<name>; dynamically
				// created ones are recreated through NPCManager.CreateItemNPC.
				if(!npcStats[n].dynamicallyCreated){
					
					GameObject npcObj = (GameObject)Resources.Load("NPCs/" + worldData.currZone + "/" + npcStats[n].name);
					
					// An NPC named Bag is skipped once gotBagOnce is set, so a picked-up bag does
					// not come back; every other name is always rebuilt.
					if(!(npcStats[n].name == "Bag")  || (npcStats[n].name == "Bag" && !worldData.gotBagOnce) ){
						// Rotation is applied at creation, while position is set after parenting
						// because the saved coordinates are local to the room.
						GameObject nobj = GameObject.Instantiate(npcObj, Vector3.zero, Quaternion.Euler(new Vector3(0,0,npcStats[n].rotation)));
						nobj.name = npcObj.name;
						nobj.transform.parent = nroom.GetTransform();
						nobj.transform.localPosition = new Vector3(npcStats[n].posX, npcStats[n].posY, 0);
						nobj.layer = LayerMask.NameToLayer("NPC");
						NPC npc = nobj.GetComponent<NPC>();
						// The saved guID is set before Init so the NPC keeps its saved identity;
						// its package data is applied last, after registration with NPCManager and
						// the room.
						npc.guID = npcStats[n].guID;
						npc.Init(nroom, npcStats[n].dynamicallyCreated);
						NPCManager.instance.AddNPCToRoom(npc, nroom.GetRoomName());
						
						nroom.AddRendererToRoom(npc.GetSpriteRenderer());
						nroom.AddDeformRendererToRoom(npc.GetDeformerRenderer());
						nroom.AddRendererToRoom(npc.GetShadowRenderer());
						nroom.AddRendererToRoom(npc.GettheLightSpriteRenderer());
						nroom.AddRendererToRoom(npc.GettheLightOverlayRenderer());
						nroom.AddParticlesToRoom(npc.GetParticleSystem());
						nroom.AddColliderToRoom(npc.GetCollider());
					
						npc.LoadPackageData(npcStats[n].loadPackage);					
					
					} else {
						continue;
					}
				
				} else {
					
					// These NPCs get back only guID, local position and rotation; no load package
					// is applied to them here.
					NPC nobj = NPCManager.instance.CreateItemNPC(npcStats[n].name, nroom);
					nobj.guID = npcStats[n].guID;
					nobj.transform.localPosition = new Vector3(npcStats[n].posX, npcStats[n].posY, 0);
					nobj.transform.rotation = Quaternion.Euler(new Vector3(0,0,npcStats[n].rotation));
				}
			}
			
			for(int f = 0; f < furStats.Count; f++){
			
				// load from there
				GameObject fobj = allFurnitures.ContainsKey(furStats[f].name) ? allFurnitures[furStats[f].name] : null;
				
				if(fobj != null){
					
					Furniture furn = fobj.GetComponent<Furniture>();
					
					if(furn != null){
					
						furn.LoadPackageData(furStats[f].loadPackage);
					
					}
				}
				
			}
			
			for(int f = 0; f < uniqueSaveableData.Count; f++){
			
				// load from there
				GameObject fobj = allUniqueSaveable.ContainsKey(uniqueSaveableData[f].name) ? allUniqueSaveable[uniqueSaveableData[f].name] : null;
				
				if(fobj != null){
					
					UniqueSaveable us = fobj.GetComponent<UniqueSaveable>();
					
					if(us != null){
					
						us.LoadPackageData(uniqueSaveableData[f].loadPackage);
					
					}
				}
			}
		}
		
		MusicControls.instance.musicValue = worldData.musicValue;
		SFXControls.instance.SFXvalue = worldData.SFXvalue;
		TextSpeedControls.instance.textSpeedValue = worldData.textSpeedValue;
		DialogManager.instance.currentTextScrollSpeed = worldData.currentTextScrollSpeed;
		
		MixerBusControl.instance.MusicVolume = worldData.musicVolume;
		MixerBusControl.instance.SfxVolume = worldData.sfxVolume;
		MusicSelector.instance.TrackNumber = worldData.trackNumber;
		MusicSelector.instance.Track1Intensity = worldData.track1Intensity;
		MusicSelector.instance.Track2Intensity = worldData.track2Intensity;
		MusicSelector.instance.Track3Intensity = worldData.track3Intensity;
		
		MusicSelector.instance.Track1Position = worldData.track1Position;
		MusicSelector.instance.Track2Position = worldData.track2Position;
		MusicSelector.instance.Track3Position = worldData.track3Position;
		
		// Tracks are stopped and the saved track restarted with true only after its intensities
		// and positions are restored.
		MusicSelector.instance.StopTracks();
		MusicSelector.instance.PlayTrack(worldData.trackNumber, true);
		
		HumSelector.instance.HumVolume = worldData.humVolume;
		HumSelector.instance.HumNumber = worldData.humNumber;
		DayNightManager.instance.SetTimeOfDay(worldData.timeOfDay);
		
		InventoryData inventoryData			=	worldData.inventoryData;
		// Dimensions are set before any item is added; items then go back one at a time through
		// AddItem rather than into their saved slot indexes.
		InventoryManager.instance.SetNewInventoryDimensions(inventoryData.slotsWide, inventoryData.slotsHigh);
		for(int i = 0; i < inventoryData.itemNames.Length; i++){
			if(inventoryData.itemNames[i] != null){
				for(int j = 0; j < inventoryData.itemCounts[i]; j++){
					// The item class is found from its name with spaces removed, e.g. "Red Hat"
					// resolves the type RedHat, which must be a global-namespace class reachable
					// by Type.GetType with a parameterless constructor.
					System.Type type = System.Type.GetType(inventoryData.itemNames[i].Replace(" ",string.Empty));
					Item item = (Item)System.Activator.CreateInstance(type);
					
					InventoryManager.instance.AddItem(item, 1, true);
					// Only the first copy created for a saved entry is checked against the
					// equipment names, so a stack of three equips once per matching slot, not
					// three times.
					if(j == 0 && item is EquipableItem){
						for(int e = 0; e < inventoryData.equipment.Length; e++){
							if(inventoryData.equipment[e] == item.GetName()){
								InventoryManager.instance.EquipNewItem((EquipableItem)item);
								InventoryManager.instance.refrestEquippedAnis((EquipableItem)item);
							}
						}
					}
				}
			}
		}
		
		// True after LoadGame, so the hum starts once and the flag is reset for later zone loads.
		if(WorldManager.instance.JustLoaded){
			HumSelector.instance.StartHumPlayer();
			WorldManager.instance.JustLoaded = false;
		}
		// The room must be forced active before the player is placed, because the saved position
		// is added to that room's world position.
		activeZone.ForceActiveRoom(worldData.currRoom);
		
		Player.instance.transform.position = activeZone.GetActiveRoom().transform.position + new Vector3(worldData.playerX, worldData.playerY, 0);
		Player.instance.GetSpriteRenderer().enabled = true;
		Player.instance.playerStrength = worldData.playerStrength;
		// Only the current room's NPCs and unique saveables are activated; null entries and
		// missing objects are skipped.
		NPC[] currRoomNPCs = NPCManager.instance.GetAllNPCsInRoom(activeZone.GetActiveRoom().GetRoomName());
		
		for(int n = 0; n < currRoomNPCs.Length; n++){
			if(currRoomNPCs[n] != null && currRoomNPCs[n].gameObject != null){
				currRoomNPCs[n].RoomActivate();
			}
		}
		
		UniqueSaveable[] currRoomUniqueSaveables = activeZone.GetActiveRoom().GetUniqueSaveable();
		for(int n = 0; n < currRoomUniqueSaveables.Length; n++){
			if(currRoomUniqueSaveables[n] != null && currRoomUniqueSaveables[n].gameObject != null){
				currRoomUniqueSaveables[n].RoomActivate();
			}
		}
		
		// Every room but Garden centres the camera on the room; Garden raises it 1 unit and also
		// sets the camera's edge percentages.
		if (instance.activeZone.GetActiveRoom().name != "Garden") {
			GameCamera.instance.MoveCamera(new Vector3(instance.activeZone.GetActiveRoom().transform.position.x,
		                                           instance.activeZone.GetActiveRoom().transform.position.y, 0),
		                               0, 0);
		}
		else {
			//Added this to bounce camera up and kill shadow effect when spawning into Garden room
			Player.instance.castShadow.enabled = false;
			GameCamera.instance.MoveCamera(new Vector3(instance.activeZone.GetActiveRoom().transform.position.x,
			                                           instance.activeZone.GetActiveRoom().GetTransform().position.y + 1f,
			                                           0),
		                               0, 0);
			GameCamera.instance.edgePercentageTop = 0.5f;
			GameCamera.instance.edgePercentageBottom = 0.125f;
			GameCamera.instance.edgePercentageLeft = 0.15f;
			GameCamera.instance.edgePercentageRight = 0.3f;
		}
		
		// Check for Medication Cleansing
		PersistantStatsManager.instance.CheckLoadMedication();
		if (Player.instance.playerStrength > 100) {
			Player.instance.DecreaseStrength(2f, 1); //reassert instability onto player when loading a save game with such a state.
		}
		yield return null;
		
	}

	/// <summary>
	/// Recurses depth-first over every descendant, adding each object with a Furniture component
	/// under its name; the first object with a given name wins and later duplicates are ignored.
	/// GetAllUniqueSaveable does the same for UniqueSaveable.
	/// </summary>
	private void GetAllFurnitures(ref Dictionary<string, GameObject> collection, Transform parentTransform){
		
		foreach(Transform child in parentTransform){
		
			if(child.gameObject.GetComponent<Furniture>() != null){
				
				if(!collection.ContainsKey(child.gameObject.name)){
					collection.Add(child.gameObject.name, child.gameObject);
				}
			}
			if(child.childCount > 0){
				GetAllFurnitures(ref collection, child);
			}
		}
	}
	private void GetAllUniqueSaveable(ref Dictionary<string,GameObject> collection, Transform parentTransform){
		
		foreach(Transform child in parentTransform){
			
			if(child.gameObject.GetComponent<UniqueSaveable>() != null){
				
				if(!collection.ContainsKey(child.gameObject.name)){
					collection.Add(child.gameObject.name, child.gameObject);
				}
				
			}
			if(child.childCount > 0){
				GetAllUniqueSaveable(ref collection, child);
			}
		}
	}
	#endregion
	#region Room Logic
	/// <summary>
	/// Only one room transition runs at a time: calls while transitioning return with no effect,
	/// and the flag stays set until RoomTransitionComplete is called.
	/// </summary>
	public void LoadRoom(string roomName, string exitingDoor, string enteringDoor, float transitionTime, float transitionDelay = 0){
		
		// if we are already transitioning, dont start up a transition
		if(transitioning){
			return;
		}
		
		// We are now transitioning
		transitioning = true;
		
		activeZone.TransitionRooms(roomName, exitingDoor, enteringDoor, transitionTime, transitionDelay);
		
	}
	/// <summary>
	/// The flag is cleared before the zone is told, so the zone's completion handling can start
	/// another transition.
	/// </summary>
	public void RoomTransitionComplete(){
		
		transitioning = false;
		
		activeZone.RoomTransitionComplete();
		
	}
	public bool CanTransition(){
		return !transitioning;
	}
	
	#endregion
	#region Getters
		
	public Zone GetActiveZone(){
		
		return activeZone;
	}

	#endregion

	/// <summary>
	/// Per-frame order is player, then NPCs, then the active room's furniture; furniture is skipped
	/// while no zone or room is active.
	/// </summary>
	void Update(){
		// updates go through here to give control over NPC and Furniture refreshes
		Player.instance.UpdatePlayer();
		NPCManager.instance.UpdateNPCs();
		if(activeZone != null && activeZone.GetActiveRoom() != null){
			activeZone.GetActiveRoom().UpdateFurniture();
		}
		
	}

	#region Zone Methods
	
	/// <summary>
	/// The old zone is removed at once, but activeZone keeps pointing at it until the new prefab
	/// finishes loading.
	/// </summary>
	public void LoadZone(string zoneName, bool loadNPCs){
		
		if(activeZone != null){
			activeZone.RemoveZone();
		}
		
		StartCoroutine(LoadZoneFromResourceAsync(zoneName, loadNPCs));
		
	}
	/// <summary>
	/// The zone is placed at the origin under this manager, initialised with loadNPCs, and
	/// pathfinding is rebuilt for the new layout.
	/// </summary>
	IEnumerator LoadZoneFromResourceAsync(string zoneName, bool loadNPCs){
	
		ResourceRequest request = Resources.LoadAsync<GameObject>("Zones/" + zoneName);
		yield return request;
		GameObject zonePrefab = request.asset as GameObject;
		
		GameObject zoneObj = Instantiate(zonePrefab, Vector3.zero, Quaternion.identity);
		zoneObj.name = zonePrefab.name;
		zoneObj.transform.parent = transform;
		
		activeZone = zoneObj.GetComponent<Zone>();
		activeZone.Init(loadNPCs);
		PathfindingManager.instance.UpdatePathfinding();
		
	}
	#endregion
	
}
