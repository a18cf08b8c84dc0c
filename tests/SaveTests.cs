#pragma warning disable SYSLIB0011
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Saving, loading, the quit screen, returning to the menu and the game-over screens.
public class SaveTests {
	// From the title into the house, awake and in control in the bedroom: the dream ended through
	// its own GameWin, the bed tapped awake and the wake-up dialog closed (which autosaves).
	static World House(){
		World w = new World();
		w.Dreamed();
		w.TapAwake(12, 150);
		w.Run("wait 200", "press INTERACT", "wait 200", "press INTERACT", "wait 60");
		// Guards the fixed waits: if the dialogs took longer, the test fails here and not in a
		// later assert.
		Assert.True(Player.instance.PlayerControlled);
		return w;
	}

	// Puts the player in a room the way a load does.
	static void GoTo(string room, float x, float y){
		Zone zone = WorldManager.instance.GetActiveZone();
		// The room is forced first so that GetActiveRoom returns the target when the position is
		// worked out; x and y are offsets from that room's origin.
		zone.ForceActiveRoom(room);
		Player.instance.transform.position = zone.GetActiveRoom().transform.position + new Vector3(x, y, 0f);
		foreach (NPC npc in NPCManager.instance.GetAllNPCsInRoom(room)){
			// Each NPC in the new room gets RoomActivate as well.
			npc.RoomActivate();
		}
	}

	// Runs frames until the condition holds, at most the given number.
	static void Until(World w, Func<bool> done, int frames){
		// Steps ten frames at a time, so 1200 frames allow at most 120 waits; the final assert
		// fails the test if the condition never held.
		for (int i = 0; i < frames && !done(); i += 10){
			w.Run("wait 10");
		}
		Assert.True(done());
	}

	static string WorldFile(World w){
		return Path.Combine(w.dataPath, "MSVworldData.dat");
	}

	static T Read<T>(string path){
		using (FileStream file = File.OpenRead(path)){
			// The cast throws if the file's root object is of another type.
			return (T)new BinaryFormatter().Deserialize(file);
		}
	}

	static int DeathsInFile(World w){
		return Read<DeathData>(Path.Combine(w.dataPath, "MSVdeathData.dat")).numberOfDeaths;
	}

	static NPC[] Named(string room, string name){
		// Matches the GameObject name exactly.
		return Array.FindAll(NPCManager.instance.GetAllNPCsInRoom(room), n => n.name == name);
	}

	// Options screen, the music one step down, then Save.
	static readonly string[] SaveOnOptions = { "press OPTIONS SCREEN", "wait 30", "axis -1 1 HORIZONTAL", "axis -1 1 VERTICAL", "axis -1 1 VERTICAL", "axis -1 1 VERTICAL", "press INTERACT", "wait 30" };
	// Options screen, Main Menu, and the prompt's first button (Yes); add a move for the others.
	static readonly string[] ToQuitPrompt = { "press OPTIONS SCREEN", "wait 30", "axis 1 1 VERTICAL", "press INTERACT", "wait 60" };
	/// <summary>
	/// From the title screen, one tilt up from New Game selects Continue, and 120 frames give the
	/// load time to finish.
	/// </summary>
	static readonly string[] Continue = { "wait 30", "axis -1 1 VERTICAL", "press INTERACT", "wait 120" };

