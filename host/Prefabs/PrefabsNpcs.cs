/*
 * Npc maps a name to a builder and returns an object with no parent, which the house builders then
 * reparent with Place. NpcNames lists every name that gets a prefab: fixed characters and
 * furniture first, then the ItemNames. NpcRoot makes the shared base (layer, script, a box resting
 * on the origin). Character, Dragable and Pickup add to that base, while Item builds a small
 * rolling body instead. Any name the switch does not match falls to the default and becomes a
 * plain ItemNPC named after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The NPCs: the same builders make the zone's NPCs and the prefabs NPCs/PlayerHouse/<name> that a
// saved game (and a thrown item) re-creates.
public static partial class Prefabs {
	// Items lying in the world or thrown (NPCManager.CreateItemNPC); the object is named after the Item class.
	static readonly string[] ItemNames = {
		"YellowBall", "Beer", "Acorn", "AcornAntidote", "AcornPoison", "Apple", "AppleAntidote", "ApplePoison",
		"Fish", "FishAntidote", "FishPoison", "Banana", "Poop", "Flower", "RedFlower", "Shovel", "Umbrella",
		"Walkman", "Mixtape", "StolenTrainers"
	};

	/// <summary>
	/// Yields the fixed names, then every item name, as one lazy sequence.
	/// </summary>
	static IEnumerable<string> NpcNames(){
		string[] fixedNames = {
			"Mom", "Dad", "Baby", "Dog", "BackyardSquirrel", "BackyardSquirrel2", "BackyardSquirrel3", "LightningStrike",
			"PlayerBed", "BookShelf", "Toybox", "BBQ", "CompostBin", "Bag", "Teddy", "Savings", "FenceHole", "DogPoop", "PogoStick"
		};
		foreach (string n in fixedNames){
			yield return n;
		}
		foreach (string n in ItemNames){
			yield return n;
		}
	}

	static GameObject Npc(string name){
		switch (name){
		case "Mom":
			GameObject mom = Character<Mom>(name, "Npcs/Mom/Voice");
			// This saves the controller that Character just put on the Sprite child, before any
			// later swap replaces it.
			mom.GetComponent<Mom>().defaultController = mom.GetComponentInChildren<Animator>().runtimeAnimatorController;
			mom.GetComponent<Mom>().flowerController = Controller("MomFlower");
			return mom;
		case "Dad":
			return Character<Dad>(name, "Npcs/Dad/Voice");
		case "Baby":
			GameObject baby = Character<BabyBro>(name, "Npcs/BabyBro/Voice");
			BabyBro bro = baby.GetComponent<BabyBro>();
			bro.baseAnimator = Controller("BabyBro");
			bro.cryingAnimator = Controller("BabyBroCrying");
			bro.teddyAnimator = Controller("BabyBroTeddy");
			// The baby starts on the crying controller, not the base one.
			baby.GetComponentInChildren<Animator>().runtimeAnimatorController = bro.cryingAnimator;
			return baby;
		case "Dog":
			GameObject dog = Character<Dog>(name, "Npcs/Dog/Voice");
			// Loads the DogPoop prefab that the case below builds. Resources.Load returns null
			// when no asset exists at that path.
			dog.GetComponent<Dog>().poopNPCPrefab = Resources.Load<GameObject>("NPCs/PlayerHouse/DogPoop");
			return dog;
		case "BackyardSquirrel":
			return Leaper(Character<BackyardSquirrel>(name, "Enemies/Squirrel/Jump", "Enemies/Squirrel/AttackEating"));
		case "BackyardSquirrel2":
			return Leaper(Character<BackyardSquirrel2>(name, "Enemies/Squirrel/Jump", "Enemies/Squirrel/AttackEating"));
		case "BackyardSquirrel3":
			return Leaper(Character<BackyardSquirrel3>(name, "Enemies/Squirrel/Jump", "Enemies/Squirrel/AttackEating"));
		case "LightningStrike":
			return Lightning();
		case "PlayerBed":
			GameObject bed = Dragable<PlayerBed>(name, 0.7f, 0.8f);
			// The bed gets 13 wake-up frames.
			bed.GetComponent<PlayerBed>().wakeUpFrames = Frames(13);
			return bed;
		case "BookShelf":
			return Dragable<BookCase>(name, 0.5f, 0.8f);
		case "Toybox":
			return Dragable<ToyBox>(name, 0.6f, 0.4f);
		case "BBQ":
			GameObject bbq = Dragable<BBQ>(name, 0.6f, 0.5f);
			// Must equal the barricadeName set on the back-door trigger in GardenRoom.
			bbq.GetComponent<BBQ>().BarricadeTarget = "BackdoorTrigger";
			return bbq;
		case "CompostBin":
			return Dragable<CompostBin>(name, 0.6f, 0.5f);
		case "Bag":
			return Pickup<BagNPC>(name, 0.4f, 0.3f);
		case "Teddy":
		case "Savings":
			GameObject hidden = Pickup<HiddenUnderItem>(name, 0.3f, 0.3f);
			hidden.GetComponent<HiddenUnderItem>().SitOnTopOfName = "PlayerBedroomFloor";
			// Hidden items start with their box turned off.
			hidden.GetComponent<BoxCollider2D>().enabled = false;
			return hidden;
		case "FenceHole":
			return FenceHolePrefab();
		case "DogPoop":
			GameObject poop = Pickup<DogPoop>(name, 0.25f, 0.2f);
			// GardenBase is the garden's base object name from NewRoom.
			poop.GetComponent<DogPoop>().sitOnTopOfName = "GardenBase";
			Particles(poop, "Particles");
			return poop;
		case "PogoStick":
			return PogoStickPrefab();
		case "YellowBall":
			return Item<LivingRoomBall>(name);
		case "Beer":
			return Item<KitchenBeers>(name);
		case "Acorn":
			return Item<GardenAcrons>(name);
		default:
			return Item<ItemNPC>(name);
		}
	}

	// A walking character's animator controller with the parameters NPC.InteractWith looks for.
	static RuntimeAnimatorController Controller(string name){
		// Each controller is new and carries the four named parameters. Two controllers made from
		// the same name are still separate objects.
		RuntimeAnimatorController c = new RuntimeAnimatorController();
		c.name = name;
		string[] names = { "Velocity", "xVel", "yVel", "Direction" };
		c.parameters = new AnimatorControllerParameter[names.Length];
		for (int i = 0; i < names.Length; i++){
			c.parameters[i] = new AnimatorControllerParameter{ name = names[i] };
		}
		return c;
	}

	static GameObject NpcRoot<T>(string name, float w, float h) where T : NPC {
		GameObject go = Obj(name);
		go.layer = NpcLayer;
		go.AddComponent<T>();
		// The box is raised by half its height, so it rests on the origin. For the toybox (0.6 by
		// 0.4) that is x −0.3..0.3, y 0..0.4.
		Box(go, w, h, 0f, h * 0.5f);
		return go;
	}

	// A walking character: feet collider, kinematic body, voice emitters ([0] speaks), Sprite and Shadow.
	static GameObject Character<T>(string name, params string[] events) where T : NPC {
		GameObject go = NpcRoot<T>(name, 0.3f, 0.2f);
		Body(go, RigidbodyType2D.Kinematic);
		go.GetComponent<T>().soundEmitters = Emitters(go, events);
		SprChild(go, "Sprite", 0f, 0.4f, true).GetComponent<Animator>().runtimeAnimatorController = Controller(name);
		SprChild(go, "Shadow");
		return go;
	}

	// A squirrel's leap (JumpAttackNPC.Jump, 1 unit a second) slows to a stop over about its 1 unit range.
	static GameObject Leaper(GameObject go){
		go.GetComponent<Rigidbody2D>().drag = 1f;
		return go;
	}

	// Furniture the player drags (DragableFurniture adds its own body and joint in Init).
	static GameObject Dragable<T>(string name, float w, float h) where T : DragableFurniture {
		GameObject go = NpcRoot<T>(name, w, h);
		go.GetComponent<T>().soundEmitters = Emitters(go, "Player/DragItem");
		// The sprite is raised by the same h/2, so it is centred on the box.
		SprChild(go, "Sprite", 0f, h * 0.5f, true);
		return go;
	}

	static GameObject Pickup<T>(string name, float w, float h) where T : NPC {
		GameObject go = NpcRoot<T>(name, w, h);
		SprChild(go, "Sprite", 0f, 0f, false, name);
		return go;
	}

	// An item lying in the world: a small rolling body named after its Item class, with the throw curves.
	static GameObject Item<T>(string name) where T : ItemNPC {
		GameObject go = Obj(name);
		go.layer = NpcLayer;
		T item = go.AddComponent<T>();
		item.itemName = name;
		// Both throw curves are the identity line from (0, 0) to (1, 1).
		item.myAnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		item.myTimeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		go.AddComponent<CircleCollider2D>().radius = 0.1f;
		Body(go, RigidbodyType2D.Dynamic, 0f, 0.2f, 3f);
		SprChild(go, "Sprite", 0f, 0f, true, name);
		SprChild(go, "Shadow");
		return go;
	}

	static GameObject Lightning(){
		GameObject go = Obj("LightningStrike");
		go.layer = NpcLayer;
		go.tag = "LightningStrike";
		LightningStrike strike = go.AddComponent<LightningStrike>();
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = 0.2f;
		c.isTrigger = true;
		Body(go, RigidbodyType2D.Kinematic);
		strike.soundEmitters = Emitters(go, "EnvironDangers/HitByLightening");
		SprChild(go, "Sprite", 0f, 0f, true);
		strike.castLightSprite = SprChild(go, "CastLightSprite");
		strike.castLightOverlay = SprChild(go, "CastLightOverlay");
		// The light mask goes on the overlay child, not on the root.
		strike.theLightMask = strike.castLightOverlay.gameObject.AddComponent<CustomLightingMaskPrefab>();
		return go;
	}

	// The fence that explodes (FenceHole.Init hides it until then), with the squirrel that steals the bag.
	static GameObject FenceHolePrefab(){
		GameObject go = NpcRoot<FenceHole>("FenceHole", 0.8f, 0.3f);
		FenceHole hole = go.GetComponent<FenceHole>();
		hole.soundEmitters = Emitters(go, "PlayerHouse/FenceExplosion");
		SprChild(go, "Sprite");
		for (int i = 0; i < 4; i++){
			// Four pieces at x −0.3, −0.1, 0.1 and 0.3, across the fence's 0.8 width.
			SprChild(go, "Shrapnel" + i, -0.3f + 0.2f * i, 0.1f);
		}
		Particles(go, "Gibs");
		GameObject squirrel = Obj("FenceSquirrel", go);
		Squirrel s = squirrel.AddComponent<Squirrel>();
		s.soundEmitters = Emitters(squirrel, "Enemies/Squirrel/Jump", "Enemies/Squirrel/AttackEating");
		// The fence squirrel's script starts disabled.
		s.enabled = false;
		SprChild(squirrel, "Sprite", 0f, 0f, true);
		SprChild(go, "Bag", 0f, 0f, false, "Bag");
		hole.HeaderRenderer = SprChild(go, "FenceHeader", 0f, 0.3f);
		return go;
	}

	static GameObject PogoStickPrefab(){
		GameObject go = NpcRoot<VehicleNPC>("PogoStick", 0.3f, 0.2f);
		Body(go, RigidbodyType2D.Dynamic, 0f, 1000f, 10f);
		SprChild(go, "Sprite", 0f, 0.3f);
		GameObject ride = Obj("PogoStickRide", go);
		// The ride child starts inactive and has its own box and body apart from the root's.
		ride.SetActive(false);
		Box(ride, 0.3f, 0.2f, 0f, 0.1f);
		Body(ride, RigidbodyType2D.Dynamic);
		ride.AddComponent<PogoStick>();
		SprChild(ride, "Sprite", 0f, 0.4f, true);
		SprChild(ride, "Shadow");
		return go;
	}
}
