using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The opening: the intro to its end, New Game, the dream won and lost, waking up, the morning
// exercise and the first tips.
public class StartTests {
	static Quest Q(string name){
		return QuestManager.instance.GetQuestByName(name);
	}

	// Runs half seconds until done holds, at most the given game seconds.
	static bool Until(World w, Func<bool> done, int seconds){
		for (int i = 0; i < seconds * 2 && !done(); i++){
			w.Run("wait 30");
		}
		return done();
	}

	static void Tap(World w, int times){
		for (int i = 0; i < times; i++){
			w.Run("press JUMP/ACTION");
		}
	}

	// New Game, the dream left to be lost: the house loaded with "Wake Up".
	static void LoseDream(World w){
		w.NewGame();
		Assert.True(Until(w, () => Q("Wake Up").CurrState == QuestState.InProgress, 120));
	}

	// Out of bed (tapping through every round) and the morning dialog read to its end.
	static void Morning(World w){
		LoseDream(w);
		w.Run("wait 300");
		Assert.True(Until(w, () => { Tap(w, 30); return Q("Wake Up").CurrState == QuestState.Complete; }, 30));
		Assert.True(Until(w, () => { w.Run("press INTERACT", "wait 90"); return Q("Morning Excercise").CurrState == QuestState.InProgress; }, 30));
	}

	// Walks the boy to (x, y), across first, at his walking speed.
	static void WalkTo(World w, float x, float y){
		Vector3 p = Player.instance.transform.position;
		int across = Mathf.RoundToInt(Mathf.Abs(x - p.x) / Player.instance.speed * 60f);
		int up = Mathf.RoundToInt(Mathf.Abs(y - p.y) / Player.instance.speed * 60f);
		if (across > 0){
			w.Run("axis " + (x < p.x ? -1 : 1) + " " + across + " HORIZONTAL");
		}
		if (up > 0){
			w.Run("axis " + (y < p.y ? -1 : 1) + " " + up + " VERTICAL");
		}
	}

	static FallingEgo DropEgo(Vector3 at){
		FallingEgo ego = Object.Instantiate(Object.FindObjectOfType<DreamPlane>().FallingEgoPrefab).GetComponent<FallingEgo>();
		ego.Init();
		ego.transform.position = at;
		return ego;
	}

