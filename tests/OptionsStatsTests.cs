/*
 * Drives the game through a World harness with scripted input commands ("press", "axis", "hold",
 * "wait"), then checks the singleton managers and the text lines gathered in w.screen. Dreamed
 * gives a fresh World still in the wake-up mini-game, and Awake adds WakeUp so the player is in
 * control. The small readers below fetch the time of day, the medication level, an FMOD bus
 * volume, a banana sprite colour or a room's shadow number for the asserts. Each test disposes its
 * World through using and ends with w.Errors() empty, so any logged error fails it.
 */
using UnityEngine;
using Xunit;

// Options screen, in-game controls screen, stats panel, time of day and medication.
public class OptionsStatsTests {
	// New Game, the dream won through the game's own GameWin: the wake-up mini-game is running.
	static World Dreamed(){
		World w = new World();
		w.Dreamed();
		return w;
	}

	// Woken by tapping, the first dialog closed: the player stands by his bed with control.
	static World WakeUp(World w){
		w.TapAwake(12, 120);
		// The loop always runs once (i == 0), then keeps waiting and pressing INTERACT while a
		// dialog is still shown, for at most six rounds, so chained dialogs are all closed before
		// control is checked.
		for (int i = 0; i < 6 && (DialogManager.instance.isDialogBeingShown || i == 0); i++){
			w.Run("wait 90", "press INTERACT");
		}
		w.Run("wait 60");
		return w;
	}

	static World Awake(){
		return WakeUp(Dreamed());
	}

	static float Time(){
		return DayNightManager.instance.GetTimeOfDay();
	}

	static int Meds(){
		return PersistantStatsManager.instance.theStats.medicationLevel;
	}

	static float Bus(string path){
		float v;
		// The FMOD result code is discarded; only the volume written to the out parameter is
		// returned.
		FMODUnity.RuntimeManager.GetBus(path).getVolume(out v);
		return v;
	}

	static Color Banana(string row, int n){
		// Finds the row object by name, then its child "banana n"; a lit banana is white and an
		// unlit one dark grey in the asserts.
		return GameObject.Find(row).transform.Find("banana " + n).GetComponent<UI2DSprite>().color;
	}

	static void SameColor(Color expected, Color actual){
		// Only r, g and b are compared, each within 0.01, so alpha never matters; the message
		// shows both colours on failure.
		Assert.True(Mathf.Abs(expected.r - actual.r) < 0.01f && Mathf.Abs(expected.g - actual.g) < 0.01f && Mathf.Abs(expected.b - actual.b) < 0.01f, expected + " != " + actual);
	}

	static int Shadow(string name){
		return GameObject.Find(name).GetComponent<SwitchRoomShadow>().ShadowNumber;
	}

	// ---- 1. Options screen

