/*
 * Builds the Main scene in code once Register has made Create the builder for "Main". Create adds
 * the manager objects first, then the GamePanel tree, then the NGUI UI Root. The GamePanel tree
 * has one child per game state (world, cinematic, mini-game), and each owns a camera and its Fade.
 * The UI Root holds the in-game UI, the game-over manager and the main menu. Children are added in
 * order, so sibling order and child index follow the call order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;
using static Build;

// Scene "Main": the objects and components the scripts look up by name, path or child index, with
// inspector values only where a script needs one to run. No art: sprites are left empty (the
// player has its first animation frame, by whose size dialog boxes are placed).
public static class MainScene {
	// NGUI's UIRoot scales its tree to 2 / screen height (here 360 px), so one UI unit is one pixel.
	public const float UiScale = 2f / 360f;

	public static void Register(){
		SceneManager.Register("Main", Create);
	}

	static void Create(){
		// Script execution order: these wake before GamePanel (Glasses.Init reads VisualBank).
		VisualBank bank = Add<VisualBank>("VisualBank", null);
		// new Material(source) copies the loaded material, and the copy is renamed, so the overlay
		// does not share the asset itself.
		bank.GlassesOverlayMaterial = new Material(Resources.Load<Material>("Materials/SpriteWithAA_NoStencil"));
		bank.GlassesOverlayMaterial.name = "GlassesOverlay";
		Add<PersistantStatsManager>("PersistantStatsManager", null);
		Add<DayNightManager>("DayNightManager", null);
		Add<RunningPlatformManager>("RunningPlatformManager", null);
		Add<MusicSelector>("MusicSelector", null);
		Add<HumSelector>("HumSelector", null);
		Add<MixerBusControl>("MixerBusControl", null);
		Add<HeadacheControl>("HeadacheControl", null);
		CreateGamePanel();
		CreateUi();
	}

	static void CreateGamePanel(){
		// GamePanel first: its Awake inits the states and turns them off before their own Awake.
		GameObject panel = Obj("GamePanel");
		panel.AddComponent<GamePanel>();

		GameObject world = Obj("WorldState", panel);
		world.AddComponent<WorldState>();
		GameObject path = Obj("Pathfinding", world);
		path.AddComponent<AstarPath>();
		path.AddComponent<PathfindingManager>();
		// The world managers sit under WorldState, so they are switched on and off with it.
		Add<WorldManager>("WorldManager", world);
		Add<NPCManager>("NPCManager", world);
		GameObject glasses = Obj("Glasses", world);
		glasses.AddComponent<Glasses>();
		Rend("BlurSprite", glasses);
		// The player is built before the game camera.
		CreatePlayer(world);
		GameObject gameCam = Cam("GameCamera", world, 0.5f).gameObject;
		gameCam.AddComponent<GameCamera>();
		Rend("Fade", gameCam);
		// Their Start reads QuestManager.instance, which exists once the world state is first on.
		Add<PlayerTips>("PlayerTips", world);
		Add<PlayerExcercise>("PlayerExcercise", world);

		GameObject cinematic = Obj("CinematicState", panel);
		cinematic.AddComponent<CinematicState>();
		GameObject cinCam = Cam("CinematicCamera", cinematic, 1.5f).gameObject;
		cinCam.AddComponent<CinematicCamera>();
		Rend("Fade", cinCam);

		GameObject mini = Obj("MiniGameState", panel);
		mini.AddComponent<MiniGameState>();
		Rend("Fader", mini);
		GameObject miniCam = Cam("MiniGameCamera", mini, 0.5f).gameObject;
		miniCam.AddComponent<MiniGameCamera>();
		Rend("Fade", miniCam);
	}

	static void CreatePlayer(GameObject world){
		GameObject go = Obj("Player", world);
		go.tag = "Player";
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// No gravity, since movement is on a flat top-down plane.
		body.gravityScale = 0f;
		// Linear drag: the player stops once the code no longer sets his velocity (control taken).
		body.drag = 5f;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		// The box covers y 0..0.08, only the feet.
		box.size = new Vector2(0.16f, 0.08f);
		box.offset = new Vector2(0f, 0.04f);
		go.AddComponent<ReSkinAnimation>().spriteSheetName = "Barefoot";
		// [0] steps, [1] voice (dialog), [2] rummage.
		string[] events = { "event:/Player/Footsteps", "event:/Player/Voice", "event:/Player/Rummage" };
		StudioEventEmitter[] emitters = new StudioEventEmitter[events.Length];
		for (int i = 0; i < events.Length; i++){
			// One emitter per event, in the array's order, which fixes the indices listed above.
			emitters[i] = go.AddComponent<StudioEventEmitter>();
			emitters[i].Event = events[i];
		}
		Player player = go.AddComponent<Player>();
		player.soundEmitters = emitters;
		player.playerController = Controller("PlayerController");
		player.pooMinigameController = Controller("PlayerDogPooMiniGame");
		GameObject sprite = Obj("Sprite", go);
		// The animation's first frame; dialog boxes are placed by its size.
		sprite.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("PlayerSkins/Barefoot/PlayerIdle");
		// The sprite's animator starts on the player's normal controller; the poo mini-game
		// controller is only stored.
		sprite.AddComponent<Animator>().runtimeAnimatorController = player.playerController;
		Rend("JumpShadow", go);
		Rend("CastShadow", go);
	}

	/// <summary>
	/// Unlike the prefab builders' Controller, this one adds no parameters.
	/// </summary>
	static RuntimeAnimatorController Controller(string name){
		RuntimeAnimatorController c = new RuntimeAnimatorController();
		c.name = name;
		return c;
	}

	static void CreateUi(){
		GameObject root = Obj("UI Root");
		root.layer = 5;
		// Every UI child inherits this scale.
		root.transform.localScale = Vector3.one * UiScale;
		root.AddComponent<MainUiRoot>();

		// The UI camera: BlackSprite is its fade; the other children are the menu art that the
		// opening dream shows and fades out.
		GameObject cam = Cam("Camera", root, 1f).gameObject;
		cam.AddComponent<AudioListener>();
		cam.AddComponent<MainUiCamera>();
		Rend("BlackSprite", cam);
		Rend("MenuBackground", cam);
		Rend("MenuTitle", cam);

		CreateInGameUi(root);
		GameObject over = Obj("GameOverScreenManager", root);
		// Depth 10 puts the game-over panel above NGUI panels of lower depth.
		over.AddComponent<UIPanel>().depth = 10;
		over.AddComponent<GameOverScreenManager>();
		CreateMenu(root);
	}

	static void CreateInGameUi(GameObject root){
		GameObject ui = Obj("InGameUI", root);
		ui.AddComponent<InGameUI>();

		GameObject inv = Obj("InventoryManager", ui);
		inv.AddComponent<InventoryManager>();
		inv.AddComponent<ItemCombinationMaster>();
		GameObject bar = Obj("InfoBar", Obj("Container", inv));
		bar.AddComponent<InfoBar>();
		foreach (string action in new string[] { "Use", "Equip", "Combine" }){
			GameObject group = Obj(action, bar);
			// The key sprite is 14 units tall, that is 14 pixels under the UI scale.
			Sprite2D(action + "KeySprite", group).height = 14;
			Label(action + "KeyLabel", group);
			Label(action + "Label", group, action);
		}
		GameObject equipped = Obj("EquippedItems", inv);
		foreach (string slot in new string[] { "HEAD", "BODY", "FEET" }){
			// The slot name is title-cased for the child: "HEAD" gives "H" + "ead", so
			// "EquipAnimHead", placed under the HEAD sprite.
			Sprite2D("EquipAnim" + slot.Substring(0, 1) + slot.Substring(1).ToLower(), Sprite2D(slot, equipped).gameObject);
		}
		GameObject stats = Obj("GameStats", inv);
		stats.AddComponent<GameStats>();
		string[] statNames = { "Speed", "Funds", "Meds", "Deaths", "Karma", "Quests", "CoreTemp", "Strength" };
		string[] statCaptions = { "Speed", "Funds", "Meds", "Deaths", "Karma", "Quests", "Core Temp", "Strength" };
		for (int i = 0; i < statNames.Length; i++){
			// Captions at x −40 and values at x 40, one row every 12 units, from y 0 down to −84
			// for the eighth stat.
			Label(statNames[i] + "Caption", stats, statCaptions[i]).transform.localPosition = new Vector3(-40f, -12f * i, 0f);
			Label(statNames[i] + "Info", stats).transform.localPosition = new Vector3(40f, -12f * i, 0f);
		}
		GameObject current = Obj("CurrentItem", inv);
		GameObject throwing = Obj("ThrowInstructions", current);
		throwing.AddComponent<ThrowLabel>();
		Label("ThrowLabel1", throwing, "Hold");
		Sprite2D("ThrowKeySprite", throwing);
		Label("ThrowKeyLabel", throwing, "T");
		Label("ThrowLabel2", throwing, "to throw");
		GameObject selected = Obj("CurrentSelectedItem", current);
		Sprite2D("CurrentSelectedItemSprite", selected);
		Label("CurrentSelectedItemAmount", selected);
		UI2DSprite meter = Sprite2D("ThrowMeter", current);
		meter.gameObject.AddComponent<ThrowMeterScript>();
		Sprite2D("ThrowMeterFill", meter.gameObject);

		GameObject dialog = Obj("DialogManager", ui);
		dialog.AddComponent<DialogManager>().language = "English";
		UI2DSprite box = Sprite2D("DialogBox", dialog);
		// The box is 160 by 40 and starts invisible. The text inside is 150 wide with size 10 and
		// at most three lines.
		box.SetDimensions(160, 40);
		box.alpha = 0f;
		UILabel text = Label("DialogText", box.gameObject);
		text.width = 150;
		text.height = 10;
		text.fontSize = 10;
		text.maxLineCount = 3;
		UI2DSprite arrow = Sprite2D("Arrow", box.gameObject);
		// The arrow also starts invisible.
		arrow.alpha = 0f;
		arrow.gameObject.AddComponent<dialogArrow>();

		GameObject choice = Obj("ChoiceBox", ui);
		choice.AddComponent<ChoiceBox>();
		Sprite2D("Box", choice);
		Fit(Label("ChoiceText", choice));
		Sprite2D("HilightSprite", choice);
		for (int i = 0; i < 5; i++){
			// Five choice labels, each fitted like the question text.
			Fit(Label("Choice" + i, choice));
		}

		CreateOptionsScreen(ui);
		GameObject quests = Obj("QuestScreen", ui);
		quests.AddComponent<QuestScreen>();
		Label("Title", quests, "Quest Log");
		CreateQuitGameScreen(ui);
		GameObject controls = Obj("ControlsScreen", ui);
		controls.AddComponent<ControlsScreen>();
		ControlLines(controls);

		// Each list is an outer object with the given name and an inner panel that carries the
		// list script.
		List("HudList", "HudQuestList", ui).AddComponent<HudQuestList>();
		List("Autosave", "AutosaveList", ui).AddComponent<AutosaveList>();
		List("PlayerTips", "PlayerTipsList", ui).AddComponent<PlayerTipsList>();
		GameObject info = List("MiniGameInfo", "MiniGameInfoList", ui);
		info.AddComponent<MiniGameInfoList>();
		Label("MinigameInfoLabel", info);
		Label("MinigameInfoStatLabel", info);
		Add<TextMessages>("TextMessages", ui);
	}

	/// <summary>
	/// Returns the inner list object, not the outer one.
	/// </summary>
	static GameObject List(string name, string listName, GameObject parent){
		GameObject list = Obj(listName, Obj(name, parent));
		list.AddComponent<UIPanel>();
		return list;
	}

	static void Fit(UILabel label){
		label.fontSize = 10;
		label.width = 150;
		// ResizeHeight keeps the 150 width and grows the label downward for long text.
		label.overflowMethod = UILabel.Overflow.ResizeHeight;
	}

	static void ControlLines(GameObject parent){
		string[] lines = {
			"Move: WASD or Arrow Keys", "Run: Left Shift", "Jump / Action: Space", "Defend: F",
			"Interact: E", "Inventory: Tab", "Use Item: Space", "Equip Item: E", "Combine Item: C",
			"Throw Item: T", "Options: O", "Main Menu: Esc"
		};
		for (int i = 0; i < lines.Length; i++){
			// Twelve lines, 12 apart, from y 70 down to −62.
			Label("Line" + i, parent, lines[i]).transform.localPosition = new Vector3(0f, 70f - 12f * i, 0f);
		}
	}

	static void CreateOptionsScreen(GameObject ui){
		GameObject screen = Obj("OptionsScreen", ui);
		screen.AddComponent<StatusScreenManager>();
		GameObject container = Obj("Container", screen);

		GameObject options = Obj("Page - Options", container);
		options.AddComponent<ButtonSelectorStats>();
		// Each value starts at 5, the same as the five bananas the row makes.
		Row<MusicControls>(options, "Music", "Music", ArrowButtonScript.optionsScripts.MUSIC).musicValue = 5;
		Row<SFXControls>(options, "SFX", "Sound FX", ArrowButtonScript.optionsScripts.SFX).SFXvalue = 5;
		Row<TextSpeedControls>(options, "TextSpeed", "Text Speed", ArrowButtonScript.optionsScripts.TEXTSPEED).textSpeedValue = 5;
		MenuButton<JustSave>(options, "JustSave", "Save");
		MenuButton<OptionsButton>(options, "Options", "Options");
		MenuButton<ReturnToMenuButton>(options, "ReturnToMenu", "Main Menu");

		GameObject quit = Obj("Page - Quit Prompt", container);
		quit.AddComponent<ButtonSelector>();
		Label("Question", quit, "Save before returning to the main menu?");
		MenuButton<YesButton>(quit, "Yes", "Yes");
		MenuButton<ReturnWithoutSave>(quit, "ReturnWithoutSave", "No");
		MenuButton<BackButton>(quit, "Back", "Back");
	}

	// An option row: its flashing name ("...Button"), five bananas and the two arrows.
	static T Row<T>(GameObject page, string name, string caption, ArrowButtonScript.optionsScripts script) where T : Component {
		GameObject row = Obj(name + "Controls", page);
		T controls = row.AddComponent<T>();
		Label(name + "Button", row, caption).gameObject.AddComponent<FlashButton>();
		for (int i = 1; i <= 5; i++){
			Sprite2D("banana " + i, row);
		}
		// Left is built before Right, so each row's child order is name label, five bananas, Left,
		// Right.
		foreach (bool right in new bool[] { false, true }){
			GameObject side = Obj(right ? "Right" : "Left", row);
			ArrowButtonScript arrow = Sprite2D(right ? "RightArrow" : "LeftArrow", side).gameObject.AddComponent<ArrowButtonScript>();
			arrow.rightArrow = right;
			arrow.theScript = script;
			Sprite2D("shadow", side);
		}
		return controls;
	}

	// A menu button: a group with the button sprite ("...Button", flashing, with its label) and
	// its "shadow", where the sprite moves while pressed.
	static T MenuButton<T>(GameObject parent, string name, string caption) where T : Button {
		GameObject group = Obj(name, parent);
		GameObject button = Sprite2D(name + "Button", group).gameObject;
		button.AddComponent<FlashButton>();
		// The click script sits on the sprite, beside FlashButton, not on the group.
		T script = button.AddComponent<T>();
		Label("label", button, caption);
		Sprite2D("shadow", group);
		return script;
	}

	static void CreateQuitGameScreen(GameObject ui){
		GameObject screen = Obj("QuitGameScreen", ui);
		screen.AddComponent<QuitGameScreen>();
		screen.AddComponent<ButtonSelector>();
		Label("Question", screen, "Quit the game?");
		MenuButton<SaveAndQuitApp>(screen, "SaveAndQuit", "Save and Quit");
		MenuButton<QuitAppWithoutSave>(screen, "QuitWithoutSave", "Quit without Saving");
	}

	static void CreateMenu(GameObject root){
		GameObject menu = Obj("MainMenu", root);
		menu.AddComponent<MainMenuManager>();

		GameObject title = Obj("TitleScreen", menu);
		title.AddComponent<MenuScreen>();
		title.AddComponent<ButtonSelector>();
		MenuButton<NewGameButton>(title, "NewGame", "New Game");
		MenuButton<ContinueButton>(title, "Continue", "Continue");
		MenuButton<PlayControls>(title, "PlayControls", "Controls");
		MenuButton<CreditsButton>(title, "ShowCredits", "Credits");
		MenuButton<QuitAppWithoutSave>(title, "Quit", "Quit");

		GameObject controls = Obj("Controls", menu);
		controls.AddComponent<Controls>();
		// The menu's controls page reuses the same twelve lines as the in-game screen.
		ControlLines(controls);

		GameObject credits = Obj("Credits", menu);
		Obj("Container", credits);
		credits.AddComponent<Credits>();
	}
}
