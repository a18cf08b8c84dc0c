using System;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

// The prefab assets that Unity keeps in the project and the game loads by path (Resources): built
// here in code with the named children, components, layers, tags and inspector values the scripts
// look up. No art: every renderer shows a blank sprite.
public static partial class Prefabs {
	public static readonly string[] GameOverScreens = {
		"LazyDeathScreen", "SquirrelDeathScreen", "LightningDeathScreen", "MedsRunOutDeathScreen", "PoopPileUpDeathScreen", "ThroughFenceWin"
	};

	public static void RegisterAll(){
		Resources.Register("Zones/PlayerHouse", PlayerHouse);
		foreach (string name in NpcNames()){
			string n = name;
			Resources.Register("NPCs/PlayerHouse/" + n, () => Npc(n));
		}
		Resources.Register("Cinematics/PlaneDream", PlaneDreamCinematicPrefab);
		Resources.Register("Cinematics/ScalesCinematic", ScalesCinematicPrefab);
		Resources.Register("Cinematics/NeighbourhoodCinematic", NeighbourhoodCinematicPrefab);
		Resources.Register("MiniGames/PlaneDream", PlaneDreamMiniGamePrefab);
		foreach (string name in GameOverScreens){
			string n = name;
			Resources.Register("GameOverScreens/" + n, () => GameOverScreenPrefab(n));
		}
	}

	static int NpcLayer { get { return LayerMask.NameToLayer("NPC"); } }
	static int FurnitureLayer { get { return LayerMask.NameToLayer("Interactable"); } }

	// The blank placeholder art; an item's own sprite where there is one.
	static Sprite Art(string name = "TransparentPixel"){
		Sprite s = Resources.Load<Sprite>("ItemSprites/" + name);
		return s != null ? s : Resources.Load<Sprite>("ItemSprites/TransparentPixel");
	}

	// A new object at local (x, y) under parent (none: a root), turned by rot degrees.
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float rot = 0f){
		GameObject go = new GameObject(name);
		if (parent != null){
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.transform.localEulerAngles = new Vector3(0f, 0f, rot);
		return go;
	}

	static SpriteRenderer Spr(GameObject go, string art = "TransparentPixel"){
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Art(art);
		return r;
	}

	// A child with a renderer (and an animator).
	static SpriteRenderer SprChild(GameObject parent, string name, float x = 0f, float y = 0f, bool animator = false, string art = "TransparentPixel"){
		GameObject go = Obj(name, parent, x, y);
		if (animator){
			go.AddComponent<Animator>();
		}
		return Spr(go, art);
	}

	static BoxCollider2D Box(GameObject go, float w, float h, float ox = 0f, float oy = 0f, bool trigger = false){
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.offset = new Vector2(ox, oy);
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody2D Body(GameObject go, RigidbodyType2D type, float gravity = 0f, float mass = 1f, float drag = 0f){
		Rigidbody2D b = go.AddComponent<Rigidbody2D>();
		b.bodyType = type;
		b.gravityScale = gravity;
		b.mass = mass;
		b.drag = drag;
		b.freezeRotation = true;
		return b;
	}

	static StudioEventEmitter[] Emitters(GameObject go, params string[] events){
		StudioEventEmitter[] r = new StudioEventEmitter[events.Length];
		for (int i = 0; i < events.Length; i++){
			r[i] = go.AddComponent<StudioEventEmitter>();
			r[i].Event = "event:/" + events[i];
		}
		return r;
	}

	static ParticleSystem Particles(GameObject parent, string name, float x = 0f, float y = 0f){
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<ParticleSystemRenderer>();
		return go.AddComponent<ParticleSystem>();
	}

	static Sprite[] Frames(int n){
		Sprite[] r = new Sprite[n];
		for (int i = 0; i < n; i++){
			r[i] = Art();
		}
		return r;
	}
}