	[Fact]
	public void JustSaveWritesTheWholeWorld(){
		using (World w = House()){
			InventoryManager.instance.AddItem(new Trainers(), 1);
			// Equips the Trainers, then walks left for 30 frames so the saved position differs
			// from the spawn point.
			w.Run("press INVENTORY", "wait 30", "press EQUIP ITEM", "wait 30", "press INVENTORY", "wait 30", "axis -1 30 HORIZONTAL");
			// Deleting the autosave first means the file read below can only come from this Save.
			File.Delete(WorldFile(w));
			w.Run(SaveOnOptions);
			Assert.Contains("> Save", w.screen);

			WorldData data = Read<WorldData>(WorldFile(w));
			Assert.Equal("PlayerHouse", data.currZone);
			Assert.Equal("PlayerBedroom", data.currRoom);
			Assert.Equal(Player.instance.transform.position.x, data.playerX, 3);
			// One step down from 5 is 4, a fifth less volume, so 0.8.
			Assert.Equal(4, data.musicValue);
			Assert.Equal(0.8f, data.musicVolume, 3);
			Assert.Contains(data.questStates, q => q.name == "Wake Up" && q.state == QuestState.Complete);
			Assert.Contains(data.questStates, q => q.name == "Morning Excercise" && q.state == QuestState.InProgress && q.objectives.Length == 4);
			Assert.Equal(new[]{ "Trainers" }, data.inventoryData.itemNames);
			Assert.Contains("Trainers", data.inventoryData.equipment);
			// All seven rooms are written, including rooms never entered, such as the Garden.
			Assert.Equal(7, data.roomDatas.Count);
			RoomData garden = data.roomDatas.Find(r => r.name == "Garden");
			Assert.Contains(garden.npcs, n => n.name == "Dog" && n.loadPackage is Dog.DogLoadPackage);
			Assert.Equal(5, garden.npcs.FindAll(n => n.name == "DogPoop").Count);
			Assert.NotEmpty(data.roomDatas.Find(r => r.name == "PlayerBedroom").furniture);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AutosavesFollowTheQuests(){
		using (World w = House()){
			// Closing the wake-up dialog started Morning Excercise, which saved.
			Assert.True(File.Exists(WorldFile(w)));
			Assert.Contains("Saving Game...", w.screen);
			// Saved in the bedroom: the hallway's and the kitchen's first entries are still to come.
			WorldData bedroom = Read<WorldData>(WorldFile(w));
			Assert.False(bedroom.enteredHallwayOnce || bedroom.trackTwoIntensityOnce);
			File.Delete(WorldFile(w));
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			// Activating the job writes nothing; only its completion autosaves.
			Assert.False(File.Exists(WorldFile(w)));
			QuestManager.instance.CompleteQuest("It's A Crappy Job");
			Assert.True(File.Exists(WorldFile(w)));
			// The follow-up's autosave holds the count with the completed quest in it.
			QuestManager.instance.CompleteQuest("Morning Excercise");
			Assert.Equal(2, Read<WorldData>(WorldFile(w)).theStats.questsDone);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ContinueRestoresTheSavedGame(){
		using (World w = House()){
			InventoryManager.instance.AddItem(new Trainers(), 1);
			w.Run("press INVENTORY", "wait 30", "press EQUIP ITEM", "wait 30", "press INVENTORY", "wait 30", "axis -1 30 HORIZONTAL");
			w.Run(SaveOnOptions);
			Vector3 saved = Player.instance.transform.position;
			// Inputs made after the Save are not written, so Continue must bring back the saved
			// values.
			w.Run("press OPTIONS SCREEN", "wait 30", "axis 1 60 HORIZONTAL", "press OPTIONS SCREEN", "wait 30");
			// Quits to the title through the prompt's second button, without saving, so the file
			// still holds the earlier Save.
			w.Run("axis -1 1 VERTICAL", "axis -1 1 VERTICAL", "press INTERACT", "wait 60", "axis -1 1 VERTICAL", "press INTERACT", "wait 120");
			Assert.Equal("> New Game", w.screen[w.screen.Count - 1]);

			w.Run(Continue);
			Assert.Equal("PlayerBedroom", WorldManager.instance.GetActiveZone().GetActiveRoom().GetRoomName());
			Assert.Equal(saved.x, Player.instance.transform.position.x, 3);
			Assert.Equal(saved.y, Player.instance.transform.position.y, 3);
			Assert.Equal("Trainers", InventoryManager.instance.GetItemsHeld()[0].theItem.GetName());
			Assert.Contains(InventoryManager.instance.GetEquippedItems(), e => e != null && e.GetName() == "Trainers");
			Assert.Equal(4, MusicControls.instance.musicValue);
			Assert.Equal(QuestState.InProgress, QuestManager.instance.GetQuestByName("Morning Excercise").CurrState);
			Assert.Contains("Run for a bit", w.screen);
			Assert.Null(GameObject.Find("TitleScreen"));
			Assert.True(Player.instance.PlayerControlled);
			Assert.Empty(w.Errors());
		}
	}

	// Thrown items and the piles the Dog drops are made at run time; a taken bag stays taken.
	[Fact]
	public void ContinueRebuildsWhatWasMadeAtRunTime(){
		using (World w = House()){
			InventoryManager.instance.AddItem(new YellowBall(), 1);
			// Holding THROW ITEM throws the ball, which becomes a YellowBall NPC in the bedroom.
			w.Run("hold 30 THROW ITEM", "wait 120");
			Assert.Equal(1, Named("PlayerBedroom", "YellowBall").Length);
			// With the bag marked as taken, the TreeHouse must have no Bag after loading.
			InventoryManager.instance.gotBagOnce = true;

			GoTo("Garden", 3f, -3f);
			Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
			Dog.instance.StartPoopMiniGame();
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			// The garden starts with five piles, so six means the Dog has dropped one at run time.
			Until(w, () => Named("Garden", "DogPoop").Length == 6, 1200);
			// Completing the job autosaves in the Garden with all six piles; the prompt's second
			// button then quits without saving.
			QuestManager.instance.CompleteQuest("It's A Crappy Job");
			w.Run(ToQuitPrompt);
			w.Run("axis -1 1 VERTICAL", "press INTERACT", "wait 120");

			w.Run(Continue);
			Assert.Empty(w.Errors());
			Assert.Equal("Garden", WorldManager.instance.GetActiveZone().GetActiveRoom().GetRoomName());
			Assert.Equal(6, Named("Garden", "DogPoop").Length);
			Assert.Equal(1, Named("PlayerBedroom", "YellowBall").Length);
			Assert.NotNull(Array.Find(Named("PlayerBedroom", "YellowBall"), n => n.WasCreatedDynamically));
			Assert.Equal(0, Named("TreeHouse", "Bag").Length);
		}
	}

	// Saved furniture and one-off objects that the house no longer has are passed over.
	[Fact]
	public void ContinueLoadsASaveNamingObjectsTheHouseLacks(){
		using (World w = House()){
			WorldData data = Read<WorldData>(WorldFile(w));
			// Adds a furniture entry and a one-off entry naming objects that do not exist, then
			// writes the edited save back.
			data.roomDatas[0].furniture.Add(new FurnitureData("OldWardrobe", new FurnitureLoadPackage()));
			data.roomDatas[0].uniqueSaveable.Add(new UniqueSaveableData("OldPoster", new UniqueSaveableLoadPackage()));
			using (FileStream file = File.Create(WorldFile(w))){
				new BinaryFormatter().Serialize(file, data);
			}
			w.Run(ToQuitPrompt);
			w.Run("axis -1 1 VERTICAL", "press INTERACT", "wait 120");

			w.Run(Continue);
			Assert.Empty(w.Errors());
			Assert.Equal("PlayerBedroom", WorldManager.instance.GetActiveZone().GetActiveRoom().GetRoomName());
			Assert.True(Player.instance.PlayerControlled);
		}
	}

	[Fact]
	public void ContinueWithoutASaveStartsANewGame(){
		using (World w = new World()){
			// With no save file, Continue starts the dream cinematic and creates the death-count
			// file.
			w.Run(Continue);
			Assert.NotNull(Object.FindObjectOfType<PlaneDreamCinematic>());
			Assert.Null(GameObject.Find("TitleScreen"));
			Assert.True(File.Exists(Path.Combine(w.dataPath, "MSVdeathData.dat")));
			Assert.Empty(w.Errors());
		}
	}

	// A save file that holds an object of another of the game's types is refused, not built.
	[Fact]
	public void ContinueRefusesASaveOfAnotherType(){
		using (World w = new World()){
			using (FileStream file = File.Create(WorldFile(w))){
				// Writes a SpriteDimensions, a game type other than WorldData, as the root object
				// of the save.
				new BinaryFormatter().Serialize(file, new SpriteDimensions());
			}
			w.Run(Continue);
			// The refusal is logged as a SerializationException, so this test cannot end with the
			// error log empty.
			Assert.Contains(w.Errors(), l => l.StartsWith("SerializationException"));
		}
	}

	[Fact]
	public void SaveAndQuitWritesTheSaveAndEnds(){
		using (World w = House()){
			File.Delete(WorldFile(w));
			w.Run("press QUIT GAME", "wait 30");
			Assert.Contains("Quit the game?", w.screen);
			Assert.Equal("> Save and Quit", w.screen[w.screen.Count - 1]);
			// Run returns false here as the game ends after saving.
			Assert.False(w.Run("press INTERACT"));
			Assert.True(Engine.quitRequested);
			Assert.True(File.Exists(WorldFile(w)));
			Assert.Empty(w.Errors());
		}
	}

	// Closed during the poop job, a second press closes it, and quitting without saving writes nothing.
	[Fact]
	public void QuitScreenGatingAndQuitWithoutSaving(){
		using (World w = House()){
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			w.Run("press QUIT GAME", "wait 30");
			Assert.False(QuitGameScreen.instance.IsMenuOpen);
			QuestManager.instance.CompleteQuest("It's A Crappy Job");
			w.Run("press QUIT GAME", "wait 30");
			Assert.True(QuitGameScreen.instance.IsMenuOpen);
			Assert.False(Player.instance.PlayerControlled);
			w.Run("press QUIT GAME", "wait 30");
			Assert.False(QuitGameScreen.instance.IsMenuOpen);
			Assert.True(Player.instance.PlayerControlled);

			File.Delete(WorldFile(w));
			// One tilt down moves from Save and Quit to the prompt's second button.
			w.Run("press QUIT GAME", "wait 30", "axis -1 1 VERTICAL");
			Assert.Equal("> Quit without Saving", w.screen[w.screen.Count - 1]);
			Assert.False(w.Run("press INTERACT"));
			Assert.False(File.Exists(WorldFile(w)));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ReturnToMenuWithSaving(){
		using (World w = House()){
			File.Delete(WorldFile(w));
			w.Run(ToQuitPrompt);
			Assert.Contains("Save before returning to the main menu?", w.screen);
			// Yes saves, then returns to the title; no zone stays active.
			w.Run("press INTERACT", "wait 120");
			Assert.True(File.Exists(WorldFile(w)));
			Assert.Equal("> New Game", w.screen[w.screen.Count - 1]);
			Assert.Null(WorldManager.instance.GetActiveZone());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void BackLeavesThePromptForTheOptions(){
		using (World w = House()){
			w.Run(ToQuitPrompt);
			// Two tilts down reach the prompt's third button, which goes back to the options page
			// with Main Menu still selected.
			w.Run("axis -1 1 VERTICAL", "axis -1 1 VERTICAL", "press INTERACT", "wait 60");
			Assert.Equal("> Main Menu", w.screen[w.screen.Count - 1]);
			Assert.True(GameObject.Find("Page - Options").activeInHierarchy);
			Assert.Null(GameObject.Find("Page - Quit Prompt"));
			Assert.NotNull(WorldManager.instance.GetActiveZone());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void RunningOutOfMedsEndsTheGameAndTheDeathIsKept(){
		using (World w = House()){
			// Cuts the level to almost empty, so the next tick kills; 600 frames cover both the
			// death and the game-over screen.
			PersistantStatsManager.instance.AddMedication(-99);
			w.Run("wait 600");
			Assert.Contains("GAME OVER\nThe meds ran out.", w.screen);
			// The death is written to the death file at once.
			Assert.Equal(1, DeathsInFile(w));
			w.Run("press INTERACT", "wait 120");
			Assert.Equal("> New Game", w.screen[w.screen.Count - 1]);
			Assert.Equal(1, PersistantStatsManager.instance.theStats.numberOfDeaths);
			// Starting a new game from the title keeps the stored death count.
			w.Run("press INTERACT", "wait 60");
			Assert.Equal(1, DeathsInFile(w));
			Assert.Empty(w.Errors());
		}
	}

	// The seventh pile kills; a second death while dead is not counted, and Continue keeps the
	// death although the save was written before it.
	[Fact]
	public void PoopPilesKillOnceAndContinueKeepsTheDeath(){
		using (World w = House()){
			GoTo("Garden", 3f, -3f);
			Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
			Dog.instance.StartPoopMiniGame();
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			Until(w, () => w.screen.Contains("GAME OVER\nThe poop piled up."), 3000);
			// Lightning while already dead must not add a second death.
			Player.instance.HitByLightning();
			w.Run("wait 200");
			Assert.Equal(1, DeathsInFile(w));
			w.Run("press INTERACT", "wait 120");
			w.Run(Continue);
			// The world save came before the death, yet after Continue the death count is still
			// one.
			Assert.Equal(1, PersistantStatsManager.instance.theStats.numberOfDeaths);
			Assert.Equal("PlayerBedroom", WorldManager.instance.GetActiveZone().GetActiveRoom().GetRoomName());
			Assert.Empty(w.Errors());
		}
	}
}
