/*
 * Builds the PlayerHouse zone as one object tree. PlayerHouse makes the zone root and calls one
 * builder per room. Each room builder starts from NewRoom, then adds lighting, shadows, doors,
 * furniture and placed NPCs. The small helpers each make or attach one kind of child and return
 * its script, so the room builder can wire fields into it, such as a sound source or the room's
 * lighting manager. Rooms refer to each other only through the name strings passed to Door. Those
 * strings must match the names given to NewRoom and the partner door's own name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

// Zones/PlayerHouse: the zone root, its seven rooms side by side (each at its own x, 20 units apart),
// walls as solid boxes around each room, doors in the walls, furniture and NPCs.
// Door turn: 0 on the top wall (walk up through it), 90 left wall, 180 bottom wall, 270 right wall.
public static partial class Prefabs {
	/// <summary>
	/// Doors link rooms only by name strings, so the order of these calls does not affect any link
	/// between rooms.
	/// </summary>
	static GameObject PlayerHouse(){
		GameObject zone = Obj("PlayerHouse");
		zone.AddComponent<Zone>();
		BedroomRoom(zone);
		HallwayRoom(zone);
		BathroomRoom(zone);
		ParentsRoom(zone);
		KitchenRoom(zone);
		GardenRoom(zone);
		TreeHouseRoom(zone);
		return zone;
	}

	/// <summary>
	/// Puts the room at local (x, 0) under the zone with its Room script, its own AstarPath and a
	/// base sprite. The inside spans ±hw by ±hh and is closed by four walls 0.5 thick just outside
	/// it. The top and bottom walls are 2hw + 1 wide so their ends reach over the side walls. For
	/// the bedroom (hw 2.5, hh 1.75) the top wall covers x −3..3, y 1.75..2.25, and the right wall
	/// covers x 2.5..3, y −2.25..2.25, so the corners are closed.
	/// </summary>
	static GameObject NewRoom<T>(GameObject zone, string name, float x, float hw, float hh) where T : Room {
		GameObject room = Obj(name, zone, x, 0f);
		T r = room.AddComponent<T>();
		Obj("Pathfinding", room).AddComponent<AstarPath>();
		// Only the garden's base is named GardenBase; every other room's base is <name>Floor. Both
		// forms are names that pickups in the NPC builders are told to sit on (PlayerBedroomFloor,
		// GardenBase), so renaming a room changes them.
		r.baseSpriteObj = Obj(name == "Garden" ? "GardenBase" : name + "Floor", room);
		Spr(r.baseSpriteObj);
		Wall(room, 0f, hh + 0.25f, 2f * hw + 1f, 0.5f);
		Wall(room, 0f, -hh - 0.25f, 2f * hw + 1f, 0.5f);
		Wall(room, -hw - 0.25f, 0f, 0.5f, 2f * hh + 1f);
		Wall(room, hw + 0.25f, 0f, 0.5f, 2f * hh + 1f);
		return room;
	}

	static void Wall(GameObject room, float x, float y, float w, float h){
		Box(Obj("Wall", room, x, y), w, h);
	}

	/// <summary>
	/// Each gradient field gets its own new Gradient from DayGradient, so the two are separate
	/// objects.
	/// </summary>
	static T Lighting<T>(GameObject room) where T : CustomLightingManager {
		T m = Obj("Lighting", room).AddComponent<T>();
		m.customGradient = DayGradient();
		m.customGradientTwo = DayGradient();
		return m;
	}

	// The tint over a day: dark blue at midnight (0 and 1), white at noon (0.5).
	static Gradient DayGradient(){
		Color night = new Color(0.3f, 0.3f, 0.6f);
		Gradient g = new Gradient();
		g.colorKeys = new GradientColorKey[]{ new GradientColorKey(night, 0f), new GradientColorKey(Color.white, 0.5f), new GradientColorKey(night, 1f) };
		return g;
	}

	/// <summary>
	/// The returned script lets the kitchen hand its static shadows to the fridge and the TV.
	/// </summary>
	static SwitchRoomShadow Shadow(GameObject room, string name){
		GameObject go = Obj(name, room);
		Spr(go);
		SwitchRoomShadow s = go.AddComponent<SwitchRoomShadow>();
		s.sprites = Frames(2);
		return s;
	}

	// Furniture: a renderer tinted by its room's lighting, a solid box and the script, on layer Interactable.
	static T Furn<T>(GameObject room, string name, float x, float y, float w, float h, float rot = 0f) where T : Furniture {
		GameObject go = Obj(name, room, x, y, rot);
		go.layer = FurnitureLayer;
		Spr(go);
		go.AddComponent<CustomLightingMask>();
		// A zero width skips the solid box, as the bathroom mirror does.
		if (w > 0f){
			Box(go, w, h);
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Returns the same object it was given, so it can wrap a Furn call and keep the concrete type.
	/// </summary>
	static T States<T>(T f) where T : MultiStateFurniture {
		f.spriteStates = Frames(2);
		return f;
	}

	// A door in a wall: box collider, "Sprite" (animator), "ExitPoint" inside the room, the area trigger,
	// and the header. Connects to toDoor in toRoom.
	static T Door<T>(GameObject room, string name, float x, float y, float rot, string toRoom, string toDoor) where T : Door {
		GameObject go = Obj(name, room, x, y, rot);
		go.layer = FurnitureLayer;
		T d = go.AddComponent<T>();
		d.ConnectingRoom = toRoom;
		d.ConnectingDoor = toDoor;
		d.ConnectingZone = string.Empty;
		// A TriggerDoor (the stairs) gets a 1 by 0.8 trigger box. Other doors get a thin solid 0.8
		// by 0.3 box. Each exit point lies outside its own box: the trigger box reaches 0.4 below
		// the door's centre, the solid box 0.15.
		bool trigger = d is TriggerDoor;
		Box(go, trigger ? 1f : 0.8f, trigger ? 0.8f : 0.3f, 0f, 0f, trigger);
		SprChild(go, "Sprite", 0f, 0f, true);
		// Offsets here are in the door's own frame, so under the turn from the header local −y
		// points into the room. A bottom-wall door (turn 180) puts its exit point and area above
		// the wall.
		Obj("ExitPoint", go, 0f, trigger ? -0.9f : -0.6f);
		// The area trigger is centred 0.8 inward and 0.8 deep, so it covers local y −1.2..−0.4 on
		// the room side.
		GameObject area = Obj(name + "Area", go, 0f, -0.8f);
		area.AddComponent<DoorAreaTrigger>();
		Box(area, 1f, 0.8f, 0f, 0f, true);
		d.HeaderRenderer = SprChild(go, "DoorHeader", 0f, 0.3f);
		return d;
	}

	/// <summary>
	/// Reparents an NPC that is already built and sets its local position, so (x, y) is relative to
	/// the room, not the world.
	/// </summary>
	static GameObject Place(GameObject room, GameObject npc, float x, float y){
		npc.transform.parent = room.transform;
		npc.transform.localPosition = new Vector3(x, y, 0f);
		return npc;
	}

	static GameObject PlaceNpc(GameObject room, string name, float x, float y){
		return Place(room, Npc(name), x, y);
	}

	/// <summary>
	/// Only a trigger box is made here; the caller adds the script, and DogCrapZone is left with
	/// none.
	/// </summary>
	static GameObject Trigger(GameObject room, string name, float x, float y, float w, float h){
		GameObject go = Obj(name, room, x, y);
		Box(go, w, h, 0f, 0f, true);
		return go;
	}

	// PlayerBedroom at (0, 0), inside 5 x 3.5. The bed is where the intro leaves the player (0, 0.875).
	static void BedroomRoom(GameObject zone){
		// Half sizes 2.5 and 1.75 give the 5 by 3.5 inside. The door at y −1.75 sits on the bottom
		// wall's inner edge with turn 180.
		GameObject r = NewRoom<PlayerBedroom>(zone, "PlayerBedroom", 0f, 2.5f, 1.75f);
		CustomLightingManager light = Lighting<CustomLightingManager>(r);
		Shadow(r, "PlayerBedroomShadowStatic");
		Shadow(r, "PlayerBedroomShadowMoveable");
		Shadow(r, "PlayerBedroomCastShadows");
		Door<PlayerRoomDoor>(r, "PlayerBedroomDoor", -1.5f, -1.75f, 180f, "HouseHallway", "HallwayBedroomDoor");
		PlayersDrawers drawers = States(Furn<PlayersDrawers>(r, "PlayersDrawers", -2f, 1.5f, 0.8f, 0.4f));
		// Several pieces play their sounds from their own transform, set right after they are
		// built.
		drawers.soundSoundSource = drawers.transform;
		MultiStateDraggable wardrobe = States(Furn<MultiStateDraggable>(r, "Wardrobe", -0.8f, 1.45f, 0.9f, 0.5f));
		// The wardrobe is tagged Heavy and given a dynamic body and the drag-item sound. The paint
		// can later gets 5 in the slot where the wardrobe gets 50.
		wardrobe.gameObject.tag = "Heavy";
		wardrobe.soundSoundSource = wardrobe.transform;
		wardrobe.soundEmitters = Emitters(wardrobe.gameObject, "Player/DragItem");
		Body(wardrobe.gameObject, RigidbodyType2D.Dynamic, 0f, 50f, 10f);
		PlayerLamp lamp = Furn<PlayerLamp>(r, "PlayerLamp", 1.9f, 1.5f, 0.4f, 0.3f);
		// The lamp is given this room's lighting manager so it can work on the bedroom's light.
		lamp.theCustomLightingManager = light;
		lamp.soundSoundSource = lamp.transform;
		Furn<Window>(r, "Window", 0f, 1.65f, 0.4f, 0.2f);
		Furn<ArtistEasel>(r, "ArtistEasel", -2.1f, 0.6f, 0.5f, 0.4f);
		PlaceNpc(r, "PlayerBed", 0.8f, 0.9f);
		PlaceNpc(r, "BookShelf", 2.2f, 0.2f);
		PlaceNpc(r, "Toybox", -1.6f, -0.6f);
		// Teddy sits 0.1 above the toybox. Savings sits near the wardrobe's spot. Both are hidden
		// items whose colliders the NPC builder disables.
		PlaceNpc(r, "Teddy", -1.6f, -0.5f);
		PlaceNpc(r, "Savings", -0.6f, 1.45f);
		PlaceNpc(r, "Walkman", 1.6f, -1f);
	}

	// HouseHallway at (20, 0), inside 8 x 2.5: three doors up, the stairs down to the kitchen on the left.
	static void HallwayRoom(GameObject zone){
		// The three top-wall doors at x −2.5, 0 and 2.5 lead up to the bedroom, bathroom and
		// parents' room. The stairs are a TriggerDoor on the left wall (x −4, turn 90).
		GameObject r = NewRoom<HouseHallway>(zone, "HouseHallway", 20f, 4f, 1.25f);
		CustomLightingManager light = Lighting<CustomLightingManager>(r);
		Shadow(r, "HallwayShadowStatic");
		Door<Door>(r, "HallwayBedroomDoor", -2.5f, 1.25f, 0f, "PlayerBedroom", "PlayerBedroomDoor");
		Door<Door>(r, "HallwayBathroomDoor", 0f, 1.25f, 0f, "Bathroom", "BathroomDoor");
		Door<Door>(r, "HallwayParentsDoor", 2.5f, 1.25f, 0f, "ParentsBedroom", "ParentsBedroomDoor");
		Door<TriggerDoor>(r, "HallwayStairs", -4f, 0f, 90f, "KitchenLivingRoom", "KitchenStairs");
		CoatRack rack = Furn<CoatRack>(r, "CoatRack", -1.2f, 1.05f, 0.4f, 0.3f);
		// Furn adds no Animator, so the coat rack gets its own here before its field is set.
		rack.coatRackAni = rack.gameObject.AddComponent<Animator>();
		NightLight night = Furn<NightLight>(r, "NightLight", 3.7f, -1f, 0.2f, 0.2f);
		night.theCustomLightingManager = light;
		PaintCan can = Furn<PaintCan>(r, "PaintCan", 1.5f, -0.7f, 0.3f, 0.3f);
		can.soundEmitters = Emitters(can.gameObject, "Player/DragItem");
		Body(can.gameObject, RigidbodyType2D.Dynamic, 0f, 5f, 10f);
		PlaceNpc(r, "Umbrella", -1f, -0.8f);
	}

	// Bathroom at (40, 0), inside 5 x 3, door down to the hallway.
	static void BathroomRoom(GameObject zone){
		GameObject r = NewRoom<Bathroom>(zone, "Bathroom", 40f, 2.5f, 1.5f);
		Lighting<CustomLightingManager>(r);
		Door<Door>(r, "BathroomDoor", 0f, -1.5f, 180f, "HouseHallway", "HallwayBathroomDoor");
		// Zero size, so the mirror has no collider; it still gets two sprite states.
		States(Furn<BathroomMirror>(r, "BathroomMirror", -1.5f, 1.55f, 0f, 0f));
		BathroomSink sink = Furn<BathroomSink>(r, "BathroomSink", -1.5f, 1.3f, 0.6f, 0.3f);
		sink.soundSoundSource = sink.transform;
		Furn<BathroomDrawers>(r, "BathroomDrawers", 0f, 1.3f, 0.6f, 0.3f);
		Bathtub tub = Furn<Bathtub>(r, "Bathtub", 1.7f, 0.8f, 1f, 0.8f);
		SprChild(tub.gameObject, "Spider", 0f, 0.1f);
		Furn<Toilet>(r, "Toilet", 1.9f, -0.9f, 0.4f, 0.4f);
		Furn<Scales>(r, "Scales", -1.8f, -0.9f, 0.4f, 0.3f);
	}

	// ParentsBedroom at (60, 0), inside 6 x 3.5, door down to the hallway; Baby Bro and the crib.
	static void ParentsRoom(GameObject zone){
		GameObject r = NewRoom<ParentsBedroom>(zone, "ParentsBedroom", 60f, 3f, 1.75f);
		CustomLightingManager light = Lighting<CustomLightingManager>(r);
		Shadow(r, "ParentsRoomShadowStatic");
		Door<Door>(r, "ParentsBedroomDoor", -2f, -1.75f, 180f, "HouseHallway", "HallwayParentsDoor");
		ParentsBed bed = States(Furn<ParentsBed>(r, "ParentsBed", 0f, 1.15f, 1.2f, 1f));
		// The trigger spans y 0.25..0.65, directly below the bed's box at 0.65..1.65, and it is
		// given a reference to the bed.
		Trigger(r, "ParentsBedTrigger", 0f, 0.45f, 1.2f, 0.4f).AddComponent<ParentsBedTrigger>().parentsBed = bed;
		ParentsBedsideLockerLeft left = States(Furn<ParentsBedsideLockerLeft>(r, "ParentsBedsideLockerLeft", -0.9f, 1.5f, 0.4f, 0.3f));
		left.soundSoundSource = left.transform;
		ParentsBedsideLockerRight right = Furn<ParentsBedsideLockerRight>(r, "ParentsBedsideLockerRight", 0.9f, 1.5f, 0.4f, 0.3f);
		right.theCustomLightingManager = light;
		right.soundSoundSource = right.transform;
		ParentsVanity vanity = States(Furn<ParentsVanity>(r, "ParentsVanity", -2.5f, 1.4f, 0.6f, 0.4f));
		vanity.soundSoundSource = vanity.transform;
		Furn<ParentsWindow>(r, "ParentsWindow", 2f, 1.65f, 0.5f, 0.2f);
		Crib crib = Furn<Crib>(r, "Crib", 2.4f, -1f, 0.8f, 0.6f);
		SprChild(crib.gameObject, "CribFront", 0f, -0.2f);
		GameObject entity = Obj("TheEntityFlicker", r, -1.5f, 0.5f);
		Spr(entity);
		// The flicker is tied to the right bedside locker and to this room's lighting manager.
		SpriteFlicker flicker = entity.AddComponent<SpriteFlicker>();
		flicker.lockerScript = right;
		flicker.theCustomLightingManager = light;
		// The crying emitter stands at the same point as the baby placed below.
		Emitters(Obj("BabyCrying", r, 1f, -0.6f), "Npcs/BabyBro/Crying");
		PlaceNpc(r, "Baby", 1f, -0.6f);
		PlaceNpc(r, "StolenTrainers", -2.4f, -1f);
	}

	// KitchenLivingRoom at (80, 0), inside 9 x 4: stairs up, sliding door down to the garden, front door left.
	static void KitchenRoom(GameObject zone){
		GameObject r = NewRoom<KitchenLivingRoom>(zone, "KitchenLivingRoom", 80f, 4.5f, 2f);
		// The kitchen uses the kitchen/living lighting subclass and gets a fresh, empty
		// quick-switch gradient.
		CustomLightingManagerKitchenLiving light = Lighting<CustomLightingManagerKitchenLiving>(r);
		light.customQuickSwitchGradientTwo = new Gradient();
		SwitchRoomShadow kitchenShadow = Shadow(r, "KitchenShadowStatic");
		SwitchRoomShadow livingShadow = Shadow(r, "LivingRoomShadowStatic");
		// The top of the stairs sits on the kitchen's top wall (y 2, turn 0) and pairs with
		// HallwayStairs.
		Door<TriggerDoor>(r, "KitchenStairs", -0.5f, 2f, 0f, "HouseHallway", "HallwayStairs");
		Door<Door>(r, "SlidingDoor", 2.5f, -2f, 180f, "Garden", "GardenBackDoor");
		// The front door is built as Furniture, not as a Door, so it has no room connection; it is
		// turned 90 on the left wall.
		Furn<FrontDoor>(r, "FrontDoor", -4.5f, -0.8f, 0.8f, 0.3f, 90f);
		Fridge fridge = States(Furn<Fridge>(r, "Fridge", -4f, 1.75f, 0.6f, 0.4f));
		fridge.soundSoundSource = fridge.transform;
		// Each half of the room hands its own static shadow to one piece: the kitchen shadow to
		// the fridge, the living-room shadow to the TV.
		fridge.kitchenShadows = new SwitchRoomShadow[]{ kitchenShadow };
		KitchenSink sink = States(Furn<KitchenSink>(r, "KitchenSink", -3.1f, 1.8f, 0.7f, 0.3f));
		sink.soundSoundSource = sink.transform;
		Furn<CounterSpace>(r, "CounterSpace", -2.2f, 1.8f, 0.7f, 0.3f);
		Furn<DownStairsWindow>(r, "DownStairsWindow", 0.9f, 1.9f, 0.6f, 0.2f);
		States(Furn<Toolbox>(r, "Toolbox", 1.8f, 1.8f, 0.5f, 0.3f));
		LivingRoomDisplayCabinet cabinet = States(Furn<LivingRoomDisplayCabinet>(r, "LivingRoomDisplayCabinet", 2.8f, 1.75f, 0.8f, 0.4f));
		cabinet.soundSoundSource = cabinet.transform;
		TV tv = Furn<TV>(r, "TV", 4.2f, 0.6f, 0.3f, 0.8f);
		tv.theCustomLightingManager = light;
		tv.livingRoomShadows = new SwitchRoomShadow[]{ livingShadow };
		Emitters(Obj("TVSound", r, 4.2f, 0.6f), "PlayerHouse/TV");
		// The chair is only a sprite at the spot where Dad is placed.
		Spr(Obj("DadsChair", r, 2.8f, 0.4f));
		KitchenTable table = Furn<KitchenTable>(r, "KitchenTable", -2.6f, -0.3f, 1.2f, 0.6f);
		SprChild(table.gameObject, "Letter", 0f, 0.1f, false, "CollegeLetter");
		Furn<CornerTable>(r, "CornerTable", -4.1f, -1.6f, 0.5f, 0.5f);
		LivingRoomDrawers drawers = States(Furn<LivingRoomDrawers>(r, "LivingRoomDrawers", 4.1f, -1.6f, 0.5f, 0.5f));
		drawers.soundSoundSource = drawers.transform;
		PlaceNpc(r, "Dad", 2.8f, 0.4f);
		PlaceNpc(r, "Mom", -1.2f, 1.3f);
		PlaceNpc(r, "Beer", 0.5f, -1.2f);
		PlaceNpc(r, "YellowBall", 3.5f, -0.3f);
		PlaceNpc(r, "Fish", -1f, -1.5f);
	}

	// Garden at (100, 0), inside 12 x 8: back door up-left into the kitchen, the treehouse ladder right,
	// the fence (with the hole) along the top, the dog's corner down-left, its run with the compost bin beside it.
	static void GardenRoom(GameObject zone){
		// Half sizes 6 and 4 give the 12 by 8 inside.
		GameObject r = NewRoom<Garden>(zone, "Garden", 100f, 6f, 4f);
		CustomLightingManagerOutdoors light = Lighting<CustomLightingManagerOutdoors>(r);
		light.skyGradient = new Gradient();
		Door<Door>(r, "GardenBackDoor", -4f, 4f, 0f, "KitchenLivingRoom", "SlidingDoor");
		// The ladder door stands at y 2, just below the tree at 2.6, and is linked to the tree's
		// script.
		TreehouseTree tree = Furn<TreehouseTree>(r, "TreehouseTree", 4.5f, 2.6f, 0.8f, 0.5f);
		tree.gameObject.AddComponent<SitBehind>();
		LadderDoor ladder = Door<LadderDoor>(r, "TreeHouseLadder", 4.5f, 2f, 0f, "TreeHouse", "TreeHouseHatch");
		ladder.gameObject.AddComponent<SitOnTopOf>();
		ladder.treehouseTree = tree;
		// The barricade's name must match the BarricadeTarget that the BBQ builder sets
		// ("BackdoorTrigger").
		BackdoorTrigger barricade = Trigger(r, "BackdoorTrigger", -4f, 3.2f, 1.4f, 1.2f).AddComponent<BackdoorTrigger>();
		barricade.BarricadeKey = "SecureBackDoor";
		barricade.AssociatedQuest = "Secure The House";
		barricade.barricadeName = "BackdoorTrigger";
		// A strip 1 wide and 8 tall at x 0 covers the garden's full inside height (±4).
		Trigger(r, "SquirrelEventTrigger", 0f, 0f, 1f, 8f).AddComponent<SquirrelEventTrigger>();
		Trigger(r, "LightningEventTrigger", -4f, 3f, 2.5f, 2f).AddComponent<LightningEventTrigger>();
		Furn<DogHouse>(r, "DogHouse", -5f, -2.8f, 0.8f, 0.6f);
		// The zone covers x −3.3..−2.7 and y −3.7..−1.3.
		Trigger(r, "DogCrapZone", -3f, -2.5f, 0.6f, 2.4f);
		Furn<LargeTree>(r, "LargeTree", 1.5f, -2.8f, 1f, 0.6f);
		Furn<MedTree>(r, "MedTree", 3.5f, -1.5f, 0.8f, 0.5f);
		Furn<PineTree>(r, "PineTree", -5.2f, 1f, 0.6f, 0.5f);
		PlaceNpc(r, "FenceHole", 2f, 3.8f);
		PlaceNpc(r, "BBQ", -2f, 2f);
		PlaceNpc(r, "CompostBin", -1.9f, -2.75f);
		PlaceNpc(r, "LightningStrike", 2.25f, 0.5f);
		// The values are x, y pairs. The five poops sit at x −2.9 and y −3.5, −3, −2.5, −2 and
		// −1.5, all inside DogCrapZone.
		float[] poops = { -2.9f, -3.5f, -2.9f, -3f, -2.9f, -2.5f, -2.9f, -2f, -2.9f, -1.5f };
		for (int i = 0; i < poops.Length; i += 2){
			PlaceNpc(r, "DogPoop", poops[i], poops[i + 1]);
		}
		PlaceNpc(r, "Dog", -2.5f, -2.5f);
		PlaceNpc(r, "BackyardSquirrel", 1f, 3f);
		PlaceNpc(r, "BackyardSquirrel2", 3f, 3f);
		PlaceNpc(r, "BackyardSquirrel3", 2f, 2.4f);
		PlaceNpc(r, "Acorn", 1f, -2f);
		PlaceNpc(r, "Acorn", 2.2f, -2.2f);
		PlaceNpc(r, "Acorn", 3f, -0.9f);
		PlaceNpc(r, "Flower", 0.8f, -0.8f);
		PlaceNpc(r, "Flower", 2.6f, -0.4f);
		PlaceNpc(r, "RedFlower", -0.8f, -1f);
		PlaceNpc(r, "Apple", 4.2f, -2.2f);
		PlaceNpc(r, "Shovel", -4.6f, -1.4f);
		PlaceNpc(r, "PogoStick", 5f, 0f);
	}

	// TreeHouse at (120, 0), inside 4 x 3: the hatch down to the ladder, the window, the bag.
	static void TreeHouseRoom(GameObject zone){
		GameObject r = NewRoom<Treehouse>(zone, "TreeHouse", 120f, 2f, 1.5f);
		Lighting<CustomLightingManager>(r);
		// The hatch is on the bottom wall (turn 180) and pairs with the ladder door in the garden.
		Door<TreehouseDoor>(r, "TreeHouseHatch", 0f, -1.5f, 180f, "Garden", "TreeHouseLadder");
		Furn<TreehouseWindow>(r, "TreehouseWindow", 0f, 1.4f, 0.8f, 0.2f);
		PlaceNpc(r, "Bag", 1.3f, 0.6f);
		PlaceNpc(r, "Mixtape", -1.3f, 0.5f);
	}
}
