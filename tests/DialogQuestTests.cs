using System.IO;
using UnityEngine;
using Xunit;

// Dialog, choices, quests and the HUD messages, in the house after the opening.
public class DialogQuestTests {
	// A new game left for the house through the dream's own win, then woken up by tapping; the
	// morning dialog is open and typing its first page.
	static World House(){
		World w = new World();
		w.NewGame();
		Object.FindObjectOfType<PlaneDreamMiniGame>().GameWin();
		w.Run("wait 300");
		for (int round = 0; round < 4; round++){
			for (int i = 0; i < 12; i++){
				w.Run("press JUMP/ACTION");
			}
			w.Run("wait 150");
		}
		return w;
	}

	// The house with the morning dialog read and closed; the player walks.
	static World Awake(){
		World w = House();
		w.Run("wait 120", "press INTERACT", "wait 120", "press INTERACT", "wait 30");
		return w;
	}

	// Makes roomName the active room and puts the player at (x, y) in it.
	static void Enter(string roomName, float x, float y){
		Zone zone = WorldManager.instance.GetActiveZone();
		zone.ForceActiveRoom(roomName);
		Player.instance.transform.position = zone.GetRoomByName(roomName).transform.position + new Vector3(x, y, 0f);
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
			while (text.text != "Morning. Time to stretch these legs."){
				w.Run("wait 1");
			}
			w.Run("press INTERACT", "wait 120");
			Assert.Equal("A quick workout will wake me up.", text.text);
			Assert.Empty(w.Errors());
		}
	}
}
