/*
 * Drives the game through a World, one test per behaviour. Each test builds a fresh house scene
 * with House. It then feeds input through Run as waits, presses, holds and axis taps, counted in
 * frames. Finally it checks the inventory, quests, stats and the lines on screen. The movement
 * helpers turn target coordinates into axis taps, so tests place the player by position rather
 * than by frame counts. Many tests set up state directly through the managers (AddItem,
 * ActivateQuest, InteractWith) instead of walking there. Every test ends by asserting that the
 * World reports no errors, and the using block disposes it.
 */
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
		w.Dreamed();
		w.TapAwake(12, 150);
		// Tests start moving at once, and the player does not move while a dialog is shown, so the
		// morning dialog has to be closed here.
		CloseDialog(w);
		return w;
	}

	// Takes the player from the bedroom to a door of another room, as a door does.
	static void Enter(World w, string room, string door){
		// The 120-frame wait gives the move time to finish, so the next command acts in the new
		// room.
		WorldManager.instance.LoadRoom(room, "PlayerBedroomDoor", door, 0.6f, 0.3f);
		w.Run("wait 120");
	}

	// Presses INTERACT on each page once it is typed out (a press in the frames that end the
	// typing starts the next page while the last one is still being typed).
	static void CloseDialog(World w){
		// This is the label the dialog types into. Comparing its text across a 15-frame wait tells
		// a finished page from one still being typed.
		UILabel text = GameObject.Find("DialogText").GetComponent<UILabel>();
		// At most 60 rounds, so a dialog that never closes ends the loop after about 900 waited
		// frames instead of hanging the test.
		for (int i = 0; i < 60 && DialogManager.instance.isDialogBeingShown; i++){
			string shown = text.text;
			w.Run("wait 15");
			// Example: a page still typing shows more text after the wait, so no press is sent and
			// the next round looks again. Once two snapshots match, the page is complete and
			// INTERACT moves on.
			if (text.text == shown && DialogManager.instance.isDialogBeingShown){
				w.Run("press INTERACT");
			}
		}
		// A few frames for the closing dialog to finish before the caller goes on.
		w.Run("wait 10");
	}

	static Vector3 At { get { return Player.instance.transform.position; } }

	// Walks along one axis to the coordinate, in steps of whole frames, as a player taps keys.
	static void Go(World w, string axis, float to){
		// Six passes at most, so a player blocked by a wall or furniture does not keep the loop
		// going forever.
		for (int i = 0; i < 6; i++){
			// Signed distance still to go: positive means the player must move right or up,
			// negative left or down.
			float d = to - (axis == "HORIZONTAL" ? At.x : At.y);
			// Within 0.03 counts as arrived, so the loop does not chase remainders smaller than a
			// frame's step.
			if (Math.Abs(d) < 0.03f){
				return;
			}
			// Frames needed at the player's current speed, taking a frame as 1/60 s: at speed 1.5
			// a distance of 1.0 gives 40 frames. The cast truncates, so a walk can stop short and
			// the next pass covers the rest. Math.Max keeps at least one frame: 0.03 at speed 2
			// would truncate to 0.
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
		// One frame of axis input along the axis, used to turn the player toward what INTERACT
		// should reach.
		w.Run("axis " + sign + " 1 " + axis);
	}

	static int Held(string item){
		// Counts by the name the inventory reports, which can differ from the type name Add takes:
		// the leaving-papers test counts "Plane Ticket".
		return InventoryManager.instance.CheckHowManyHolding(item);
	}

	static void Add(string item, int amount = 1){
		// Builds the item by reflection from a class name in the Program assembly, so the name
		// must match a class with a parameterless constructor. For an unknown name Type.GetType
		// returns null, and Activator.CreateInstance then throws, failing the test at setup.
		InventoryManager.instance.AddItem((Item)Activator.CreateInstance(Type.GetType(item + ", Program")), amount);
	}

	static QuestState State(string quest){
		return QuestManager.instance.GetQuestByName(quest).CurrState;
	}

	static T Find<T>(string name) where T : Component {
		// Scans every active object of type T and returns the first with that name;
		// FindObjectsOfType skips inactive ones. Null means none is left active, which tests read
		// as the object having been taken.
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
			// The first flower picked shows both the karma penalty and the +1 stack popup.
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(1, Held("Flower"));
			Assert.Contains("-1 Karma \"Flower Murderer\"", w.screen);
			Assert.Contains("+1", w.screen);
			Go(w, "VERTICAL", 0f);
			Go(w, "HORIZONTAL", 102.6f);
			Face(w, "VERTICAL", -1);
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(2, Held("Flower"));
			// Karma is still -1 after the second flower, so the penalty is charged once and not
			// per flower.
			Assert.Equal(-1, PersistantStatsManager.instance.theStats.karmaPoints);
			Assert.Null(Find<ItemNPC>("Flower"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AFullInventoryRefusesWithItsDialogAndLeavesTheItem(){
		using (World w = House()){
			// Without the bag the grid is four slots in one row (see the wrap test), so these four
			// items fill it.
			foreach (string item in new[] { "Apple", "Fish", "Banana", "Beer" }){
				Add(item);
			}
			Walk(w, 1.6f, -0.55f);
			Face(w, "VERTICAL", -1);
			// The walkman lies below this spot; the 200-frame wait lets the refusal dialog type
			// out.
			w.Run("press INTERACT", "wait 200");
			Assert.Contains("My hands are full.", w.screen);
			Assert.NotNull(Find<ItemNPC>("Walkman"));
			Assert.False(InventoryManager.instance.CheckIfHoldingItem("Walkman"));
			// This test never activates Storage Wars, yet it is expected in progress at this
			// point.
			Assert.Equal(QuestState.InProgress, State("Storage Wars"));
			CloseDialog(w);

			// A stack takes more while the grid is full, up to 99.
			Assert.True(InventoryManager.instance.AddItem(new Apple(), 98));
			// 1 apple plus 98 makes 99 and fills the stack. One more would make 100, so AddItem
			// returns false and the count stays 99.
			Assert.False(InventoryManager.instance.AddItem(new Apple(), 1));
			Assert.Equal(99, Held("Apple"));

			// With Mom warned the thought is another; with the bag, another again.
			QuestManager.instance.ActivateQuest("Warn Mom");
			// AddItem raises the refusal thought itself when it returns false, so CloseDialog has
			// pages to go through.
			Assert.False(InventoryManager.instance.AddItem(new Walkman(), 1));
			CloseDialog(w);
			Assert.Contains("If only that squirrel hadn't taken my bag.", w.screen);
			// Only the thought changes here: SetNewInventoryDimensions is not called, so the grid
			// stays at four slots and the walkman still does not fit.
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
			// 8 by 4 gives 32 slots, and the walkman held before the pick-up is still there after
			// the resize.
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

	// Taken before Storage Wars has started, the bag completes no quest and counts none done.
	[Fact]
	public void TheBagTakenBeforeStorageWarsCountsNoQuestDone(){
		using (World w = House()){
			// Read after the wake-up, so only a quest finished by the bag pick-up could change it.
			int done = PersistantStatsManager.instance.theStats.questsDone;
			Enter(w, "TreeHouse", "TreeHouseHatch");
			Walk(w, 121.3f, 0.2f);
			w.Run("press INTERACT", "wait 30");
			Assert.True(InventoryManager.instance.gotBag);
			Assert.Equal(QuestState.NotStarted, State("Storage Wars"));
			Assert.Equal(done, PersistantStatsManager.instance.theStats.questsDone);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void SavingsGiveFundsOnlyTheFirstTime(){
		using (World w = House()){
			Add("Savings");
			Assert.Equal(1000, PersistantStatsManager.instance.theStats.goldCollected);
			// Removing the Savings and adding another leaves goldCollected at 1000: the funds are
			// not granted a second time, and only one "+1000 Funds" line appears.
			InventoryManager.instance.RemoveItem("Savings");
			Add("Savings");
			Assert.Equal(1000, PersistantStatsManager.instance.theStats.goldCollected);
			w.Run("wait 30");
			Assert.Single(w.screen.FindAll(l => l == "+1000 Funds"));
			Assert.Empty(w.Errors());
		}
	}

	// 2. Searching furniture

	[Fact]
	public void TheBathroomGivesTissuesAndMedsAndKeepsSomePillsBack(){
		using (World w = House()){
			Enter(w, "Bathroom", "BathroomDoor");
			Walk(w, 40f, 0.75f);
			w.Run("press INTERACT", "wait 30", "press INTERACT", "wait 30");
			Assert.Equal(2, Held("Tissue"));
			Walk(w, 38.5f, 0.75f);
			Face(w, "VERTICAL", 1);
			// Each search of the medicine spot gives 3, so the first search leaves 3 and the
			// second leaves 6.
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(3, Held("Medicine"));
			Assert.Contains("+3", w.screen);
			w.Run("press INTERACT", "wait 120");
			Assert.Equal(6, Held("Medicine"));
			Assert.Contains("I still have pills. Better save the rest.", w.screen);
			CloseDialog(w);
			// A third search with 6 already held gives nothing.
			w.Run("press INTERACT", "wait 120");
			Assert.Equal(6, Held("Medicine"));
			CloseDialog(w);

			// Empty, the sink still has some for a player without any.
			for (int i = 0; i < 6; i++){
				InventoryManager.instance.RemoveItem("Medicine");
			}
			w.Run("press INTERACT", "wait 120");
			Assert.Equal(3, Held("Medicine"));
			Assert.Contains("Lucky I left some pills for later.", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DispensersGiveTheirStockAndNoMore(){
		using (World w = House()){
			// The bag and an 8x4 grid give 32 slots, so nothing is refused for space and every
			// count shows only what the furniture hands out.
			InventoryManager.instance.gotBag = true;
			InventoryManager.instance.SetNewInventoryDimensions(8, 4);
			// Tying The Knot is active so that taking the trainers ticks its GetTrainers
			// objective.
			QuestManager.instance.ActivateQuest("Tying The Knot");
			string[] furniture = { "Fridge", "KitchenSink", "Toolbox", "LivingRoomDisplayCabinet", "ParentsVanity", "PlayersDrawers", "Wardrobe", "BathroomDrawers" };
			foreach (string name in furniture){
				// Four InteractWith calls on each component, with no walking. Each count shows a
				// dispenser stops at its stock: the kitchen sink gives 3 bananas from four
				// searches.
				for (int i = 0; i < 4; i++){
					Find<Furniture>(name).InteractWith();
				}
			}
			w.Run("wait 90");
			Assert.Equal(24, Held("Beer"));
			Assert.Equal(3, Held("Banana"));
			Assert.Equal(3, Held("Antidote"));
			Assert.Equal(3, Held("Poison"));
			Assert.Equal(1, Held("Batteries"));
			Assert.Equal(1, Held("ThermalVest"));
			Assert.Equal(1, Held("Trainers"));
			Assert.Equal(4, Held("Tissue"));
			Assert.True(QuestManager.instance.GetQuestByName("Tying The Knot").IsObjectiveComplete("GetTrainers"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheSinkKeepsTheBananaThatFullHandsRefuse(){
		using (World w = House()){
			// These four items fill the grid, so the first sink search is refused and shows a
			// dialog.
			foreach (string item in new[] { "Apple", "Fish", "Walkman", "Beer" }){
				Add(item);
			}
			Find<Furniture>("KitchenSink").InteractWith();
			CloseDialog(w);
			// One slot is freed here. The four searches that follow still take all three bananas,
			// so the refused search used up none of the stock.
			InventoryManager.instance.RemoveItem("Beer");
			for (int i = 0; i < 4; i++){
				Find<Furniture>("KitchenSink").InteractWith();
			}
			Assert.Equal(3, Held("Banana"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheLeavingPapersStayHiddenUntilLeavingTheNest(){
		using (World w = House()){
			string[] furniture = { "CoatRack", "KitchenTable", "ParentsBedsideLockerLeft" };
			// Thoughts are paired with the furniture by index.
			string[] thoughts = { "I'll get it when I'm ready.", "I hid it. I'm not ready yet.", "It can stay there for now." };
			for (int i = 0; i < furniture.Length; i++){
				Find<Furniture>(furniture[i]).InteractWith();
				CloseDialog(w);
				Assert.Contains(thoughts[i], w.screen);
			}
			Assert.False(InventoryManager.instance.CheckIfHoldingItem("Plane Ticket"));

			QuestManager.instance.ActivateQuest("Leaving The Nest");
			// With Leaving The Nest active, each piece is searched twice. Each item still counts
			// 1, so the second search adds nothing.
			foreach (string name in furniture){
				Find<Furniture>(name).InteractWith();
				Find<Furniture>(name).InteractWith();
			}
			w.Run("wait 90");
			Assert.Equal(1, Held("Plane Ticket"));
			Assert.Equal(1, Held("College Letter"));
			Assert.Equal(1, Held("Passport"));
			Quest nest = QuestManager.instance.GetQuestByName("Leaving The Nest");
			foreach (string tag in new[] { "FindTicket", "FindLetter", "FindPassport" }){
				Assert.True(nest.IsObjectiveComplete(tag));
			}
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.Empty(w.Errors());
		}
	}

	// 3. Examining furniture

	[Fact]
	public void ExaminingTheWindowAndTheEaselShowsTheirThoughts(){
		using (World w = House()){
			Walk(w, 0f, 1.3f);
			w.Run("press INTERACT");
			CloseDialog(w);
			Assert.Contains("Nice view. The treehouse has a better one.", w.screen);
			Go(w, "VERTICAL", 0.6f);
			// The easel's text runs over two pages; CloseDialog pages through both, so both lines
			// reach the screen.
			Go(w, "HORIZONTAL", -1.6f);
			w.Run("press INTERACT");
			CloseDialog(w);
			Assert.Contains("One of Mom's paintings.", w.screen);
			Assert.Contains("I still don't get it, but it's nice.", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void FlavourDialogsFollowDadAndTheQuests(){
		using (World w = House()){
			// Furniture and expected lines are paired by index.
			string[] furniture = { "FrontDoor", "DogHouse", "TV", "Toilet", "PaintCan", "Crib", "CornerTable", "CounterSpace", "DownStairsWindow", "ParentsWindow", "TreehouseWindow" };
			string[] lines = { "That door's stuck, son. Use the back.", "The dog's house. It smells like dog.", "Dad's watching. Better leave it on.", "I don't need to go right now.",
				"Wet paint. Better not touch it.", "My old crib. Now it's Bro's.", "Dad pawned it.", "Leave it, it's mine. I'll warm it up later.",
				"The garden looks quiet from here.", "Mom and Dad have a nice view.", "No time to stare out the window." };
			for (int i = 0; i < furniture.Length; i++){
				Find<Furniture>(furniture[i]).InteractWith();
				CloseDialog(w);
				// The TV's line closes itself 1.5 s after it is typed out.
				w.Run("wait 100");
				Assert.Contains(lines[i], w.screen);
			}
			// With Dad not in it, the parents' bed opens no dialog.
			Find<Furniture>("ParentsBed").InteractWith();
			Assert.False(DialogManager.instance.isDialogBeingShown);

			// Dad in bed and the view quest completed change the lines for the front door, the dog
			// house and the bed. CloseDialog first clears any dialog the completion raised.
			Dad.instance.GetInBed(Find<ParentsBed>("ParentsBed"));
			QuestManager.instance.ActivateQuest("Going To Miss That View");
			QuestManager.instance.CompleteQuest("Going To Miss That View");
			CloseDialog(w);
			foreach (string name in new[] { "FrontDoor", "DogHouse", "ParentsBed" }){
				Find<Furniture>(name).InteractWith();
				CloseDialog(w);
			}
			Assert.Contains("The front door is stuck again.", w.screen);
			Assert.Contains("Good boy. Guard your house.", w.screen);
			// The bed's line is checked against the first line of the dadInBed dialog file rather
			// than against a copy of its text.
			Assert.Contains(File("dadInBed"), w.screen);
			Assert.Empty(w.Errors());
		}
	}

	// 4. The inventory grid

	static int Selected { get { return InventoryManager.instance.GetCurrentSelectedIndex(); } }
	/// <summary>
	/// GameObject.Find returns null for an absent or inactive object, so Grid is null while the
	/// inventory is closed.
	/// </summary>
	static GameObject Grid { get { return GameObject.Find("UI Root/InGameUI/InventoryManager/Container"); } }
	/// <summary>
	/// Reads an action label's alpha in the info bar. The tests read 1 as offered for the selected
	/// slot and 0.5 as dimmed.
	/// </summary>
	static float Alpha(string label){
		return GameObject.Find("UI Root/InGameUI/InventoryManager/Container/InfoBar/" + label).GetComponent<UILabel>().alpha;
	}

	[Fact]
	public void TheGridOpensMovesWithWrapAroundAndCloses(){
		using (World w = House()){
			Add("Apple");
			Add("Walkman");
			// Opening selects slot 0, the apple: Use is dimmed, Combine is not, and the player
			// loses control.
			w.Run("press INVENTORY", "wait 5");
			Assert.True(InventoryManager.instance.isInvOpen());
			Assert.False(Player.instance.playerControlled);
			Assert.Contains("A fresh looking apple.", w.screen);
			Assert.Contains("Funds", w.screen);
			Assert.Contains("Strength", w.screen);
			Assert.Equal(0.5f, Alpha("Use/UseLabel"));
			Assert.Equal(1f, Alpha("Combine/CombineLabel"));

			// Left from slot 0 wraps to 3, the last of four slots, which is empty, and Combine
			// dims there.
			w.Run("axis -1 1 HORIZONTAL");
			Assert.Equal(3, Selected);
			Assert.Equal(0.5f, Alpha("Combine/CombineLabel"));
			// Right twice: 3 wraps to 0, then 1, the walkman. Vertical on a one-row grid leaves
			// the selection at 1.
			w.Run("axis 1 1 HORIZONTAL", "axis 1 1 HORIZONTAL");
			Assert.Equal(1, Selected);
			Assert.Contains("Needs batteries to play.", w.screen);
			w.Run("axis 1 1 VERTICAL");
			Assert.Equal(1, Selected);

			// Closing keeps the selection, so the walkman becomes the current item.
			w.Run("press INVENTORY", "wait 5");
			Assert.False(InventoryManager.instance.isInvOpen());
			Assert.Null(Grid);
			Assert.True(Player.instance.playerControlled);
			Assert.Equal("Walkman", InventoryManager.instance.GetCurrentlySelectedItem().GetName());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheBigGridWrapsRowsAndColumns(){
		using (World w = House()){
			InventoryManager.instance.gotBag = true;
			InventoryManager.instance.SetNewInventoryDimensions(8, 4);
			w.Run("press INVENTORY", "wait 5");
			// Up from slot 0 wraps to the bottom row, 3 × 8 = 24, and down from 24 wraps back to
			// 0.
			w.Run("axis -1 1 VERTICAL");
			Assert.Equal(24, Selected);
			w.Run("axis 1 1 VERTICAL");
			Assert.Equal(0, Selected);
			// Down to 8 (row 1, column 0), then left wraps within the row to column 7: 8 + 7 = 15.
			// Right from 15 wraps back to 8.
			w.Run("axis 1 1 VERTICAL", "axis -1 1 HORIZONTAL");
			Assert.Equal(15, Selected);
			w.Run("axis 1 1 HORIZONTAL");
			Assert.Equal(8, Selected);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheGridStaysShutWhileCarryingBroOrPoop(){
		using (World w = House()){
			// Carrying Bro is read from the animator bool and carrying poop from the status
			// effect. Either one keeps INVENTORY from opening the grid; with both cleared it
			// opens.
			Player.instance.SetAnimatorBool("CarryBabyBro", true);
			w.Run("press INVENTORY", "wait 5");
			Assert.False(InventoryManager.instance.isInvOpen());
			Player.instance.SetAnimatorBool("CarryBabyBro", false);
			Player.instance.AddStatusEffect(new CarryingPoop());
			w.Run("press INVENTORY", "wait 5");
			Assert.False(InventoryManager.instance.isInvOpen());
			Player.instance.RemoveStatusEffects<CarryingPoop>();
			w.Run("press INVENTORY", "wait 5");
			Assert.True(InventoryManager.instance.isInvOpen());
			Assert.Empty(w.Errors());
		}
	}

	// 5. Throwing

	// Selecting the shovel takes up the poop job's moves; another item selected, barefoot, gives the
	// player his own back.
	[Fact]
	public void SelectingAnotherItemAfterTheShovelLetsThePlayerJumpAgain(){
		using (World w = House()){
			Add("Shovel");
			Add("Apple");
			// Opening and closing the grid at once leaves slot 0, the shovel, selected, and
			// JUMP/ACTION then leaves the player idle.
			w.Run("press INVENTORY", "wait 5", "press INVENTORY", "wait 5", "press JUMP/ACTION");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			// One step right selects the apple before the grid closes, and the same key now jumps.
			w.Run("press INVENTORY", "wait 5", "axis 1 1 HORIZONTAL", "press INVENTORY", "wait 5", "press JUMP/ACTION");
			Assert.Equal(Player.PlayerState.Jump, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ThrowingSendsAnAppleFlyingAndLosesOne(){
		using (World w = House()){
			Add("Apple", 2);
			Face(w, "VERTICAL", -1);
			float y = At.y;
			// The throw button is held for 20 frames and then released; the apple flies the way
			// the player faces, and the meter reads 0 afterwards.
			w.Run("hold 20 THROW ITEM", "wait 20");
			// Only an apple at x below 10, near the bedroom, counts. Other rooms lie far along x
			// (the garden near 100), so an apple lying there is not taken for the thrown one.
			ItemNPC apple = Array.Find(UnityEngine.Object.FindObjectsOfType<ItemNPC>(), n => n.name == "Apple" && n.transform.position.x < 10f);
			Assert.NotNull(apple);
			Assert.True(apple.GetComponent<Rigidbody2D>().velocity.y < -1f);
			Assert.Equal(1, Held("Apple"));
			Assert.Equal(0f, ThrowMeterScript.instance.GetMeterFillAmount());
			w.Run("wait 120");
			Assert.True(apple.transform.position.y < y - 1f);
			Assert.True(apple.GetComponent<Rigidbody2D>().velocity.magnitude < 0.05f);
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());

			// Picked up again, it is an apple like any other.
			Go(w, "VERTICAL", apple.transform.position.y + 0.45f);
			Face(w, "VERTICAL", -1);
			w.Run("press INTERACT", "wait 20");
			Assert.Equal(2, Held("Apple"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void OnlyAThrowableSelectedIsThrown(){
		using (World w = House()){
			// Counted before any throw, so any new ItemNPC dropped would raise the count.
			int lying = UnityEngine.Object.FindObjectsOfType<ItemNPC>().Length;
			// The first throw is tried with an empty inventory, the second with only the walkman,
			// which is not throwable. Neither drops anything or leaves the player out of Idle.
			w.Run("hold 20 THROW ITEM", "wait 20");
			Add("Walkman");
			w.Run("hold 20 THROW ITEM", "wait 20");
			Assert.Equal(1, Held("Walkman"));
			Assert.Equal(lying, UnityEngine.Object.FindObjectsOfType<ItemNPC>().Length);
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.Equal(0f, ThrowMeterScript.instance.GetMeterFillAmount());
			Assert.Empty(w.Errors());
		}
	}

	// 6. Combining

	[Fact]
	public void AppleAndPoisonMakeAPoisonedApple(){
		using (World w = House()){
			Add("Apple");
			Add("Poison", 2);
			// COMBINE on slot 0 takes the apple as the first item and prompts. Moving right to the
			// poison and pressing again combines them, using one of each.
			w.Run("press INVENTORY", "wait 5", "press COMBINE ITEM");
			Assert.Contains("Combine with what?", w.screen);
			w.Run("axis 1 1 HORIZONTAL", "press COMBINE ITEM", "wait 5");
			Assert.Equal(1, Held("ApplePoison"));
			Assert.Equal(0, Held("Apple"));
			Assert.Equal(1, Held("Poison"));
			w.Run("axis -1 1 HORIZONTAL");
			Assert.Contains("This apple is poisonous.", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ACombinationThatDoesNotFitGivesTheIngredientsBack(){
		using (World w = House()){
			// All four slots are taken. Using one apple and one poison leaves both stacks at one
			// each, so no slot frees up for the result. The combine is refused and both stacks go
			// back to 2.
			Add("Apple", 2);
			Add("Poison", 2);
			Add("Walkman");
			Add("Fish");
			w.Run("press INVENTORY", "wait 5", "press COMBINE ITEM", "axis 1 1 HORIZONTAL", "press COMBINE ITEM", "wait 60");
			Assert.Contains("My hands are full.", w.screen);
			Assert.Equal(0, Held("ApplePoison"));
			Assert.Equal(2, Held("Apple"));
			Assert.Equal(2, Held("Poison"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void CombiningSaysWhatWentWrong(){
		using (World w = House()){
			Add("Walkman");
			Add("Fish");
			// Two COMBINE presses on the same slot try the walkman with itself.
			w.Run("press INVENTORY", "wait 5", "press COMBINE ITEM", "press COMBINE ITEM", "wait 5");
			Assert.Contains("Choose another item...", w.screen);
			w.Run("axis 1 1 HORIZONTAL", "press COMBINE ITEM", "wait 5");
			Assert.Contains("Those do not combine together.", w.screen);
			Assert.Equal(1, Held("Walkman"));
			Assert.False(InventoryManager.instance.GetIsCombining());
			// Slot 2 is empty.
			w.Run("axis 1 1 HORIZONTAL", "press COMBINE ITEM", "wait 5");
			Assert.Contains("Nothing here to combine.", w.screen);

			// The table works both ways round.
			Assert.Equal("FishAntidote", ItemCombinationMaster.instance.Combine(new Antidote(), new Fish()).GetName());
			Assert.Null(ItemCombinationMaster.instance.Combine(new Poison(), new Antidote()));
			Assert.Empty(w.Errors());
		}
	}

	// 7. Equipping

	[Fact]
	public void TrainersEquipAndUnequip(){
		using (World w = House()){
			QuestManager.instance.ActivateQuest("Tying The Knot");
			Add("Trainers");
			// Equipped from the open grid, the trainers raise speed from 1.5 to 1.75 at LV1.
			w.Run("press INVENTORY", "wait 5", "press EQUIP ITEM", "wait 5");
			Assert.Equal(1.75f, Player.instance.speed);
			Assert.Contains("LV1", w.screen);
			Assert.Equal("TrainersOn", Player.instance.reskinAnimation.spriteSheetName);
			Assert.True(QuestManager.instance.GetQuestByName("Tying The Knot").IsObjectiveComplete("WearTrainers"));
			Assert.Equal("Trainers", InventoryManager.instance.GetEquippedItems()[(int)EquipableItem.TypeOfEquipment.FEET].GetName());

			// The same press on the equipped trainers takes them off again.
			w.Run("press EQUIP ITEM", "wait 5");
			Assert.Equal(1.5f, Player.instance.speed);
			Assert.Equal("LV0", Player.instance.speedLevel);
			Assert.Equal("Barefoot", Player.instance.reskinAnimation.spriteSheetName);
			Assert.Null(InventoryManager.instance.GetEquippedItems()[(int)EquipableItem.TypeOfEquipment.FEET]);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ASlotHoldsOneItemAndEachHasItsEffect(){
		using (World w = House()){
			Add("Trainers");
			Add("StolenTrainers");
			Add("ThermalVest");
			// The trainers go on. The press on the stolen pair in slot 1 then leaves FEET empty
			// and speed at 1.5, so it takes the trainers off rather than swapping them.
			w.Run("press INVENTORY", "wait 5", "press EQUIP ITEM", "axis 1 1 HORIZONTAL", "press EQUIP ITEM", "wait 5");
			Assert.Null(InventoryManager.instance.GetEquippedItems()[(int)EquipableItem.TypeOfEquipment.FEET]);
			Assert.Equal(1.5f, Player.instance.speed);
			// Only the next press puts the stolen pair on: speed 2, LV2, and a karma point lost.
			w.Run("press EQUIP ITEM", "wait 5");
			Assert.Equal(2f, Player.instance.speed);
			Assert.Equal("LV2", Player.instance.speedLevel);
			Assert.Equal("StolenTrainersOn", Player.instance.reskinAnimation.spriteSheetName);
			Assert.Equal(-1, PersistantStatsManager.instance.theStats.karmaPoints);
			Assert.Contains("-1 Karma \"Stolen Goods\"", w.screen);

			// The vest in slot 2 raises core temperature from 37 to 37.2, and taking it off brings
			// it back to 37.
			w.Run("axis 1 1 HORIZONTAL", "press EQUIP ITEM", "wait 5");
			Assert.Equal(37.2f, Player.instance.coreTemp);
			Assert.Contains("37.2°C", w.screen);
			w.Run("press EQUIP ITEM", "wait 5");
			Assert.Equal(37f, Player.instance.coreTemp);
			Assert.Empty(w.Errors());
		}
	}

	// 8. Using

	[Fact]
	public void MedicineAndBananaAreUsedUp(){
		using (World w = House()){
			// The medication level is lowered first so the medicine has something to restore;
			// after one dose it reads 100.
			PersistantStatsManager.instance.AddMedication(-60);
			Add("Medicine", 2);
			Add("Banana");
			Add("Walkman");
			w.Run("press INVENTORY", "wait 5", "press USE ITEM", "wait 5");
			Assert.Equal(100, PersistantStatsManager.instance.theStats.medicationLevel);
			Assert.Equal(1, Held("Medicine"));
			Assert.Contains("100%", w.screen);

			// The banana sets strength to 150 and is used up; 130 frames later strength has
			// dropped to 149.
			w.Run("axis 1 1 HORIZONTAL", "press USE ITEM", "wait 5");
			Assert.Equal(150, Player.instance.playerStrength);
			Assert.Equal(0, Held("Banana"));
			Assert.Contains("150%", w.screen);
			w.Run("wait 130");
			Assert.Equal(149, Player.instance.playerStrength);

			// USE on the walkman changes nothing, and it stays held.
			w.Run("axis 1 1 HORIZONTAL", "press USE ITEM", "wait 5");
			Assert.Equal(1, Held("Walkman"));
			Assert.Empty(w.Errors());
		}
	}

	// 9. Dragging and pushing

	[Fact]
	public void DraggingTheToyBoxOffTheTeddyLetsItBeTaken(){
		using (World w = House()){
			HiddenUnderItem teddy = Find<HiddenUnderItem>("Teddy");
			Transform box = Find<ToyBox>("Toybox").transform;
			// With the toy box still on the teddy, InteractWith gives nothing.
			teddy.InteractWith();
			Assert.Equal(0, Held("Teddy"));

			Go(w, "VERTICAL", -0.4f);
			Go(w, "HORIZONTAL", -1.0f);
			float x = box.position.x;
			// Holding INTERACT while walking right puts the player in Drag and pulls the box;
			// releasing ends the drag.
			w.Run("down INTERACT", "axis 1 60 HORIZONTAL");
			Assert.Equal(Player.PlayerState.Drag, Player.instance.GetPlayerState());
			w.Run("up INTERACT", "wait 5");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.True(box.position.x > x + 0.5f);
			Assert.Equal(RigidbodyType2D.Static, box.GetComponent<Rigidbody2D>().bodyType);

			// With the box moved, the teddy can be taken by standing below it, facing up, and
			// pressing INTERACT.
			Go(w, "VERTICAL", -0.9f);
			Go(w, "HORIZONTAL", -1.6f);
			Face(w, "VERTICAL", 1);
			w.Run("press INTERACT", "wait 20");
			Assert.Equal(1, Held("Teddy"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void PushingTheWardrobeUncoversTheSavings(){
		using (World w = House()){
			Transform wardrobe = Find<MultiStateDraggable>("Wardrobe").transform;
			Walk(w, -0.25f, 1.2f);
			Go(w, "VERTICAL", 1.42f);
			// Walking left into the wardrobe from this spot is a heavy push, and 300 frames of it
			// take the wardrobe past x -1.1.
			w.Run("axis -1 100 HORIZONTAL");
			Assert.Equal(Player.PlayerState.PushHeavy, Player.instance.GetPlayerState());
			w.Run("axis -1 200 HORIZONTAL");
			Assert.True(wardrobe.position.x < -1.1f);
			// A step right and down breaks contact and returns the player to Idle.
			w.Run("axis 1 10 HORIZONTAL", "axis -1 10 VERTICAL");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());

			// Facing up where the wardrobe stood, INTERACT finds the savings, worth 1000 funds.
			Walk(w, -0.6f, 1.0f);
			Face(w, "VERTICAL", 1);
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(1, Held("Savings"));
			Assert.Contains("+1000 Funds", w.screen);
			Assert.Equal(1000, PersistantStatsManager.instance.theStats.goldCollected);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheBarbecueBarricadesTheBackDoorAndTheBreachBegins(){
		using (World w = House()){
			QuestManager.instance.ActivateQuest("Secure The House");
			Garden(w);
			// Beside the barbecue, facing it to the right; holding INTERACT and walking left drags
			// it.
			Walk(w, 97.35f, 2.2f);
			Face(w, "HORIZONTAL", 1);
			// A 30-frame pull is not enough, and the quest stays in progress.
			w.Run("down INTERACT", "axis -1 30 HORIZONTAL", "up INTERACT", "wait 5");
			Assert.Equal(QuestState.InProgress, State("Secure The House"));
			// A further 90 frames left and 48 up complete Secure The House. That starts Into The
			// Breach and activates the squirrel.
			w.Run("down INTERACT", "axis -1 90 HORIZONTAL", "axis 1 48 VERTICAL", "up INTERACT", "wait 5");
			Assert.Equal(QuestState.Complete, State("Secure The House"));
			CloseDialog(w);
			Assert.Contains("The back door is blocked. They're safe inside.", w.screen);
			Assert.Equal(QuestState.InProgress, State("Into The Breach"));
			Assert.True(BackyardSquirrel.instance.gameObject.activeInHierarchy);

			// Locked now: INTERACT does not take hold of it again.
			w.Run("wait 60", "down INTERACT", "axis 1 20 HORIZONTAL", "up INTERACT");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	// The first line of a global dialog file, as shown.
	static string File(string name){
		// Returns the text between the first "1:" and the next '#': for "1:Hello#..." it returns
		// "Hello".
		string text = Resources.Load<TextAsset>("Dialog/English/Global/" + name).text;
		int at = text.IndexOf("1:") + 2;
		return text.Substring(at, text.IndexOf('#', at) - at);
	}
}