	[Fact]
	public void IntroShowsItsCaptionsAndLoadsTheTitleAtItsEnd(){
		using (World w = new World("Intro")){
			w.Run("wait 4000");
			// Step 9 shows the empty room, with no caption, for 18 more seconds.
			Assert.NotNull(GameObject.Find("EmptyRoom"));
			Assert.Null(GameObject.Find("ComputerScreen"));
			w.Run("wait 2900");
			Assert.Equal("> New Game", w.screen[w.screen.Count - 1]);
			string[] expected = new string[IntroScene.Captions - 1];
			for (int i = 0; i < expected.Length; i++){
				expected[i] = "(intro caption " + (i < 9 ? i + 1 : i + 2) + ")";
			}
			Assert.Equal(expected, w.screen.FindAll(l => l.StartsWith("(intro")).ToArray());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void NewGameHidesTheMenuAndPlaysTheDreamIntoItsMiniGame(){
		using (World w = new World()){
			w.Run("wait 30", "press INTERACT", "wait 5");
			Assert.Null(GameObject.Find("TitleScreen"));
			Assert.Equal(0f, MainUiRoot.instance.transform.Find("InGameUI/InventoryManager").GetComponent<UIPanel>().alpha);
			Assert.Equal(QuestState.Inactive, Q("Save Yourself").CurrState);
			Assert.True(File.Exists(Path.Combine(w.dataPath, "MSVdeathData.dat")));
			Assert.NotNull(Object.FindObjectOfType<PlaneDreamCinematic>());

			w.Run("wait 1000");
			Assert.Null(Object.FindObjectOfType<PlaneDreamMiniGame>());
			w.Run("wait 100");
			Assert.Null(Object.FindObjectOfType<PlaneDreamCinematic>());
			Assert.NotNull(Object.FindObjectOfType<PlaneDreamMiniGame>());
			Assert.Equal(QuestState.InProgress, Q("Save Yourself").CurrState);
			// The main HUD stays hidden; the dream's tip and quest show.
			w.Run("wait 900");
			Assert.Contains("Press AWSD or Arrow Keys to move", w.screen);
			Assert.Contains("Save Yourself", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void NewGameKeepsTheSavedDeathCountAndInteractSkipsTheDream(){
		using (World w = new World()){
			// A death file from an earlier game, there before the title comes up.
			BinaryFormatter bf = new BinaryFormatter();
			string path = Path.Combine(w.dataPath, "MSVdeathData.dat");
			using (FileStream file = File.Create(path)){
				bf.Serialize(file, new DeathData { numberOfDeaths = 3 });
			}
			w.Run("wait 30", "press INTERACT", "wait 30", "press INTERACT", "wait 5");
			Assert.NotNull(Object.FindObjectOfType<PlaneDreamMiniGame>());
			using (FileStream file = File.OpenRead(path)){
				Assert.Equal(3, ((DeathData)bf.Deserialize(file)).numberOfDeaths);
			}
			Assert.Equal(3, PersistantStatsManager.instance.theStats.numberOfDeaths);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DreamLostWakesInTheHouseOnTheWrongSideOfTheBed(){
		using (World w = new World()){
			w.NewGame();
			// The boy flies with the axes only once control is handed over, 3.5 s in.
			w.Run("axis 1 30 HORIZONTAL");
			Assert.Equal(0f, DreamPlayer.instance.transform.position.x);
			w.Run("wait 120", "axis 1 30 HORIZONTAL");
			Assert.True(DreamPlayer.instance.transform.position.x > 1f);

			Assert.True(Until(w, () => Q("Wake Up").CurrState == QuestState.InProgress, 120));
			Assert.Equal(QuestState.Complete, Q("Save Yourself").CurrState);
			Assert.False(Q("Save Yourself").IsObjectiveComplete("Survive"));
			Assert.True(PersistantStatsManager.instance.theStats.wrongSideOfBed);
			Assert.Equal("PlayerHouse", WorldManager.instance.GetActiveZone().GetZoneName());
			Assert.Equal(new Vector3(0f, 0.875f, 0f), Player.instance.transform.position);
			w.Run("wait 330");
			Assert.Contains("Tap Spacebar to wake up", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DreamWonWithTheEgosCaughtWakesOnTheRightSideOfTheBed(){
		using (World w = new World()){
			w.NewGame();
			// Far to the left, out of reach of the plane's debris and flames.
			w.Run("wait 120", "axis -1 400 HORIZONTAL");
			// Every ego the plane drops is brought to the boy, who catches it.
			Assert.True(Until(w, () => {
				if (Object.FindObjectOfType<PlaneDreamMiniGame>() != null){
					foreach (FallingEgo ego in Object.FindObjectsOfType<FallingEgo>()){
						if (ego.CurrState == FallingEgo.EgoState.Falling){
							ego.transform.position = DreamPlayer.instance.transform.position;
						}
					}
				}
				return Q("Wake Up").CurrState == QuestState.InProgress;
			}, 120));
			Assert.True(Q("Save Yourself").IsObjectiveComplete("RescueEgos"));
			Assert.True(Q("Save Yourself").IsObjectiveComplete("Survive"));
			Assert.Equal(QuestState.Complete, Q("Save Yourself").CurrState);
			Assert.False(PersistantStatsManager.instance.theStats.wrongSideOfBed);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DebrisKnocksTheEgosOffAndAFlameWithoutEgosEndsTheDream(){
		using (World w = new World()){
			w.NewGame();
			w.Run("wait 150");
			DreamPlayer player = DreamPlayer.instance;
			FallingEgo[] egos = new FallingEgo[10];
			for (int i = 0; i < 10; i++){
				egos[i] = DropEgo(player.transform.position);
				w.Run("wait 10");
			}
			w.Run("wait 60");
			Assert.Equal(10, player.GetConnectedEgoCount());
			Assert.True(Q("Save Yourself").IsObjectiveComplete("RescueEgos"));

			DreamDebris debris = Object.Instantiate(Object.FindObjectOfType<DreamPlane>().debrisPrefabs[0]).GetComponent<DreamDebris>();
			// Beside the boy, clear of the egos trailing behind him.
			debris.transform.position = player.transform.position + new Vector3(0.3f, 0.3f, 0f);
			debris.Init(Vector3.zero);
			w.Run("wait 2");
			Assert.Equal(0, player.GetConnectedEgoCount());
			// The front ego is let go with the rest, not left on its joint.
			Assert.All(egos, e => Assert.Equal(FallingEgo.EgoState.Falling, e.CurrState));
			Assert.False(Q("Save Yourself").IsObjectiveComplete("RescueEgos"));
			Assert.False(player.PlayerDied);

			Assert.True(Until(w, () => Object.FindObjectOfType<JetFlame>().GetComponent<PolygonCollider2D>().enabled, 20));
			player.transform.position = Object.FindObjectOfType<JetFlame>().GetComponent<PolygonCollider2D>().bounds.center;
			w.Run("wait 2");
			Assert.True(player.PlayerDied);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void SixteenEgosFallingOutEndTheDream(){
		using (World w = new World()){
			w.NewGame();
			Vector3 below = Object.FindObjectOfType<PlaneDreamMiniGame>().GetComponent<BoxCollider2D>().bounds.center;
			for (int i = 0; i < 15; i++){
				DropEgo(below);
			}
			w.Run("wait 2");
			Assert.Empty(Object.FindObjectsOfType<FallingEgo>());
			Assert.False(DreamPlayer.instance.PlayerDied);
			DropEgo(below);
			w.Run("wait 2");
			Assert.True(DreamPlayer.instance.PlayerDied);
			// A later ego does not start the fade to black over again: 5.8 s on it is nearly dark.
			w.Run("wait 30");
			DropEgo(below);
			w.Run("wait 316");
			Assert.True(MainUiCamera.instance.transform.Find("BlackSprite").GetComponent<SpriteRenderer>().color.a > 0.5f);
			Assert.True(Until(w, () => Q("Wake Up").CurrState == QuestState.InProgress, 10));
			Assert.True(PersistantStatsManager.instance.theStats.wrongSideOfBed);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void WakingUpStartsTheMedsAndTheMorningExercise(){
		using (World w = new World()){
			Morning(w);
			Assert.Contains("Ugh. Wrong side of the bed.", w.screen);
			Assert.Contains("Saving Game...", w.screen);
			Assert.True(File.Exists(Path.Combine(w.dataPath, "MSVworldData.dat")));
			Assert.True(Player.instance.PlayerControlled);
			int meds = PersistantStatsManager.instance.theStats.medicationLevel;
			w.Run("wait 330");
			Assert.True(PersistantStatsManager.instance.theStats.medicationLevel < meds);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void WakeUpTakesFourRoundsOfTapsWeakerAfterALostDream(){
		using (World w = new World()){
			LoseDream(w);
			// Taps in the first four seconds are not counted.
			Tap(w, 12);
			w.Run("wait 300");
			// After the lost dream six taps do not end the first round ...
			Tap(w, 6);
			w.Run("wait 150");
			// ... which, rested, take 6, 7, 8 and 10 taps.
			PersistantStatsManager.instance.theStats.wrongSideOfBed = false;
			Tap(w, 6);
			w.Run("wait 150");
			Tap(w, 7);
			w.Run("wait 120");
			Tap(w, 8);
			w.Run("wait 120");
			Tap(w, 9);
			Assert.Equal(QuestState.InProgress, Q("Wake Up").CurrState);
			Tap(w, 1);
			Assert.Equal(QuestState.Complete, Q("Wake Up").CurrState);
			w.Run("wait 300");
			Assert.Contains("Morning. Time to stretch these legs.", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void MorningExerciseObjectivesInTurnThenTheTrainersTieTheKnot(){
		using (World w = new World()){
			Morning(w);
			w.Run("wait 60");
			Assert.Contains("Hold LEFT SHIFT to run", w.screen);
			// Jumps and guarding count only once running is done.
			w.Run("press JUMP/ACTION", "wait 60", "press JUMP/ACTION", "wait 60", "press JUMP/ACTION", "wait 60", "hold 10 DEFEND");
			Assert.False(Q("Morning Excercise").IsObjectiveComplete("Jump"));
			Assert.False(Q("Morning Excercise").IsObjectiveComplete("Defend"));

			w.Run("down RUN", "axis -1 80 HORIZONTAL", "axis 1 80 HORIZONTAL", "up RUN", "wait 60");
			Assert.True(Q("Morning Excercise").IsObjectiveComplete("Run"));
			Assert.Contains("Press Spacebar to jump", w.screen);
			w.Run("press JUMP/ACTION", "wait 60", "press JUMP/ACTION", "wait 60");
			Assert.False(Q("Morning Excercise").IsObjectiveComplete("Jump"));
			w.Run("press JUMP/ACTION", "wait 60");
			Assert.True(Q("Morning Excercise").IsObjectiveComplete("Jump"));
			Assert.Contains("Press F to defend", w.screen);
			w.Run("down DEFEND", "wait 60");
			Assert.True(Q("Morning Excercise").IsObjectiveComplete("Defend"));
			Assert.Contains("Double tap a direction while defending", w.screen);
			w.Run("axis 1 3 HORIZONTAL", "axis 1 3 HORIZONTAL", "up DEFEND", "wait 60");
			Assert.Equal(QuestState.Complete, Q("Morning Excercise").CurrState);
			Assert.Equal(QuestState.InProgress, Q("Tying The Knot").CurrState);
			Assert.Contains("Press E to interact with world", w.screen);

			// The wardrobe gives the trainers; worn, they tie the knot.
			WalkTo(w, -0.8f, 0.9f);
			w.Run("press INTERACT", "wait 120");
			Assert.True(Q("Tying The Knot").IsObjectiveComplete("GetTrainers"));
			Assert.Contains("Press TAB to open item inventory", w.screen);
			w.Run("press INVENTORY", "wait 60", "press EQUIP ITEM", "wait 60");
			Assert.Equal("TrainersOn", Player.instance.reskinAnimation.spriteSheetName);
			Assert.Equal(QuestState.Complete, Q("Tying The Knot").CurrState);
			Assert.Empty(w.Errors());
		}
	}
}
