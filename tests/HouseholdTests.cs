using System;
using UnityEngine;
using Xunit;

// The household: Mom, Dad, Baby Bro, the Dog and its poop, the spider, the scales and treehouse
// cutscenes, the fence, the backyard squirrels and the lightning.
public class HouseholdTests {
	// A new game in the house, the player awake in the bedroom with its door open: the dream is won
	// at once (its own GameWin), the player taps awake and reads the wake-up dialog, and the exercise
	// and trainers quests are done.
	static World House(){
		UnityEngine.Random.InitState(13);
		World w = new World();
		w.Dreamed();
		w.TapAwake(30, 180);
		Read(w);
		QuestManager.instance.CompleteQuest("Morning Excercise");
		QuestManager.instance.ActivateQuest("Tying The Knot");
		QuestManager.instance.CompleteQuest("Tying The Knot");
		return w;
	}

	// From the bedroom into room by the game's own room change, arriving at its door enterDoor.
	static void Go(World w, string room, string enterDoor){
		WorldManager.instance.LoadRoom(room, "PlayerBedroomDoor", enterDoor, 0.6f, 0.3f);
		w.Run("wait 90");
		Assert.Equal(room, WorldManager.instance.GetActiveZone().GetActiveRoom().name);
	}

	// The garden with the lightning already gone (its saved state after the last miss).
	static void Garden(World w){
		Go(w, "Garden", "GardenBackDoor");
		UnityEngine.Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
	}

	// Walks across, then up or down, to (x, y), then turns to face ("up", "down", "left", "right").
	static void Walk(World w, float x, float y, string face = null){
		for (int i = 0; i < 4; i++){
			float dx = x - Player.instance.transform.position.x;
			int frames = (int)Math.Round(Math.Abs(dx) / 0.023f);
			if (frames > 0){
				w.Run("axis " + Math.Sign(dx) + " " + frames + " HORIZONTAL");
			}
		}
		for (int i = 0; i < 4; i++){
			float dy = y - Player.instance.transform.position.y;
			int frames = (int)Math.Round(Math.Abs(dy) / 0.023f);
			if (frames > 0){
				w.Run("axis " + Math.Sign(dy) + " " + frames + " VERTICAL");
			}
		}
		if (face != null){
			w.Run(face == "up" ? "axis 1 1 VERTICAL" : face == "down" ? "axis -1 1 VERTICAL" : face == "left" ? "axis -1 1 HORIZONTAL" : "axis 1 1 HORIZONTAL");
		}
	}

	// Turns the pages of the dialog shown until it closes.
	static void Read(World w){
		for (int i = 0; i < 60 && DialogManager.instance.isDialogBeingShown; i++){
			w.Run("wait 30", "press INTERACT");
		}
		w.Run("wait 20");
	}

	// Picks option n (0 is the first) of the choice shown.
	static void Choose(World w, int n){
		Assert.True(ChoiceBox.instance.IsBeingDisplayed);
		for (int i = 0; i < n; i++){
			w.Run("axis -1 1 VERTICAL", "wait 5");
		}
		w.Run("press INTERACT", "wait 30");
	}

	// Whether a label has shown text.
	static bool Shown(World w, string text){
		return w.screen.Exists(l => l.Contains(text));
	}

	static QuestState State(string quest){
		return QuestManager.instance.GetQuestByName(quest).CurrState;
	}

	static int Karma { get { return PersistantStatsManager.instance.theStats.karmaPoints; } }

	// Mom: her offer, "Yes" taking on the chores, and the Flower cheering her up.
	[Fact]
	public void MomGivesTheChoresAndTakesTheFlower(){
		using (World w = House()){
			Go(w, "KitchenLivingRoom", "KitchenStairs");
			Walk(w, 79.25f, 1.1f, "left");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "Offer to help out?"));
			Choose(w, 0);
			Read(w);
			Assert.Equal(QuestState.InProgress, State("Helping Out Around The House"));

