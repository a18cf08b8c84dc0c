using System;
using UnityEngine;
using Xunit;

// Items and the inventory: picking up, searching and examining furniture, the grid, throwing,
// combining, equipping, using, dragging and pushing.
public class ItemTests {
	// New Game, the dream won at once, the wake-up taps and the morning dialog: the player stands
	// by the bed in control, with "Morning Excercise" running. Random is seeded so that the
	// family's roaming chatter comes at the same times in every run.
	static World House(){
		World w = new World();
		UnityEngine.Random.InitState(1);
		w.NewGame();
		UnityEngine.Object.FindObjectOfType<PlaneDreamMiniGame>().GameWin();
		w.Run("wait 300");
		for (int round = 0; round < 4; round++){
			for (int i = 0; i < 12; i++){
				w.Run("press JUMP/ACTION");
			}
			w.Run("wait 150");
		}
		CloseDialog(w);
		return w;
	}

	// Takes the player from the bedroom to a door of another room, as a door does.
	static void Enter(World w, string room, string door){
		WorldManager.instance.LoadRoom(room, "PlayerBedroomDoor", door, 0.6f, 0.3f);
		w.Run("wait 120");
	}

	static void CloseDialog(World w){
		for (int i = 0; i < 30 && (DialogManager.instance.isDialogBeingShown || !Player.instance.playerControlled); i++){
			w.Run("press INTERACT", "wait 30");
		}
	}

	static Vector3 At { get { return Player.instance.transform.position; } }

	// Walks along one axis to the coordinate, in steps of whole frames, as a player taps keys.
	static void Go(World w, string axis, float to){
		for (int i = 0; i < 6; i++){
			float d = to - (axis == "HORIZONTAL" ? At.x : At.y);
			if (Math.Abs(d) < 0.03f){
				return;
			}
			int frames = Math.Max(1, (int)(Math.Abs(d) / Player.instance.speed * 60f));
			w.Run("axis " + Math.Sign(d) + " " + frames + " " + axis);
		}
	}

	// Across, then along; the player ends facing the way he last walked.
	static void Walk(World w, float x, float y){
		Go(w, "HORIZONTAL", x);
		Go(w, "VERTICAL", y);
	}

	static void Face(World w, string axis, int sign){
		w.Run("axis " + sign + " 1 " + axis);
	}

	static int Held(string item){
		return InventoryManager.instance.CheckHowManyHolding(item);
	}

	static void Add(string item, int amount = 1){
		InventoryManager.instance.AddItem((Item)Activator.CreateInstance(Type.GetType(item + ", Program")), amount);
	}

	static QuestState State(string quest){
		return QuestManager.instance.GetQuestByName(quest).CurrState;
	}

	static T Find<T>(string name) where T : Component {
		foreach (T c in UnityEngine.Object.FindObjectsOfType<T>()){
			if (c.name == name){
				return c;
			}
		}
		return null;
	}

	// The garden, with the lightning that hunts the player there already spent.
	static void Garden(World w){
		Enter(w, "Garden", "GardenBackDoor");
		UnityEngine.Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
	}

	// 1. Picking up

	[Fact]
	public void PickingUpFlowersStacksThemAndCostsKarmaOnce(){
		using (World w = House()){
			Garden(w);
			Walk(w, 100.8f, -0.5f);
			Face(w, "VERTICAL", -1);
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(1, Held("Flower"));
			Assert.Contains("-1 Karma \"Flower Murderer\"", w.screen);
			Assert.Contains("+1", w.screen);
			Go(w, "VERTICAL", 0f);
			Go(w, "HORIZONTAL", 102.6f);
			Face(w, "VERTICAL", -1);
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(2, Held("Flower"));
			Assert.Equal(-1, PersistantStatsManager.instance.theStats.karmaPoints);
			Assert.Null(Find<ItemNPC>("Flower"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AFullInventoryRefusesWithItsDialogAndLeavesTheItem(){
		using (World w = House()){
			foreach (string item in new[] { "Apple", "Fish", "Banana", "Beer" }){
				Add(item);
			}
			Walk(w, 1.6f, -0.55f);
			Face(w, "VERTICAL", -1);
			w.Run("press INTERACT", "wait 200");
			Assert.Contains("My hands are full.", w.screen);
			Assert.NotNull(Find<ItemNPC>("Walkman"));
			Assert.False(InventoryManager.instance.CheckIfHoldingItem("Walkman"));
			Assert.Equal(QuestState.InProgress, State("Storage Wars"));
			CloseDialog(w);

			// A stack takes more while the grid is full, up to 99.
			Assert.True(InventoryManager.instance.AddItem(new Apple(), 98));
			Assert.False(InventoryManager.instance.AddItem(new Apple(), 1));
			Assert.Equal(99, Held("Apple"));

			// With Mom warned the thought is another; with the bag, another again.
			QuestManager.instance.ActivateQuest("Warn Mom");
			Assert.False(InventoryManager.instance.AddItem(new Walkman(), 1));
			CloseDialog(w);
			Assert.Contains("If only that squirrel hadn't taken my bag.", w.screen);
			InventoryManager.instance.gotBag = true;
			Assert.False(InventoryManager.instance.AddItem(new Walkman(), 1));
			w.Run("wait 200");
			Assert.Contains("Even my bag is full. I can't carry more.", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheBagGrowsTheInventoryAndEndsStorageWars(){
		using (World w = House()){
			Add("Walkman");
			QuestManager.instance.ActivateQuest("Storage Wars");
			Enter(w, "TreeHouse", "TreeHouseHatch");
			Walk(w, 121.3f, 0.2f);
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(8, InventoryManager.instance.GetInventoryWidth());
			Assert.Equal(4, InventoryManager.instance.GetInventoryHeight());
			Assert.Equal(32, InventoryManager.instance.GetItemsHeld().Length);
			Assert.Equal(1, Held("Walkman"));
			Assert.Equal(QuestState.Complete, State("Storage Wars"));
			Assert.True(InventoryManager.instance.gotBag);
			Assert.Null(Find<BagNPC>("Bag"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void SavingsGiveFundsOnlyTheFirstTime(){
		using (World w = House()){
			Add("Savings");
			Assert.Equal(1000, PersistantStatsManager.instance.theStats.goldCollected);
			InventoryManager.instance.RemoveItem("Savings");
			Add("Savings");
			Assert.Equal(1000, PersistantStatsManager.instance.theStats.goldCollected);
			w.Run("wait 30");
			Assert.Single(w.screen.FindAll(l => l == "+1000 Funds"));
			Assert.Empty(w.Errors());
		}
	}
}