	[Fact]
	public void OptionsScreenSetsTheVolumesAndTextSpeedAndPausesTimeAndMedication(){
		using (World w = Awake()){
			w.Run("press OPTIONS SCREEN", "wait 40");
			Assert.True(StatusScreenManager.instance.isMenuOpen());
			Assert.Contains("> Music", w.screen);
			float time = Time();
			int meds = Meds();
			// 400 frames is longer than one medication tick (a point per 300 frames, as the
			// medication tests show), so unchanged values prove both time and meds are paused.
			w.Run("wait 400");
			Assert.Equal(time, Time());
			Assert.Equal(meds, Meds());

			// Music is the row selected when the screen opens; each volume step is a fifth of the
			// bus, so two left tilts from the starting 5 give 3, a bus volume of 0.6, with banana
			// 3 lit and banana 4 dimmed.
			w.Run("axis -1 1 HORIZONTAL", "axis -1 1 HORIZONTAL");
			w.Run("axis -1 1 VERTICAL", "axis -1 1 HORIZONTAL");
			Assert.Equal("> Sound FX", w.screen[w.screen.Count - 1]);
			w.Run("axis -1 1 VERTICAL", "axis -1 1 HORIZONTAL", "axis -1 1 HORIZONTAL");
			// Sound FX went from 5 to 4 through the one left tilt on its row, hence 0.8 and banana
			// 4 lit, banana 5 dimmed.
			Assert.Equal(0.6f, Bus("bus:/Music"), 3);
			Assert.Equal(0.8f, Bus("bus:/SFX"), 3);
			Assert.Equal(0.1f, DialogManager.instance.currentTextScrollSpeed, 3);
			SameColor(Color.white, Banana("MusicControls", 3));
			SameColor(new Color(0.2f, 0.2f, 0.2f), Banana("MusicControls", 4));
			SameColor(Color.white, Banana("SFXControls", 4));
			SameColor(new Color(0.2f, 0.2f, 0.2f), Banana("SFXControls", 5));

			// 310 frames after closing cover exactly one medication tick, so meds fall by one once
			// the pause ends while time moves on.
			w.Run("press OPTIONS SCREEN", "wait 310");
			Assert.False(StatusScreenManager.instance.isMenuOpen());
			Assert.True(Time() > time);
			Assert.Equal(meds - 1, Meds());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void OptionsScreenOpensOnlyAfterWakingAndOutsideThePoopGameAndTheInventory(){
		using (World w = Dreamed()){
			w.Run("press OPTIONS SCREEN", "wait 10");
			Assert.False(StatusScreenManager.instance.isMenuOpen());
			WakeUp(w);
			// With the inventory open first, the options key is ignored.
			w.Run("press INVENTORY", "press OPTIONS SCREEN", "wait 10");
			Assert.False(StatusScreenManager.instance.isMenuOpen());
			w.Run("press INVENTORY", "wait 10");
			// The active "It's A Crappy Job" quest blocks the options screen until the quest is
			// set Complete.
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			w.Run("press OPTIONS SCREEN", "wait 10");
			Assert.False(StatusScreenManager.instance.isMenuOpen());
			QuestManager.instance.SetQuestState("It's A Crappy Job", QuestState.Complete);
			w.Run("press OPTIONS SCREEN", "wait 10");
			Assert.True(StatusScreenManager.instance.isMenuOpen());
			Assert.Empty(w.Errors());
		}
	}

	// Values stop at the ends of their ranges (volume 0..5, text speed 1..5), the arrows act on the
	// selected row only, the selection wraps, and Escape closes the screen as the key does.
	[Fact]
	public void OptionValuesStopAtTheirEndsAndEscapeCloses(){
		using (World w = Awake()){
			// One right tilt leaves Music at 5, the top of its range.
			w.Run("press OPTIONS SCREEN", "wait 40", "axis 1 1 HORIZONTAL");
			Assert.Equal(5, MusicControls.instance.musicValue);
			// Six left tilts, one more than the five steps down to 0, so the last one proves the
			// floor holds.
			for (int i = 0; i < 6; i++){
				w.Run("axis -1 1 HORIZONTAL");
			}
			Assert.Equal(0, MusicControls.instance.musicValue);
			Assert.Equal(0f, Bus("bus:/Music"));
			// Sound FX still at full volume shows the tilts only changed the selected row.
			Assert.Equal(1f, Bus("bus:/SFX"));
			w.Run("axis 1 1 VERTICAL");
			Assert.Equal("> Main Menu", w.screen[w.screen.Count - 1]);
			w.Run("axis 1 1 VERTICAL", "axis 1 1 VERTICAL", "axis 1 1 VERTICAL");
			Assert.Equal("> Text Speed", w.screen[w.screen.Count - 1]);
			// Again one tilt more than needed; text speed stops at 1, which gives a scroll speed
			// of 0.3 with only the first banana lit.
			for (int i = 0; i < 6; i++){
				w.Run("axis -1 1 HORIZONTAL");
			}
			Assert.Equal(1, TextSpeedControls.instance.textSpeedValue);
			Assert.Equal(0.3f, DialogManager.instance.currentTextScrollSpeed, 3);
			SameColor(Color.white, Banana("TextSpeedControls", 1));

			// Besides closing, Escape must restart time, the medication fall and player control.
			w.Run("press Escape", "wait 10");
			Assert.False(StatusScreenManager.instance.isMenuOpen());
			Assert.True(DayNightManager.instance.isTimeProgressing);
			Assert.True(PersistantStatsManager.instance.isMedsDecreasing);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Empty(w.Errors());
		}
	}

	// VERTICAL kept down as a button: only the stick's tilt moves the selection, once a tilt.
	[Fact]
	public void EachTiltOfTheStickMovesTheOptionsSelectionOnce(){
		using (World w = Awake()){
			// Two tilts of five frames each move two rows, Music to Sound FX to Text Speed, and
			// not one row per frame.
			w.Run("press OPTIONS SCREEN", "wait 40", "down VERTICAL", "wait 1", "axis -1 5 VERTICAL", "axis -1 5 VERTICAL", "up VERTICAL");
			Assert.Equal("> Text Speed", w.screen[w.screen.Count - 1]);
		}
	}

	// ---- 2. Controls screen

	[Fact]
	public void ControlsKeyOpensAndClosesTheControlsScreen(){
		using (World w = Awake()){
			w.Run("press CONTROLS", "wait 40");
			Assert.Contains("Options: O", w.screen);
			Assert.True(ControlsScreen.instance.IsMenuOpen);
			float time = Time();
			// Time stays frozen and the medication fall stays off while the controls screen is
			// open.
			w.Run("wait 60");
			Assert.Equal(time, Time());
			Assert.False(PersistantStatsManager.instance.isMedsDecreasing);
			w.Run("press CONTROLS", "wait 60");
			Assert.False(ControlsScreen.instance.IsMenuOpen);
			// GameObject.Find skips inactive objects, so null means the screen object is gone or
			// inactive after closing.
			Assert.Null(GameObject.Find("ControlsScreen"));
			Assert.True(Time() > time);
			Assert.True(PersistantStatsManager.instance.isMedsDecreasing);
			Assert.Empty(w.Errors());
		}
	}

	// Escape closes it as the key does; it does not open over the options screen.
	[Fact]
	public void ControlsScreenClosesOnEscapeAndStaysShutOverOptions(){
		using (World w = Awake()){
			w.Run("press CONTROLS", "wait 40", "press Escape", "wait 10");
			Assert.False(ControlsScreen.instance.IsMenuOpen);
			Assert.True(DayNightManager.instance.isTimeProgressing);
			Assert.True(PersistantStatsManager.instance.isMedsDecreasing);
			Assert.True(Player.instance.PlayerControlled);
			// CONTROLS is ignored while the options screen is open; the options stay open.
			w.Run("press OPTIONS SCREEN", "wait 40", "press CONTROLS", "wait 10");
			Assert.False(ControlsScreen.instance.IsMenuOpen);
			Assert.True(StatusScreenManager.instance.isMenuOpen());
			Assert.Empty(w.Errors());
		}
	}

	// ---- 3. Stats panel

	[Fact]
	public void StatsPanelShowsTheLiveValuesWithTheInventory(){
		using (World w = Awake()){
			// AddMedication takes a delta, so adding minus (level − 90) sets the level to exactly
			// 90, e.g. −10 from 100.
			PersistantStatsManager.instance.AddMedication(-(Meds() - 90));
			w.Run("press INVENTORY", "wait 10");
			Assert.True(GameObject.Find("GameStats").activeInHierarchy);
			// Apart from the 90% set above, these are the start values; "1/11" is the quest count
			// with Wake Up done.
			foreach (string shown in new string[] { "LV0", "90%", "1/11", "37°C", "100%" }){
				Assert.Contains(shown, w.screen);
			}
			PersistantStatsManager.instance.AddFunds(25);
			PersistantStatsManager.instance.AddKarma(3);
			PersistantStatsManager.instance.AddDeathCount(2);
			Player.instance.ChangeSpeedLevel("LV2");
			// Two frames let the open panel pick up the changed stats, which shows it shows live
			// values, not a snapshot.
			w.Run("wait 2");
			Assert.Equal("25", Label("FundsInfo"));
			Assert.Equal("3", Label("KarmaInfo"));
			Assert.Equal("2", Label("DeathsInfo"));
			Assert.Equal("LV2", Label("SpeedInfo"));
			w.Run("press INVENTORY", "wait 10");
			Assert.Null(GameObject.Find("GameStats"));
			Assert.Empty(w.Errors());
		}
	}

	/// <summary>
	/// Reads a UILabel under GameStats; it only works while the panel is active, as GameObject.Find
	/// skips inactive objects.
	/// </summary>
	static string Label(string name){
		return GameObject.Find("GameStats").transform.Find(name).GetComponent<UILabel>().text;
	}

	// Funds and deaths stop at 0; quests done are not counted while a save is loading.
	[Fact]
	public void StatsStopAtZeroAndIgnoreQuestsWhileLoading(){
		using (World w = Awake()){
			PersistantStatsManager.instance.AddFunds(5);
			// 5 then −20 leaves funds at 0, not −15; deaths likewise stay at 0 after −3.
			PersistantStatsManager.instance.AddFunds(-20);
			PersistantStatsManager.instance.AddDeathCount(-3);
			// JustLoaded is set only around AddQuestDone, so the quest is not counted and the
			// count stays 1/11; it is cleared again so later play counts normally.
			WorldManager.instance.JustLoaded = true;
			PersistantStatsManager.instance.AddQuestDone(1);
			WorldManager.instance.JustLoaded = false;
			w.Run("press INVENTORY", "wait 10");
			Assert.Equal("0", Label("FundsInfo"));
			Assert.Equal("0", Label("DeathsInfo"));
			Assert.Equal("1/11", Label("QuestsInfo"));
			Assert.Empty(w.Errors());
		}
	}

	// ---- 4. Time of day

	[Fact]
	public void TimeOfDayTintsTheRoomAndTheLampSwitchesItsLight(){
		using (World w = Awake()){
			DayNightManager.instance.SetTimeOfDay(0.2f);
			// 600 frames advance the day by 10/60, so a whole day is 3600 frames: 0.2 becomes
			// about 0.367, checked to two decimals.
			w.Run("wait 600");
			Assert.Equal(0.2f + 10f / 60f, Time(), 2);
			PlayerLamp lamp = Object.FindObjectOfType<PlayerLamp>();
			Material mat = lamp.GetComponent<SpriteRenderer>().material;
			// With the lamp off, the lamp material simply takes the lighting gradient's colour at
			// the current time.
			Color day = lamp.theCustomLightingManager.customGradient.Evaluate(Time());
			SameColor(day, mat.color);

			// Walks to the lamp and switches it on: both bedroom shadows go to 0 and the colour is
			// halfway between the gradient colour and white.
			w.Run("axis 1 40 HORIZONTAL", "axis 1 40 VERTICAL", "press INTERACT", "wait 2");
			Assert.Equal(0, Shadow("PlayerBedroomShadowStatic"));
			Assert.Equal(0, Shadow("PlayerBedroomCastShadows"));
			day = lamp.theCustomLightingManager.customGradient.Evaluate(Time());
			SameColor(Color.Lerp(day, Color.white, 0.5f), mat.color);
			// Switching off sets the moveable shadow to 1 and the blend back to 0; 1 is the dark
			// room, 0 the lit one.
			w.Run("press INTERACT", "wait 2");
			Assert.Equal(1, Shadow("PlayerBedroomShadowMoveable"));
			Assert.Equal(0f, lamp.theCustomLightingManager.blendFactor);
			Assert.Empty(w.Errors());
		}
	}

	// Time switched on after its cycle ended, or again while it runs, goes at its own pace.
	[Fact]
	public void TimeSwitchedOnAgainRunsAtItsPace(){
		using (World w = Awake()){
			DayNightManager.instance.isTimeProgressing = false;
			w.Run("wait 6");
			// The direct field write stops time without its own restart path; calling
			// SetIsTimeProgressing twice must not double the pace, so 600 frames still add 10/60.
			DayNightManager.instance.SetIsTimeProgressing(true);
			DayNightManager.instance.SetIsTimeProgressing(true);
			DayNightManager.instance.SetTimeOfDay(0.2f);
			w.Run("wait 600");
			Assert.Equal(0.2f + 10f / 60f, Time(), 2);
			Assert.Empty(w.Errors());
		}
	}

	// Past 1 the day starts again at midnight, and every kind of lighting manager tints by it.
	[Fact]
	public void DayWrapsToMidnightInEveryRoom(){
		using (World w = Awake()){
			// 12 frames add 12/3600 ≈ 0.0033, giving about 1.0023, which wraps to about 0.0023,
			// below 0.01.
			DayNightManager.instance.SetTimeOfDay(0.999f);
			w.Run("wait 12");
			Assert.True(Time() < 0.01f);
			Color night = new Color(0.3f, 0.3f, 0.6f);
			// The lamp, the TV and the large tree use different kinds of lighting manager; all
			// must take the same midnight tint.
			foreach (string name in new string[] { "PlayerLamp", "TV", "LargeTree" }){
				SameColor(night, GameObject.Find(name).GetComponent<SpriteRenderer>().material.color);
			}
			Assert.Empty(w.Errors());
		}
	}

	// The night light switches the hallway; the parents' locker switches their room and gives one
	// karma for lights out, only with Bro in the crib and Dad in bed, and only once.
	[Fact]
	public void NightLightAndLockerSwitchTheirRoomsAndLightsOutGivesKarmaOnce(){
		using (World w = Awake()){
			WorldManager.instance.LoadRoom("HouseHallway", "PlayerBedroomDoor", "HallwayBedroomDoor", 0.5f);
			w.Run("wait 60", "axis -1 75 VERTICAL", "axis 1 270 HORIZONTAL", "press INTERACT");
			Assert.Equal(0, Shadow("HallwayShadowStatic"));
			Assert.Equal(0.5f, Object.FindObjectOfType<NightLight>().theCustomLightingManager.blendFactor);

			WorldManager.instance.LoadRoom("ParentsBedroom", "HallwayParentsDoor", "ParentsBedroomDoor", 0.5f);
			// The first press lights the parents' room and the second darkens it (shadow 1); no
			// karma, as Dad and Bro are not placed yet.
			w.Run("wait 60", "axis 1 126 HORIZONTAL", "axis 1 96 VERTICAL", "press INTERACT", "press INTERACT");
			Assert.Equal(1, Shadow("ParentsRoomShadowStatic"));
			Assert.Equal(0, PersistantStatsManager.instance.theStats.karmaPoints);
			w.Run("press INTERACT");
			Assert.Equal(0, Shadow("ParentsRoomShadowStatic"));

			// Dad in bed and Bro in the crib are the conditions for the karma; the next press
			// lights the room, the one after turns it dark and pays.
			Dad.instance.GetInBed(Object.FindObjectOfType<ParentsBed>());
			Crib crib = Object.FindObjectOfType<Crib>();
			BabyBro.instance.PlaceInCrib(crib.transform.position, crib.GetComponent<SpriteRenderer>());
			int karma = PersistantStatsManager.instance.theStats.karmaPoints;
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(karma + 1, PersistantStatsManager.instance.theStats.karmaPoints);
			Assert.Contains("+1 Karma \"Lights Out\"", w.screen);
			// Lighting and darkening the room again gives no second karma point.
			w.Run("press INTERACT", "press INTERACT");
			Assert.Equal(karma + 1, PersistantStatsManager.instance.theStats.karmaPoints);
			Assert.Empty(w.Errors());
		}
	}

	// The entity's flicker, cut short mid-flash by a cutscene, is hidden and flickers again after it.
	[Fact]
	public void TheEntityFlickersAgainAfterACutsceneCutsItShort(){
		using (World w = Awake()){
			Renderer entity = GameObject.Find("TheEntityFlicker").GetComponent<Renderer>();
			// Waits up to 300 frames for the flicker to show, so the cutscene starts mid-flash.
			for (int i = 0; i < 300 && !entity.enabled; i++){
				w.Run("wait 1");
			}
			GamePanel.instance.PlayCinematic("ScalesCinematic", null);
			w.Run("wait 60", "press JUMP/ACTION", "wait 40");
			// The world object active again means the cutscene has ended and play resumed.
			Assert.True(WorldManager.instance.gameObject.activeInHierarchy);
			Assert.False(entity.enabled);
			for (int i = 0; i < 300 && !entity.enabled; i++){
				w.Run("wait 1");
			}
			Assert.True(entity.enabled);
			Assert.Empty(w.Errors());
		}
	}

	// ---- 5. Medication

	[Fact]
	public void MedicationFallsWarnsBlursAndMedicineRefillsIt(){
		using (World w = Awake()){
			int meds = Meds();
			// The level falls one point per 300 frames.
			w.Run("wait 300");
			Assert.Equal(meds - 1, Meds());
			PersistantStatsManager.instance.AddMedication(-(Meds() - 49));
			// Glasses are switched on as soon as the level reaches 49.
			Assert.True(Glasses.instance.glassesEnabled);
			w.Run("wait 300");
			Assert.Equal(48, Meds());
			// Headache level is the missing share of the meds: 1 − 48/100 = 0.52.
			Assert.Equal(0.52f, HeadacheControl.instance.HeadacheLevel, 3);
			// The warning text appears within 200 frames of reaching 48.
			w.Run("wait 200");
			Assert.Contains("A headache is coming. My pills are in the bathroom.", w.screen);

			InventoryManager.instance.AddItem(new Medicine(), 1);
			// Using the Medicine item refills the level to 100 and switches the glasses off.
			w.Run("press INVENTORY", "press USE ITEM", "press INVENTORY", "wait 30");
			Assert.Equal(100, Meds());
			Assert.False(Glasses.instance.glassesEnabled);
			Assert.Empty(w.Errors());
		}
	}

	// No warning while the inventory is open: the level still falls past 48.
	[Fact]
	public void NoWarningWhileTheInventoryIsOpen(){
		using (World w = Awake()){
			PersistantStatsManager.instance.AddMedication(-(Meds() - 49));
			// The open inventory does not pause the medication fall.
			w.Run("press INVENTORY", "wait 300");
			Assert.Equal(48, Meds());
			// A warning missed while the inventory was open is not shown after it closes.
			w.Run("press INVENTORY", "wait 200");
			Assert.DoesNotContain(w.screen, l => l.StartsWith("A headache"));
			Assert.Empty(w.Errors());
		}
	}

	// With Medicine held the warnings at 48 and 15 say to take a pill; at 0 the meds death.
	[Fact]
	public void WarningsKnowAboutHeldMedicineAndEmptyMedsKill(){
		using (World w = Awake()){
			InventoryManager.instance.AddItem(new Medicine(), 1);
			PersistantStatsManager.instance.AddMedication(-(Meds() - 49));
			w.Run("wait 300", "wait 200");
			Assert.Contains("A headache is coming. I should take a pill.", w.screen);
			// Set to 16 so one tick lands on 15, the second warning level.
			PersistantStatsManager.instance.AddMedication(-(Meds() - 16));
			w.Run("wait 300");
			Assert.Equal(15, Meds());
			w.Run("wait 200");
			Assert.Contains("My head is splitting. I need a pill now!", w.screen);
			// Set to 1 so the next tick empties the meds; the player dies within 300 frames and
			// the game-over text appears within 300 more.
			PersistantStatsManager.instance.AddMedication(-(Meds() - 1));
			w.Run("wait 300");
			Assert.Equal(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			w.Run("wait 300");
			Assert.Contains("GAME OVER\nThe meds ran out.", w.screen);
			Assert.Empty(w.Errors());
		}
	}
}