			InventoryManager.instance.AddItem(new Flower(), 1);
			int karma = Karma;
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Give Flower to Mom?"));
			Choose(w, 0);
			Read(w);
			Assert.True(Shown(w, "+2 Karma \"Flower Giver\""));
			Assert.Equal(karma + 2, Karma);
			Assert.False(InventoryManager.instance.CheckIfHoldingItem("Flower"));
			Assert.True(QuestManager.instance.GetQuestByName("Helping Out Around The House").IsObjectiveComplete("CheerUpMom"));
			Vector3 before = Mom.instance.transform.position;
			w.Run("wait 600");
			Assert.NotEqual(before, Mom.instance.transform.position);
			Assert.Empty(w.Errors());
		}
	}

	// "Not Now" hands control back with no quest; "Never" is the lazy death; a Warn Mom in
	// progress comes before her chores.
	[Fact]
	public void MomsOtherAnswers(){
		using (World w = House()){
			Go(w, "KitchenLivingRoom", "KitchenStairs");
			Walk(w, 79.25f, 1.1f, "left");
			w.Run("press INTERACT");
			Read(w);
			Choose(w, 1);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Equal(QuestState.Inactive, State("Helping Out Around The House"));

			QuestManager.instance.ActivateQuest("Warn Mom");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "Mom, something bad is out there!"));
			Assert.Equal(QuestState.Complete, State("Warn Mom"));

			w.Run("press INTERACT");
			Read(w);
			Choose(w, 2);
			w.Run("wait 300");
			Assert.True(Shown(w, "Too lazy to help out."));
			Assert.Equal(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	// Dad chats from his chair, leaves it for a beer from the fridge thrown near him, and is
	// pulled up the stairs by a beer thrown at the top while he waits at the bottom.
	[Fact]
	public void DadChatsAndFollowsTheBeer(){
		using (World w = House()){
			Go(w, "KitchenLivingRoom", "KitchenStairs");
			w.Run("wait 960");
			Assert.Contains(w.screen, l => l == "Honey, are there more beers?" || l == "Did you see that play, son?" || l == "Packed yet, son?");
			Read(w);
			Walk(w, 76f, 1.1f, "up");
			w.Run("press INTERACT", "wait 30");
			Assert.Equal(6, InventoryManager.instance.CheckHowManyHolding("Beer"));

			Walk(w, 80f, 1.1f, "right");
			w.Run("hold 10 THROW ITEM", "wait 300");
			Assert.False(Dad.instance.inChair);
			Assert.True(Dad.instance.transform.position.x < 81.6f);
			w.Run("axis -1 1 HORIZONTAL", "hold 1 THROW ITEM", "wait 360");
			Walk(w, 79.5f, 1.1f);
			w.Run("axis 1 40 VERTICAL", "wait 60");
			Assert.Equal("HouseHallway", WorldManager.instance.GetActiveZone().GetActiveRoom().name);
			w.Run("hold 1 THROW ITEM", "wait 30", "axis 1 30 HORIZONTAL", "wait 300");
			Assert.Equal("HouseHallway", Dad.instance.transform.parent.name);
			Assert.Equal(3, InventoryManager.instance.CheckHowManyHolding("Beer"));
			Assert.Empty(w.Errors());
		}
	}

	// In bed, a finished beer ends "Stumbin' Up The Stairs" (that his goodbye started) and hides him;
	// the TV then turns off, once.
	[Fact]
	public void DadGoesToBedAndTheTvGoesOff(){
		using (World w = House()){
			Go(w, "KitchenLivingRoom", "KitchenStairs");
			Walk(w, 83.7f, 0.6f, "right");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "Dad's watching. Better leave it on."));

			QuestManager.instance.ActivateQuest("Saying My Goodbyes");
			Walk(w, 82.8f, 0.1f, "up");
			w.Run("press INTERACT");
			Read(w);
			Assert.Equal(QuestState.InProgress, State("Stumbin' Up The Stairs"));

			Dad.instance.GetInBed(GameObject.Find("ParentsBed").GetComponent<ParentsBed>());
			InventoryManager.instance.AddItem(new Beer(), 1);
			Walk(w, 81.3f, 0.1f, "right");
			w.Run("hold 1 THROW ITEM", "wait 400");
			Assert.Equal(QuestState.Complete, State("Stumbin' Up The Stairs"));
			Assert.True(QuestManager.instance.GetQuestByName("Saying My Goodbyes").IsObjectiveComplete("GoodbyeToDad"));
			Assert.False(Dad.instance.gameObject.activeSelf);
			Assert.True(Shown(w, "Saving Game..."));

			int karma = Karma;
			Walk(w, 83.7f, 0.6f, "right");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "Turn off TV?"));
			Choose(w, 0);
			Assert.Equal(karma + 1, Karma);
			Assert.True(Shown(w, "+1 Karma \"Peace At Last\""));
			Assert.False(GameObject.Find("TVSound").GetComponent<FMODUnity.StudioEventEmitter>().IsPlaying());
			w.Run("press INTERACT");
			Read(w);
			Assert.Equal(karma + 1, Karma);
			Assert.Empty(w.Errors());
		}
	}

	// Baby Bro: he cries for his teddy, takes it, is carried (slower, no inventory, jump, defend or
	// run) and put in the crib to sleep.
	[Fact]
	public void BabyBroTakesTheTeddyAndSleepsInTheCrib(){
		using (World w = House()){
			QuestManager.instance.ActivateQuest("Helping Out Around The House");
			Go(w, "ParentsBedroom", "ParentsBedroomDoor");
			NextToBaby(w);
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "Where's your teddy, Bro?"));

			InventoryManager.instance.AddItem(new Teddy(), 1);
			int karma = Karma;
			NextToBaby(w);
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Give teddy to Baby Bro?"));
			Choose(w, 0);
			Assert.Equal(karma + 2, Karma);
			Assert.True(BabyBro.instance.HasTeddy);

			NextToBaby(w);
			w.Run("press INTERACT", "wait 30");
			Choose(w, 0);
			Assert.True(Player.instance.HasStatusEffect<CarryingBro>());
			Assert.Equal(0.75f, Player.instance.speed, 3);
			w.Run("press INVENTORY", "press JUMP/ACTION", "down DEFEND", "down RUN", "axis 1 10 HORIZONTAL", "up RUN", "up DEFEND");
			Assert.False(InventoryManager.instance.isInvOpen());
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.False(Player.instance.IsRunning);

			Walk(w, 61.5f, -1f, "right");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Place Baby Bro in crib?"));
			Choose(w, 0);
			w.Run("wait 90");
			Assert.True(BabyBro.instance.IsInCrib);
			Assert.True(Shown(w, "+1 Karma \"Sleep Tight\""));
			Assert.Equal(karma + 4, Karma);
			Assert.Equal(1.5f, Player.instance.speed, 3);
			Assert.True(QuestManager.instance.GetQuestByName("Helping Out Around The House").IsObjectiveComplete("ComfortBro"));
			Assert.Empty(w.Errors());
		}
	}

	// Walks up to the wandering baby from his right and faces him.
	static void NextToBaby(World w){
		for (int i = 0; i < 3; i++){
			Vector3 baby = BabyBro.instance.transform.position;
			Walk(w, baby.x + 0.4f, baby.y, "left");
		}
	}

	// The poop job: the Shovel picked up and selected, INTERACT on a pile starts it; walking each pile
	// (the one nearest the bin first) from the Dog's run to the compost bin beside it wins it.
	[Fact]
	public void PoopJobIsWonByWalkingPilesToTheBin(){
		using (World w = House()){
			Garden(w);
			Walk(w, 96f, -1.0f);
			Walk(w, 95.4f, -1.0f, "down");
			w.Run("press INTERACT", "wait 30", "press INVENTORY", "wait 10", "press INVENTORY", "wait 10");
			Assert.Equal("Shovel", InventoryManager.instance.GetCurrentlySelectedItem().GetName());
			Walk(w, 97.6f, -1f);
			Walk(w, 97.6f, -1.45f, "left");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Start cleaning up poop?"));
			Choose(w, 0);
			Assert.Equal(QuestState.InProgress, State("It's A Crappy Job"));
			Assert.True(Shown(w, "Poop toxicity Levels:"));
			for (int i = 0; i < 60 && State("It's A Crappy Job") == QuestState.InProgress; i++){
				DogPoop[] piles = UnityEngine.Object.FindObjectsOfType<DogPoop>();
				Array.Sort(piles, (a, b) => Math.Abs(a.transform.position.y + 2.6f).CompareTo(Math.Abs(b.transform.position.y + 2.6f)));
				if (Player.instance.HasStatusEffect<CarryingPoop>()){
					Walk(w, 97.6f, Player.instance.transform.position.y);
					Walk(w, 97.6f, -2.6f, "right");
				} else if (piles.Length > 0){
					Vector3 p = piles[0].transform.position;
					Walk(w, 97.6f, p.y + 0.05f);
					Walk(w, p.x + 0.3f, p.y + 0.05f, "left");
				}
				w.Run("press INTERACT");
				Read(w);
			}
			Assert.Equal(QuestState.Complete, State("It's A Crappy Job"));
			Assert.Empty(w.Errors());
		}
	}

	// A pile with no item selected, or with another item, gives the hint; a full shovel says so;
	// the last pile in the bin completes the job after 1.5 s and ticks Mom's chore; the Dog sits on
	// its house once "Warn Mom" has started.
	[Fact]
	public void PoopRules(){
		using (World w = House()){
			QuestManager.instance.ActivateQuest("Helping Out Around The House");
			Garden(w);
			Walk(w, 96f, -1f);
			Walk(w, 97.6f, -1.45f, "left");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "I need a shovel."));
			Assert.Empty(w.Errors());

			InventoryManager.instance.AddItem(new Shovel(), 1);
			w.Run("press INVENTORY", "wait 10", "press INVENTORY", "wait 10", "press INTERACT", "wait 30");
			Choose(w, 0);
			Walk(w, 97.6f, -1.95f, "left");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "The shovel is full."));

			// The yard as a save restores it, this pile the last one (again at the bin).
			DogLoad(1);
			Walk(w, 97.6f, -2.6f, "right");
			DogLoad(1);
			w.Run("press INTERACT", "wait 60");
			Assert.Equal(QuestState.InProgress, State("It's A Crappy Job"));
			w.Run("wait 60");
			Assert.Equal(QuestState.Complete, State("It's A Crappy Job"));
			Assert.True(QuestManager.instance.GetQuestByName("Helping Out Around The House").IsObjectiveComplete("CleanUpPoop"));

			QuestManager.instance.ActivateQuest("Warn Mom");
			Walk(w, 97.6f, -0.5f);
			WorldManager.instance.LoadRoom("KitchenLivingRoom", "GardenBackDoor", "SlidingDoor", 0.6f, 0.3f);
			w.Run("wait 90");
			WorldManager.instance.LoadRoom("Garden", "SlidingDoor", "GardenBackDoor", 0.6f, 0.3f);
			w.Run("wait 300");
			Vector3 house = GameObject.Find("DogHouse").transform.position + new Vector3(0.375f, 0.04f, 0f);
			Assert.True((Dog.instance.transform.position - house).magnitude < 0.01f);
			Assert.Empty(w.Errors());
		}
	}

	static void DogLoad(int piles){
		Dog.instance.LoadPackageData(new Dog.DogLoadPackage(1.5f, 97.5f, -2.5f, 0.25f, 0.5f, piles, 0f));
	}

	// The spider: no tissue, a hint; a tissue from the drawers catches it ("Playing God"); the toilet
	// flushes it (-1 karma).
	[Fact]
	public void SpiderIsCaughtAndFlushed(){
		using (World w = House()){
			Go(w, "Bathroom", "BathroomDoor");
			Walk(w, 41.4f, 0.2f, "up");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "I need a tissue to catch it."));
			Walk(w, 40f, 0.9f, "up");
			w.Run("press INTERACT", "wait 30");
			Assert.True(InventoryManager.instance.CheckIfHoldingItem("Tissue"));

			Walk(w, 41.4f, 0.2f, "up");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Catch spider with tissue?"));
			Choose(w, 0);
			Assert.Equal(QuestState.InProgress, State("Playing God"));
			Assert.True(InventoryManager.instance.CheckIfHoldingItem("Tissue Spider"));
			Assert.False(GameObject.Find("Bathtub").transform.Find("Spider").gameObject.activeSelf);

			int karma = Karma;
			Walk(w, 41.4f, -0.9f, "right");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Flush spider?"));
			Choose(w, 0);
			Assert.Equal(QuestState.Complete, State("Playing God"));
			Assert.Equal(karma - 1, Karma);
			Assert.True(Shown(w, "-1 Karma \"Spider Killer\""));
			Assert.False(InventoryManager.instance.CheckIfHoldingItem("Tissue Spider"));
			Assert.Empty(w.Errors());
		}
	}

	// Set free at a window, the spider gives +1 karma and completes the quest the other way.
	[Fact]
	public void SpiderIsSetFreeAtTheWindow(){
		using (World w = House()){
			InventoryManager.instance.AddItem(new TissueSpider(), 1);
			QuestManager.instance.ActivateQuest("Playing God");
			int karma = Karma;
			Walk(w, 0f, 1.2f, "up");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Set spider free?"));
			Choose(w, 0);
			Assert.Equal(QuestState.Complete, State("Playing God"));
			Assert.True(QuestManager.instance.GetQuestByName("Playing God").IsObjectiveComplete("SaveIt"));
			Assert.Equal(karma + 1, Karma);
			Assert.True(Shown(w, "+1 Karma \"Spider Guardian\""));
			Assert.Empty(w.Errors());
		}
	}

	// The scales: the cutscene plays (meds paused) until JUMP/ACTION, then the weight dialog, after
	// which the meds go down again.
	[Fact]
	public void ScalesPlayTheirCutsceneThenTheWeight(){
		using (World w = House()){
			Go(w, "Bathroom", "BathroomDoor");
			Walk(w, 38.6f, -0.9f, "left");
			w.Run("press INTERACT", "wait 120");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<ScalesCinematic>());
			Assert.False(PersistantStatsManager.instance.isMedsDecreasing);
			w.Run("press JUMP/ACTION", "wait 120");
			Assert.Null(UnityEngine.Object.FindObjectOfType<ScalesCinematic>());
			Assert.True(WorldManager.instance.gameObject.activeInHierarchy);
			Read(w);
			Assert.True(Shown(w, "Hmm. Maybe skip a snack or two."));
			Assert.True(PersistantStatsManager.instance.isMedsDecreasing);
			Assert.Empty(w.Errors());
		}
	}

	// The treehouse window: a look only, until "Going To Miss That View"; then the neighbourhood
	// cutscene, and "Warn Mom" after it.
	[Fact]
	public void TreehouseWindowShowsTheNeighbourhoodThenWarnMom(){
		using (World w = House()){
			Go(w, "TreeHouse", "TreeHouseHatch");
			Walk(w, 120f, 0.9f, "up");
			w.Run("press INTERACT");
			Read(w);
			Assert.True(Shown(w, "No time to stare out the window."));

			QuestManager.instance.ActivateQuest("Going To Miss That View");
			w.Run("press INTERACT", "wait 120");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<NeighbourhoodCinematic>());
			w.Run("press JUMP/ACTION", "wait 120");
			Read(w);
			Assert.True(Shown(w, "I have to warn Mom!"));
			Assert.Equal(QuestState.Complete, State("Going To Miss That View"));
			Assert.Equal(QuestState.InProgress, State("Warn Mom"));
			Assert.Empty(w.Errors());
		}
	}

	// The fence: only during "Warn Mom" does the trigger blow it up; the squirrel takes the bag and every
	// item, the inventory shrinks and the stolen dialog costs 1000; "Into The Breach" then goes
	// through the hole to the ThroughFenceWin screen.
	[Fact]
	public void FenceExplodesTheSquirrelStealsAndTheHoleEndsIt(){
		using (World w = House()){
			Go(w, "TreeHouse", "TreeHouseHatch");
			Walk(w, 120.9f, 0.6f, "right");
			w.Run("press INTERACT", "wait 30");
			Assert.True(InventoryManager.instance.gotBag);
			WorldManager.instance.LoadRoom("Garden", "TreeHouseHatch", "TreeHouseLadder", 0.6f, 0.3f);
			w.Run("wait 90");
			UnityEngine.Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
			InventoryManager.instance.AddItem(new Acorn(), 3);
			PersistantStatsManager.instance.AddFunds(1500);
			Walk(w, 101.5f, 1.4f);
			Walk(w, 99f, 1.4f);
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.True(InventoryManager.instance.gotBag);

			QuestManager.instance.ActivateQuest("Warn Mom");
			Walk(w, 101.5f, 1.4f);
			Read(w);
			Assert.True(Shown(w, "What is it, boy? The fence?"));
			w.Run("wait 600");
			Read(w);
			Assert.True(Shown(w, "Hey! That squirrel took my bag!"));
			Assert.True(Shown(w, "– 1000 Funds"));
			Assert.Equal(500, PersistantStatsManager.instance.theStats.goldCollected);
			Assert.False(InventoryManager.instance.gotBag);
			Assert.Equal(4, InventoryManager.instance.GetItemsHeld().Length);
			Assert.Equal(0, InventoryManager.instance.CheckHowManyHolding("Acorn"));
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());

			QuestManager.instance.ActivateQuest("Into The Breach");
			Walk(w, 102f, 3.5f, "up");
			w.Run("press INTERACT", "wait 30");
			Assert.True(Shown(w, "Go through the hole?"));
			Choose(w, 0);
			w.Run("wait 300");
			Assert.True(Shown(w, "Through the fence and away."));
			Assert.Empty(w.Errors());
		}
	}

	// The squirrels, once in the yard: one leaps at a player who comes near, and the hit is the
	// squirrel death.
	[Fact]
	public void SquirrelLeapsAndKills(){
		using (World w = House()){
			Garden(w);
			ActivateSquirrels(w);
			Walk(w, 96f, 0.5f);
			Walk(w, 105.3f, 0.5f);
			Walk(w, 105.3f, 3f, "left");
			w.Run("axis -1 60 HORIZONTAL", "wait 600");
			Assert.Equal(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			Assert.True(Shown(w, "A squirrel got you."));
			Assert.Empty(w.Errors());
		}
	}

	// Defending blocks a leap; an antidote acorn pacifies the squirrel that eats it, so it lets the
	// player by; a poisoned one makes it leap again.
	[Fact]
	public void SquirrelRules(){
		using (World w = House()){
			Garden(w);
			ActivateSquirrels(w);
			Walk(w, 96f, 0.5f);
			Walk(w, 105.3f, 0.5f);
			Walk(w, 105.3f, 3f, "left");
			w.Run("axis -1 50 HORIZONTAL", "down DEFEND", "wait 240", "up DEFEND", "down RUN", "axis 1 30 HORIZONTAL", "up RUN");
			Assert.NotEqual(Player.PlayerState.Dead, Player.instance.GetPlayerState());

			InventoryManager.instance.AddItem(new AcornAntidote(), 1);
			InventoryManager.instance.AddItem(new AcornPoison(), 1);
			w.Run("wait 120");
			Walk(w, 105.3f, 3f, "left");
			w.Run("hold 20 THROW ITEM", "wait 300");
			Walk(w, 103.6f, 3f, "left");
			w.Run("wait 120");
			Assert.NotEqual(Player.PlayerState.Dead, Player.instance.GetPlayerState());

			Walk(w, 105.3f, 3f, "left");
			w.Run("press INVENTORY", "axis 1 1 HORIZONTAL", "press INVENTORY");
			Assert.Equal("AcornPoison", InventoryManager.instance.GetCurrentlySelectedItem().GetName());
			w.Run("hold 20 THROW ITEM", "wait 300");
			Walk(w, 104.2f, 3f, "left");
			w.Run("wait 120");
			Assert.Equal(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	// What BackdoorTrigger does once the house is secured: the three hop into the yard.
	static void ActivateSquirrels(World w){
		BackyardSquirrel.instance.ActivateSquirrel();
		BackyardSquirrel2.instance.ActivateSquirrel();
		BackyardSquirrel3.instance.ActivateSquirrel();
		w.Run("wait 60");
	}

	// The lightning drifts to the player and strikes: walking out is too slow, a hit is the lightning death.
	[Fact]
	public void LightningStrikesAWalker(){
		using (World w = House()){
			Go(w, "Garden", "GardenBackDoor");
			Walk(w, 96f, 1.5f);
			Vector3 start = GameObject.Find("LightningStrike").transform.position;
			w.Run("wait 60");
			Assert.True(GameObject.Find("LightningStrike").transform.position.x < start.x);
			w.Run("wait 180", "axis -1 60 HORIZONTAL", "wait 120");
			Assert.Equal(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	// Running through it, it misses; after its second miss it goes and autosaves.
	[Fact]
	public void LightningMissesARunnerAndGoes(){
		using (World w = House()){
			Go(w, "Garden", "GardenBackDoor");
			Walk(w, 96f, 1.5f);
			LightningStrike strike = UnityEngine.Object.FindObjectOfType<LightningStrike>();
			w.Run("down RUN", "axis 1 150 HORIZONTAL", "up RUN", "wait 10");
			Assert.Equal(0, strike.strikeCounter);
			w.Run("down RUN", "axis -1 150 HORIZONTAL", "up RUN", "wait 60");
			Assert.False(strike.gameObject.activeSelf);
			Assert.Equal(-1, strike.strikeCounter);
			Assert.True(Shown(w, "Saving Game..."));
			Assert.NotEqual(Player.PlayerState.Dead, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}
}
