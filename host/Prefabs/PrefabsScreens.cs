/*
 * Builds the cutscene, mini-game and game-over roots as plain object trees: a root with its
 * controlling script and the named children (sprites, particles, emitters) under it. Two roots
 * share the name PlaneDream, one for the cutscene and one for the playable dream. The mini-game's
 * DreamPlane is given the debris and falling-ego objects built here as its spawn prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

// The cutscenes (Cinematics/<name>), the PlaneDream mini-game (MiniGames/PlaneDream) and the
// game-over screens (GameOverScreens/<name>).
public static partial class Prefabs {
	static GameObject PlaneDreamCinematicPrefab(){
		GameObject root = Obj("PlaneDream");
		root.AddComponent<PlaneDreamCinematic>();
		SprChild(root, "SkylineA", 0f, -1f);
		foreach (string n in new[]{ "CloudLineFar", "CloudLineMid", "CloudLineClose", "CinCloudsFar", "CinCloudsMid", "CinCloudsClose" }){
			SprChild(root, n);
		}
		GameObject holder = Obj("PlaneHolder", root, 0f, 2.5f);
		// The plane is offset 3 left inside a holder raised 2.5, so the holder moves both plane
		// and fire.
		GameObject plane = SprChild(holder, "Plane", -3f, 0f).gameObject;
		SprChild(plane, "Fire Animation", -0.5f, 0f, true);
		SprChild(root, "Player", 0f, -1.2f, true);
		return root;
	}

	static GameObject ScalesCinematicPrefab(){
		GameObject root = Obj("ScalesCinematic");
		root.AddComponent<ScalesCinematic>();
		SprChild(root, "Scales", 0f, 0f, true).gameObject.AddComponent<EndCinematicFromAni>();
		return root;
	}

	static GameObject NeighbourhoodCinematicPrefab(){
		GameObject root = Obj("NeighbourhoodCinematic");
		root.AddComponent<NeighbourhoodCinematic>();
		foreach (string n in new[]{ "PoisonWaterWindow", "PoisonWaterOilTruck", "PoisonWaterEnitity", "HoseHeld", "PoisonWater", "HoseDropped", "PoisonWaterJogger" }){
			SprChild(root, n);
		}
		SprChild(root, "PoisonWaterOldLady", 1.5f, -3f, true);
		SprChild(root, "PoisonWaterSquirrel", 1.2f, -3f, true);
		GameObject canvas = Obj("JoggerCanvas", root, -1.2f, -0.8f);
		Obj("PanelDark", canvas).AddComponent<Image>();
		Obj("PanelLight", canvas).AddComponent<Image>();
		Obj("Text", canvas).AddComponent<Text>();
		return root;
	}

	// The falling-plane dream. The root's trigger, below the view, is where lost egos fall out.
	static GameObject PlaneDreamMiniGamePrefab(){
		GameObject root = Obj("PlaneDream");
		root.AddComponent<PlaneDreamMiniGame>();
		// The trigger covers x −60..60 and y −20..−16 around the root.
		Box(root, 120f, 4f, 0f, -18f, true);

		GameObject player = Obj("Player", root);
		player.AddComponent<DreamPlayer>();
		Body(player, RigidbodyType2D.Dynamic, 0f, 1000f, 1.5f);
		Box(player, 0.8f, 0.8f);
		player.AddComponent<Animator>();
		player.AddComponent<ParticleSystemRenderer>();
		player.AddComponent<ParticleSystem>();
		Spr(player);

		GameObject background = Obj("Background", root);
		CloudScroller clouds = Obj("CloudScroller", background).AddComponent<CloudScroller>();
		clouds.scrollSpeedX = 2f;
		clouds.tileSizeX = 32f;
		clouds.tileSizeY = 32f;
		Spr(clouds.gameObject);
		IndividualCloudScroller cloud = Obj("IndividualCloudScroller", background, 20f, 5f).AddComponent<IndividualCloudScroller>();
		cloud.offset = 20f;
		Spr(cloud.gameObject);

		GameObject planeObj = Obj("Plane", root);
		DreamPlane plane = planeObj.AddComponent<DreamPlane>();
		Spr(planeObj);
		plane.passengerLookingForward = Art();
		plane.passengerLookingOutWindow = Art();
		GameObject passengers = Obj("Passengers", planeObj);
		for (int i = 0; i < 24; i++){
			// 24 window figures from x −3 to 2.75, 0.25 apart.
			SprChild(passengers, "WindowPerson" + i, -3f + 0.25f * i, 0.5f);
		}
		SprChild(planeObj, "Pilot", 3.5f, 0.6f);
		GameObject fires = Obj("EngineFires", planeObj);
		for (int i = 0; i < 3; i++){
			GameObject jet = Obj("JetFlame" + i, fires, -4.5f, -0.5f + 0.5f * i);
			JetFlame flame = jet.AddComponent<JetFlame>();
			PolygonCollider2D poly = jet.AddComponent<PolygonCollider2D>();
			poly.isTrigger = true;
			// A trapezoid running 4 units back from the flame, widening from 0.6 tall at the
			// nozzle to 1.2 at the tail.
			poly.SetPath(0, new[]{ new Vector2(0f, -0.3f), new Vector2(-4f, -0.6f), new Vector2(-4f, 0.6f), new Vector2(0f, 0.3f) });
			Spr(jet);
			flame.soundEmitters = Emitters(jet, "MiniGames/PlaneDream/JetFlame", "MiniGames/PlaneDream/JetWarmUp");
		}
		GameObject damage = Obj("Damage", planeObj);
		for (int i = 0; i < 5; i++){
			// Five damage points at x −3, −1.5, 0, 1.5 and 3, each with a damage sprite, an
			// explosion and smoke.
			float x = -3f + 1.5f * i;
			Emitters(SprChild(damage, "PlaneDamage" + i, x, -0.4f).gameObject, "MiniGames/PlaneDream/Damage");
			Emitters(Particles(damage, "Explosion" + i, x, 0f).gameObject, "MiniGames/PlaneDream/Explosion");
			Particles(damage, "Smoke" + i, x, 0f);
		}
		plane.debrisPrefabs = new[]{ Debris("DebrisSmall", 0.4f), Debris("DebrisLarge", 0.8f) };
		plane.FallingEgoPrefab = FallingEgoPrefab();
		return root;
	}

	// Spawned by DreamPlane; kept as separate assets as prefab references are.
	static GameObject Debris(string name, float size){
		GameObject go = Obj(name);
		go.AddComponent<DreamDebris>();
		// Rotation is unfrozen here, so debris can spin.
		Body(go, RigidbodyType2D.Dynamic, 1f, 1f, 0.5f).freezeRotation = false;
		Box(go, size, size, 0f, 0f, true);
		Spr(go);
		return go;
	}

	static GameObject FallingEgoPrefab(){
		GameObject go = Obj("FallingEgo");
		go.AddComponent<FallingEgo>();
		Body(go, RigidbodyType2D.Dynamic, 1f, 0.01f, 2f);
		Box(go, 0.8f, 0.8f, 0f, 0f, true);
		// Both joints start disabled.
		go.AddComponent<HingeJoint2D>().enabled = false;
		go.AddComponent<DistanceJoint2D>().enabled = false;
		go.AddComponent<Animator>();
		Emitters(go, "MiniGames/PlaneDream/EgoFall");
		Spr(go);
		return go;
	}

	static readonly Dictionary<string, string> GameOverTexts = new Dictionary<string, string>{
		{ "LazyDeathScreen", "GAME OVER\nToo lazy to help out." },
		{ "SquirrelDeathScreen", "GAME OVER\nA squirrel got you." },
		{ "LightningDeathScreen", "GAME OVER\nStruck by lightning." },
		{ "MedsRunOutDeathScreen", "GAME OVER\nThe meds ran out." },
		{ "PoopPileUpDeathScreen", "GAME OVER\nThe poop piled up." },
		{ "ThroughFenceWin", "Through the fence and away.\nTHE END" }
	};

	static GameObject GameOverScreenPrefab(string name){
		GameObject root = Obj(name);
		if (name == "SquirrelDeathScreen"){
			root.AddComponent<SquirrelGameOverScreen>();
		} else {
			root.AddComponent<GameOverScreen>();
		}
		root.AddComponent<UIPanel>();
		// The dictionary indexer throws KeyNotFoundException for a name missing from
		// GameOverTexts.
		Obj("Label", root).AddComponent<UILabel>().text = GameOverTexts[name];
		return root;
	}
}
