/*
 * Drives a whole game World through scripted input and checks the in-house dialog, choice boxes,
 * quest activation, objectives, completion and saving, the HUD quest list, karma messages and the
 * mini-game stat. Each test builds its world through House or Awake, disposes it with using, and
 * ends by asserting that the world logged no errors. The helpers find live UI by scene path under
 * UI Root/InGameUI or through the managers' instance fields, so renaming those objects breaks
 * them. Tests that write dialog or quest files under Resources.root remove them in finally, so
 * later tests see the folder as it was.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Dialog, choices, quests and the HUD messages, in the house after the opening.
public class DialogQuestTests {
	// A new game left for the house through the dream's own win, then woken up by tapping; the
	// morning dialog is open and typing its first page.
	static World House(){
		World w = new World();
		w.Dreamed();
		w.TapAwake(12, 150);
		return w;
	}

	// The house with the morning dialog read and closed; the player walks.
	static World Awake(){
		World w = House();
		// Each wait lets a page finish typing before INTERACT turns it, and the two presses match
		// the two pages of the morning dialog that
		// TheMorningDialogTypesItsPagesAndHandsControlBack checks.
		w.Run("wait 120", "press INTERACT", "wait 120", "press INTERACT", "wait 30");
		return w;
	}

	// Makes roomName the active room and puts the player at (x, y) in it.
	static void Enter(string roomName, float x, float y){
		Zone zone = WorldManager.instance.GetActiveZone();
		// The room is made active before the player is moved so that GetRoomByName and the offset
		// refer to that room.
		zone.ForceActiveRoom(roomName);
		// x and y are offsets from the room's own transform, not world coordinates.
		Player.instance.transform.position = zone.GetRoomByName(roomName).transform.position + new Vector3(x, y, 0f);
	}

	// Waits for the page being typed to end (its arrow shows), then turns it with INTERACT.
	static void Turn(World w){
		// An alpha of 1 on the arrow is taken as the end of typing.
		UI2DSprite arrow = GameObject.Find("UI Root/InGameUI/DialogManager/DialogBox/Arrow").GetComponent<UI2DSprite>();
		// The loop is capped at 600 single waits, so a page that never finishes lets the test
		// reach its assertions instead of hanging.
		for (int i = 0; i < 600 && arrow.alpha < 1f; i++){
			w.Run("wait 1");
		}
		w.Run("press INTERACT");
	}

	// The HUD's entry for an objective of a listed quest: its tick shows when it is complete.
	static bool Ticked(string quest, string tag){
		foreach (HudQuestObjective o in Object.FindObjectsOfType<HudQuestObjective>()){
			// An objective matches only when its parent is named after the quest, because two
			// quests can share a tag, as Stock Up and Carry Meds both use Meds.
			if (o.Tag == tag && o.transform.parent.name == quest){
				return o.GetComponentInChildren<UISprite>().enabled;
			}
		}
		// Throwing, rather than returning false, keeps an unlisted objective apart from one that
		// is listed but not yet ticked.
		throw new System.Exception(quest + "/" + tag + " is not listed");
	}

	static HudQuest Listed(string quest){
		foreach (HudQuest q in Object.FindObjectsOfType<HudQuest>()){
			if (q.Name == quest){
				return q;
			}
		}
		// Null means the quest has no HUD entry, which the tests use to show that a completed
		// quest has left the list.
		return null;
	}

	static UILabel Label(string path){
		return GameObject.Find("UI Root/InGameUI/" + path).GetComponent<UILabel>();
	}

	static Quest Q(string name){
		return QuestManager.instance.GetQuestByName(name);
	}

	[Fact]
	public void TheMorningDialogTypesItsPagesAndHandsControlBack(){
		using (World w = House()){
			// Control stays with the dialog from the first page until the last one is turned.
			Assert.False(Player.instance.PlayerControlled);
			w.Run("wait 120");
			Assert.Contains("Morning. Time to stretch these legs.", w.screen);
			Assert.Equal("Player", DialogManager.instance.DialogBeingShownActor);
			w.Run("press INTERACT", "wait 120");
			Assert.Contains("A quick workout will wake me up.", w.screen);
			Assert.False(Player.instance.PlayerControlled);
			w.Run("press INTERACT", "wait 30");
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Equal(QuestState.InProgress, Q("Morning Excercise").CurrState);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void APageTurnedOnItsLastLetterTypesTheNextCleanly(){
		using (World w = House()){
			UILabel text = Label("DialogManager/DialogBox/DialogText");
			// Waiting one step at a time lets INTERACT arrive right on the page's last letter, not
			// in the middle of typing.
			while (text.text != "Morning. Time to stretch these legs."){
				w.Run("wait 1");
			}
			w.Run("press INTERACT", "wait 120");
			// Equal rather than Contains, so no letters of the old page may leak into the next.
			Assert.Equal("A quick workout will wake me up.", text.text);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ADialogInTheRoomsFolderWinsAndALongLineBreaksIntoPages(){
		string folder = Path.Combine(Resources.root, "Dialog", "English", "PlayerHouse", "PlayerBedroom");
		using (World w = Awake()){
			UILabel text = Label("DialogManager/DialogBox/DialogText");
			w.Run("axis -1 120 HORIZONTAL", "press INTERACT", "wait 90");
			// Before the file exists, the painting's line comes from the dialog already in place.
			Assert.Equal("One of Mom's paintings.", text.text);
			w.Run("press INTERACT", "wait 150", "press INTERACT", "wait 30");
			try {
				Directory.CreateDirectory(folder);
				// The file is written only after the first read, so the next interaction must take
				// it from the room's folder, and its single long line is expected to split after
				// "fourteen".
				File.WriteAllText(Path.Combine(folder, "artAppreciation.txt"), "$1=~$\n1:One two three four five six seven eight nine ten eleven twelve thirteen fourteen fifteen.#\n");
				w.Run("press INTERACT", "wait 270");
				Assert.Equal("One two three four five six seven eight nine ten eleven twelve thirteen fourteen", text.text);
				w.Run("press INTERACT", "wait 60");
				Assert.Equal("fifteen.", text.text);
				w.Run("press INTERACT", "wait 30");
				Assert.True(Player.instance.PlayerControlled);
			} finally {
				// Removes the PlayerHouse folder and everything made under it, even when an
				// assertion fails.
				Directory.Delete(Path.Combine(Resources.root, "Dialog", "English", "PlayerHouse"), true);
			}
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void HoldingInteractTypesFasterUntilItIsLetGo(){
		using (World w = Awake()){
			UILabel text = Label("DialogManager/DialogBox/DialogText");
			w.Run("axis -1 120 HORIZONTAL", "hold 20 INTERACT");
			// While INTERACT is held, at least 18 letters must be showing.
			Assert.True(text.text.Length >= 18, text.text);
			w.Run("wait 30", "press INTERACT", "wait 28");
			// After the key is let go, a fresh page shows at most 10 letters in about the same
			// wait, so the faster typing ends with the hold.
			Assert.True(text.text.Length <= 10, text.text);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DadsLinesFollowTheSpeakerMarkersAndHisChatterLeavesThePlayerFree(){
		using (World w = Awake()){
			Enter("KitchenLivingRoom", -2f, -1f);
			// Dad's line starts without any input once the player stands in the room, and the loop
			// waits up to 1000 single steps for it.
			for (int i = 0; i < 1000 && !DialogManager.instance.isDialogBeingShown; i++){
				w.Run("wait 1");
			}
			w.Run("wait 1");
			Assert.Equal("Dad", DialogManager.instance.DialogBeingShownActor);
			Assert.True(Player.instance.PlayerControlled);
			float x = Player.instance.transform.position.x;
			w.Run("axis 1 30 HORIZONTAL");
			// Moving more than 0.5 to the right while Dad talks proves that his chatter leaves
			// input with the player.
			Assert.True(Player.instance.transform.position.x > x + 0.5f);
			// Up to three pages are turned, and the loop stops early once the dialog has closed.
			for (int i = 0; i < 3 && DialogManager.instance.isDialogBeingShown; i++){
				w.Run("wait 150", "press INTERACT");
			}
			w.Run("wait 30");
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.True(Player.instance.PlayerControlled);

			Enter("KitchenLivingRoom", 2.8f, 0.1f);
			w.Run("axis 1 1 VERTICAL", "press INTERACT", "wait 90");
			Assert.Equal("Shh, the game is on.", Label("DialogManager/DialogBox/DialogText").text);
			Assert.Equal("Dad", DialogManager.instance.DialogBeingShownActor);
			// Talking to Dad from this spot, unlike his chatter, does take control away.
			Assert.False(Player.instance.PlayerControlled);
			w.Run("press INTERACT", "wait 60");
			Assert.Equal("Sorry, Dad.", Label("DialogManager/DialogBox/DialogText").text);
			// The reply's speaker marker switches the actor to Player.
			Assert.Equal("Player", DialogManager.instance.DialogBeingShownActor);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheTvLineClosesItselfAndNeverTakesControl(){
		using (World w = Awake()){
			Enter("KitchenLivingRoom", 3.7f, 0.6f);
			w.Run("axis 1 1 HORIZONTAL", "press INTERACT", "wait 30");
			Assert.True(DialogManager.instance.isDialogBeingShown);
			// The TV line opens without taking control, and the later waits show that it closes by
			// itself.
			Assert.True(Player.instance.PlayerControlled);
			w.Run("wait 120");
			Assert.Contains("Dad's watching. Better leave it on.", w.screen);
			Assert.True(DialogManager.instance.isDialogBeingShown);
			w.Run("wait 90");
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ASelfClosingDialogShowsEachPageBeforeItCloses(){
		using (World w = Awake()){
			// With the last argument true, both pages are expected to appear and the dialog to
			// close with no input at all.
			DialogManager.instance.DisplayDialog("shoesRoom", new Actor[] { Player.instance }, true);
			w.Run("wait 300");
			Assert.Contains("I can't go out barefoot.", w.screen);
			Assert.Contains("Where are my trainers?", w.screen);
			w.Run("wait 120");
			Assert.False(DialogManager.instance.isDialogBeingShown);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void MomsOfferIsAChoiceWhosePickedOptionRuns(){
		using (World w = Awake()){
			Enter("KitchenLivingRoom", -1.2f, 0.95f);
			w.Run("axis 1 1 VERTICAL", "press INTERACT");
			Turn(w);
			// Two pages of Mom's lines come before her choice is offered.
			Turn(w);
			w.Run("wait 10");
			foreach (string line in new string[] { "Offer to help out?", "Yes", "Not Now", "Never" }){
				Assert.Contains(line, w.screen);
			}
			Transform hilight = GameObject.Find("UI Root/InGameUI/ChoiceBox/HilightSprite").transform;
			Assert.Equal(Label("ChoiceBox/Choice0").transform.localPosition, hilight.localPosition);
			w.Run("axis -1 1 VERTICAL", "axis -1 1 VERTICAL");
			// Each -1 step moves the highlight one option on, so two steps from Choice0 reach
			// Choice2.
			Assert.Equal(Label("ChoiceBox/Choice2").transform.localPosition, hilight.localPosition);
			w.Run("axis -1 1 VERTICAL");
			// A third step wraps the highlight back to Choice0.
			Assert.Equal(Label("ChoiceBox/Choice0").transform.localPosition, hilight.localPosition);
			w.Run("press INTERACT", "wait 100");
			Assert.False(ChoiceBox.instance.IsBeingDisplayed);
			Assert.Contains("Sure, Mom. What do you need?", w.screen);
			// Mom's answer to Yes runs for five pages before the quest is given.
			for (int page = 0; page < 5; page++){
				Turn(w);
			}
			w.Run("wait 30");
			Assert.Equal(QuestState.InProgress, Q("Helping Out Around The House").CurrState);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AChoiceWrapsRoundRunsOnlyThePickedOptionAndHidesWhenThePlayerDies(){
		using (World w = Awake()){
			InventoryManager.instance.AddItem(new Shovel(), 1, true);
			Enter("Garden", -2.5f, -2.55f);
			w.Run("axis -1 1 HORIZONTAL", "press INTERACT", "wait 10");
			Assert.True(ChoiceBox.instance.IsBeingDisplayed);
			Assert.False(Player.instance.PlayerControlled);
			w.Run("axis 1 1 VERTICAL");
			// A +1 step from the first option lands on Choice1.
			Assert.Equal(Label("ChoiceBox/Choice1").transform.localPosition, GameObject.Find("UI Root/InGameUI/ChoiceBox/HilightSprite").transform.localPosition);
			w.Run("press JUMP/ACTION", "wait 10");
			Assert.False(ChoiceBox.instance.IsBeingDisplayed);
			Assert.True(Player.instance.PlayerControlled);
			// JUMP/ACTION picks the highlighted option, and the quest staying Inactive shows that
			// only that option ran.
			Assert.Equal(QuestState.Inactive, Q("It's A Crappy Job").CurrState);

			w.Run("press INTERACT", "wait 10");
			Assert.True(ChoiceBox.instance.IsBeingDisplayed);
			Player.instance.SetPlayerState(Player.PlayerState.Dead);
			w.Run("wait 2");
			// A death closes the open box without running any option, so the quest is still
			// Inactive.
			Assert.False(ChoiceBox.instance.IsBeingDisplayed);
			Assert.Equal(QuestState.Inactive, Q("It's A Crappy Job").CurrState);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AnOptionMayAskAFollowUpChoice(){
		using (World w = Awake()){
			bool picked = false;
			ChoiceBox.instance.DisplayChoice("Sure?", new ChoiceBox.ChoiceOption[] { new ChoiceBox.ChoiceOption("Yes", () =>
				ChoiceBox.instance.DisplayChoice("Really sure?", new ChoiceBox.ChoiceOption[] { new ChoiceBox.ChoiceOption("Yes", () => picked = true) }, true)) }, true);
			w.Run("wait 10", "press INTERACT", "wait 10");
			Assert.True(ChoiceBox.instance.IsBeingDisplayed);
			Assert.Contains("Really sure?", w.screen);
			w.Run("press INTERACT", "wait 10");
			Assert.True(picked);
			Assert.True(Player.instance.PlayerControlled);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheMorningQuestIsListedTickedAndFollowedAndTheQuestLogOpensAndCloses(){
		using (World w = Awake()){
			// "Saving Game..." appears alongside the quest lines because the world autosaves
			// during the wake-up.
			foreach (string line in new string[] { "Morning Excercise", "Run for a bit", "Jump three times", "Defend", "Dodge while defending", "Saving Game..." }){
				Assert.Contains(line, w.screen);
			}
			string save = Path.Combine(w.dataPath, "MSVworldData.dat");
			Assert.True(File.Exists(save));
			// One quest is already counted right after waking.
			Assert.Equal(1, PersistantStatsManager.instance.theStats.questsDone);

			w.Run("down RUN", "axis 1 160 HORIZONTAL", "up RUN");
			Assert.True(Ticked("Morning Excercise", "Run"));
			Assert.False(Ticked("Morning Excercise", "Jump"));
			w.Run("press JUMP/ACTION", "wait 60", "press JUMP/ACTION", "wait 60", "press JUMP/ACTION", "wait 60", "down DEFEND", "wait 5");
			Assert.True(Ticked("Morning Excercise", "Jump"));
			Assert.True(Ticked("Morning Excercise", "Defend"));
			// Deleting the save makes its return show that completing the quest saves again.
			File.Delete(save);
			w.Run("axis -1 2 HORIZONTAL", "axis -1 2 HORIZONTAL", "wait 40", "up DEFEND", "wait 10");
			Assert.Equal(QuestState.Complete, Q("Morning Excercise").CurrState);
			Assert.Null(Listed("Morning Excercise"));
			// Completing Morning Excercise raises the count from 1 to 2.
			Assert.Equal(2, PersistantStatsManager.instance.theStats.questsDone);
			Assert.Contains("Put my trainers on", w.screen);
			Assert.True(File.Exists(save));

			w.Run("press QUEST LOG", "wait 30");
			Assert.True(QuestScreen.instance.IsMenuOpen);
			Assert.Contains("Quest Log", w.screen);
			Assert.False(Player.instance.PlayerControlled);
			// A second QUEST LOG press closes the log and gives control back.
			w.Run("press QUEST LOG", "wait 10");
			Assert.False(QuestScreen.instance.gameObject.activeSelf);
			Assert.True(Player.instance.PlayerControlled);
			// Escape must close the log as well.
			w.Run("press QUEST LOG", "wait 30", "press Escape", "wait 10");
			Assert.False(QuestScreen.instance.gameObject.activeSelf);
			float x = Player.instance.transform.position.x;
			w.Run("axis 1 30 HORIZONTAL");
			Assert.True(Player.instance.transform.position.x > x + 0.5f);
			Assert.True(PersistantStatsManager.instance.isMedsDecreasing);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void ACompletedQuestShowsItsDialogAndTheFourExceptionsAreNotCounted(){
		using (World w = Awake()){
			QuestManager.instance.ActivateQuest("Saying My Goodbyes");
			foreach (string tag in new string[] { "GoodbyeToMom", "GoodbyeToDad", "GoodbyeToBabyBro" }){
				QuestManager.instance.CompleteObjective("Saying My Goodbyes", tag);
			}
			w.Run("wait 150");
			// Completing all three objectives shows the quest's closing dialog and starts One Last
			// Goodbye.
			Assert.Contains("That's everyone. Well, almost.", w.screen);
			Assert.Equal(QuestState.InProgress, Q("One Last Goodbye").CurrState);
			// The count stays at 2, so Saying My Goodbyes is one of the quests that are not
			// counted.
			Assert.Equal(2, PersistantStatsManager.instance.theStats.questsDone);

			// Not counted, but saved when completed instead of when started.
			string save = Path.Combine(w.dataPath, "MSVworldData.dat");
			File.Delete(save);
			QuestManager.instance.ActivateQuest("It's A Crappy Job");
			// For It's A Crappy Job the save is skipped on activation and written only on
			// completion.
			Assert.False(File.Exists(save));
			QuestManager.instance.CompleteQuest("It's A Crappy Job");
			Assert.Equal(2, PersistantStatsManager.instance.theStats.questsDone);
			Assert.True(File.Exists(save));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void AnOrQuestPutsOrBetweenItsObjectivesAndTheNextQuestBelowIt(){
		using (World w = Awake()){
			QuestManager.instance.ActivateQuest("Playing God");
			QuestManager.instance.ActivateQuest("Storage Wars");
			w.Run("wait 10");
			HudQuest god = Listed("Playing God");
			Assert.IsType<HudOrQuest>(god);
			// The Or quest sits at y -50, and its labels are compared in the order
			// GetComponentsInChildren returns them, with "Or" last.
			Assert.Equal(new Vector3(0f, -50f, 0f), god.transform.localPosition);
			UILabel[] labels = god.GetComponentsInChildren<UILabel>();
			string[] texts = { "Playing God", "Flush the spider", "Set the spider free", "Or" };
			float[] ys = { 0f, -10f, -30f, -20f };
			for (int i = 0; i < labels.Length; i++){
				Assert.Equal(texts[i], labels[i].text);
				// World heights are divided by MainScene.UiScale to get UI units, so "Or" at -20
				// falls between the objectives at -10 and -30.
				Assert.Equal(ys[i], labels[i].transform.position.y / MainScene.UiScale - god.transform.position.y / MainScene.UiScale, 3);
			}
			// The next quest is placed 40 below the Or quest: -50 - 40 = -90.
			Assert.Equal(new Vector3(0f, -90f, 0f), Listed("Storage Wars").transform.localPosition);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DynamicObjectivesFollowTheInventoryAndACompletedQuestBlocksItsExclusives(){
		string file = Path.Combine(Resources.root, "Quests", "StockUp.json");
		// Exc makes Stock Up exclusive with Storage Wars, and the dynamicCheck objective asks for
		// two Medicine items.
		File.WriteAllText(file, "{\"name\": \"Stock Up\", \"Exc\": [\"Storage Wars\"], \"Obj\": ["
			+ "{\"tag\": \"Meds\", \"text\": \"Carry two medicines\", \"type\": \"dynamicCheck\", \"itemName\": \"Medicine\", \"itemCount\": \"2\"},"
			+ "{\"tag\": \"Home\", \"text\": \"Go home\"}]}");
		try {
			using (World w = Awake()){
				QuestManager.instance.ActivateQuest("Storage Wars");
				QuestManager.instance.ActivateQuest("Stock Up");
				InventoryManager.instance.AddItem(new Medicine(), 2, true);
				Assert.True(Ticked("Stock Up", "Meds"));
				// Using one medicine from the inventory drops the count to 1, which must clear the
				// tick and the objective itself, so dynamic objectives follow the inventory both
				// ways.
				w.Run("wait 60", "press INVENTORY", "wait 30", "press USE ITEM", "press INVENTORY", "wait 10");
				Assert.Equal(1, InventoryManager.instance.CheckHowManyHolding("Medicine"));
				Assert.False(Ticked("Stock Up", "Meds"));
				Assert.False(Q("Stock Up").IsObjectiveComplete("Meds"));
				InventoryManager.instance.AddItem(new Medicine(), 1, true);
				Assert.True(Ticked("Stock Up", "Meds"));
				QuestManager.instance.CompleteObjective("Stock Up", "Home");
				Assert.Equal(QuestState.Complete, Q("Stock Up").CurrState);
				// Completing Stock Up leaves its exclusive Storage Wars unable to complete.
				Assert.Equal(QuestState.CannotComplete, Q("Storage Wars").CurrState);
				Assert.Empty(w.Errors());
			}
		} finally {
			File.Delete(file);
		}
	}

	[Fact]
	public void AQuestThatHeldItemsCompleteOnActivationIsNotListed(){
		string file = Path.Combine(Resources.root, "Quests", "CarryMeds.json");
		File.WriteAllText(file, "{\"name\": \"Carry Meds\", \"Obj\": ["
			+ "{\"tag\": \"Meds\", \"text\": \"Carry a medicine\", \"type\": \"dynamicCheck\", \"itemName\": \"Medicine\", \"itemCount\": \"1\"}]}");
		try {
			using (World w = Awake()){
				InventoryManager.instance.AddItem(new Medicine(), 1, true);
				// The medicine is added before activation, so the objective is already met and the
				// quest completes without ever being listed.
				QuestManager.instance.ActivateQuest("Carry Meds");
				w.Run("wait 10");
				Assert.Equal(QuestState.Complete, Q("Carry Meds").CurrState);
				Assert.Null(Listed("Carry Meds"));
				Assert.Empty(w.Errors());
			}
		} finally {
			File.Delete(file);
		}
	}

	[Fact]
	public void KarmaRisesAndFadesTheSaveBlinksAndTheMiniGameTitleShows(){
		using (World w = Awake()){
			Assert.Contains("Saving Game...", w.screen);
			w.Run("wait 90");
			// The autosave text is gone after the wait, leaving the run tip as the only tip.
			Assert.Empty(Object.FindObjectsOfType<AutosaveText>());
			PlayerTipsText tip = Assert.Single(Object.FindObjectsOfType<PlayerTipsText>());
			Assert.Equal("Hold LEFT SHIFT to run", tip.name);

			InventoryManager.instance.AddItem(new Shovel(), 1, true);
			Enter("ParentsBedroom", -2.4f, -1.4f);
			w.Run("axis 1 1 VERTICAL", "press INTERACT", "wait 60", "press INVENTORY", "wait 30", "axis 1 1 HORIZONTAL", "press EQUIP ITEM");
			// Equipping the shovel taken from the parents' bedroom costs one karma and shows a
			// message saying so.
			Assert.Contains("-1 Karma \"Stolen Goods\"", w.screen);
			Assert.Equal(-1, PersistantStatsManager.instance.theStats.karmaPoints);
			UILabel message = TextMessages.instance.GetComponentInChildren<UILabel>();
			float y = message.transform.localPosition.y;
			w.Run("wait 30");
			// Within 30 waits the message must rise by more than 5 and fade below an alpha of 0.9.
			Assert.True(message.transform.localPosition.y > y + 5f);
			Assert.True(message.color.a < 0.9f);
			w.Run("axis -1 1 HORIZONTAL", "press INVENTORY", "wait 100");
			// The check uses == so that UnityEngine.Object's own equality decides whether the
			// label is gone.
			Assert.True(message == null);

			Enter("Garden", -2.5f, -2.55f);
			w.Run("axis -1 1 HORIZONTAL", "press INTERACT", "wait 10", "press INTERACT", "wait 40");
			Assert.Contains("Poop toxicity Levels:", w.screen);
			Assert.Contains("71%", w.screen);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheMiniGameStatCountsFromItsOldValueToTheNewAndIsCleared(){
		using (World w = Awake()){
			UILabel stat = Label("MiniGameInfo/MiniGameInfoList/MinigameInfoStatLabel");
			// 5/7 × 100 = 71.43, which is expected to show as "71%".
			MiniGameInfoList.instance.NewMinigameInfo("Poop toxicity Levels:", 5f / 7f * 100f);
			w.Run("wait 30");
			Assert.Equal("71%", stat.text);
			// The new value 6/7 × 100 = 85.71 counts up from the old 71.43.
			MiniGameInfoList.instance.SetStatInfo(6f / 7f * 100f, 5f / 7f * 100f);
			System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
			for (int i = 0; i < 70; i++){
				w.Run("wait 1");
				if (!shown.Contains(stat.text)){
					shown.Add(stat.text);
				}
			}
			// More than five distinct texts over 70 waits show that the value counts up step by
			// step and ends at "86%".
			Assert.True(shown.Count > 5);
			Assert.Equal("86%", shown[shown.Count - 1]);
			MiniGameInfoList.instance.RemoveOldMiniGameInfo(0f);
			w.Run("wait 40");
			// After RemoveOldMiniGameInfo(0f) and a wait, both the stat and the title label are
			// empty.
			Assert.Equal("", stat.text);
			Assert.Equal("", Label("MiniGameInfo/MiniGameInfoList/MinigameInfoLabel").text);
			Assert.Empty(w.Errors());
		}
	}
}
