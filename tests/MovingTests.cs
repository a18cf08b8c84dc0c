/*
 * Checks walking, running, jumping, dodging, doors, the ladder, pushing and the pogo stick. Each
 * test feeds a World timed input, then reads positions, player states and the active room. InHouse
 * reaches the point of control the slow way: it taps through the wake-up, then presses INTERACT
 * until playerControlled is true. Arrive and Complete jump the setup ahead through the managers
 * instead.
 */
using UnityEngine;
using Xunit;

public class MovingTests {
	// New game, the dream won through its own end, the wake-up taps, the dialogs closed: the player
	// stands beside his bed with control.
	static World InHouse(){
		World w = new World();
		w.Dreamed();
		w.Run("wait 100");
		// Each round taps JUMP/ACTION a set number of times, then lets 200 frames pass before the
		// next round.
		foreach (int taps in new int[] { 6, 7, 8, 10 }){
			for (int i = 0; i < taps; i++){
				w.Run("press JUMP/ACTION");
			}
			w.Run("wait 200");
		}
		// Up to 20 presses, 60 frames apart, page through the remaining dialogs until control
		// returns; the bound keeps a stuck dialog from hanging the test.
		for (int i = 0; i < 20 && !Player.instance.playerControlled; i++){
			w.Run("press INTERACT", "wait 60");
		}
		return w;
	}

	static Vector3 At { get { return Player.instance.transform.position; } }

	[Fact]
	public void WalkRunJumpGuardAndDodge(){
		using (World w = InHouse()){
			Animator anim = Player.instance.theAnimator;
			float x = At.x;
			w.Run("axis -1 30 HORIZONTAL");
			float walked = x - At.x;
			// 30 frames at walking speed 1.5, at 60 frames a second, cover 0.75, inside the 0.5 to
			// 0.8 range.
			Assert.InRange(walked, 0.5f, 0.8f);
			// Direction reads 2 after walking left, 3 after walking down and 0 after walking
			// right.
			Assert.Equal(2, anim.GetInteger("Direction"));
			w.Run("axis -1 20 VERTICAL");
			Assert.Equal(3, anim.GetInteger("Direction"));
			x = At.x;
			w.Run("down RUN", "axis 1 30 HORIZONTAL", "up RUN");
			// Running covers 2 to 2.5 times the walked distance in the same 30 frames.
			Assert.InRange(At.x - x, walked * 2f, walked * 2.5f);
			Assert.Equal(0, anim.GetInteger("Direction"));

			w.Run("press JUMP/ACTION");
			Assert.Equal(Player.PlayerState.Jump, Player.instance.GetPlayerState());
			Assert.True(GameObject.Find("Player/JumpShadow").GetComponent<SpriteRenderer>().enabled);
			w.Run("wait 60");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.False(GameObject.Find("Player/JumpShadow").GetComponent<SpriteRenderer>().enabled);

			// Two quick left taps without DEFEND held do not dodge.
			w.Run("axis -1 2 HORIZONTAL", "axis -1 2 HORIZONTAL");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			w.Run("down DEFEND", "wait 5");
			Assert.Equal(Player.PlayerState.Defend, Player.instance.GetPlayerState());
			x = At.x;
			// With DEFEND held, the same double tap dodges more than 1 unit left, and 40 frames
			// later the player is back to guarding.
			w.Run("axis -1 2 HORIZONTAL", "axis -1 2 HORIZONTAL");
			Assert.Equal(Player.PlayerState.Dodge, Player.instance.GetPlayerState());
			w.Run("wait 40");
			Assert.Equal(Player.PlayerState.Defend, Player.instance.GetPlayerState());
			Assert.True(x - At.x > 1f);
			w.Run("up DEFEND", "wait 2");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.Empty(w.Errors());
		}
	}

	static string Room { get { return WorldManager.instance.GetActiveZone().GetActiveRoom().name; } }

	static void Complete(string quest){
		QuestManager.instance.ActivateQuest(quest);
		QuestManager.instance.CompleteQuest(quest);
	}

	// From beside the bed to the bedroom door, facing it.
	const string ToBedroomDoor = "axis -1 74 HORIZONTAL", DownToBedroomDoor = "axis -1 120 VERTICAL";

	[Fact]
	public void TheBedroomDoorTakesThePlayerAndTheCameraToTheHallway(){
		using (World w = InHouse()){
			// The door needs Tying The Knot done, so the quest is completed through the manager
			// first.
			Complete("Tying The Knot");
			// The hallway's first-entry tip waits for the walk in.
			Assert.False(InventoryManager.instance.enteredHallwayOnce);
			Assert.DoesNotContain("Press ESC to Return to Main Menu", w.screen);
			w.Run(ToBedroomDoor, DownToBedroomDoor, "press INTERACT", "wait 90");
			Assert.Equal("HouseHallway", Room);
			w.Run("wait 60");
			Assert.Contains("Press O to open Options/Save menu", w.screen);
			// The player arrives exactly at the hallway door's exit point, and the camera follows
			// into the hallway's x range.
			Vector3 exit = GameObject.Find("HallwayBedroomDoor/ExitPoint").transform.position;
			Assert.True((At - exit).magnitude < 0.01f);
			Assert.InRange(GameCamera.instance.transform.position.x, 15f, 25f);
			Assert.True(Player.instance.playerControlled);
			// Only the current room's floor is drawn and only its walls collide; the bedroom's are
			// switched off.
			Assert.False(GameObject.Find("PlayerBedroomFloor").GetComponent<SpriteRenderer>().enabled);
			Assert.False(GameObject.Find("PlayerBedroom/Wall").GetComponent<Collider2D>().enabled);
			Assert.True(GameObject.Find("HouseHallwayFloor").GetComponent<SpriteRenderer>().enabled);
			Assert.True(GameObject.Find("HouseHallway/Wall").GetComponent<Collider2D>().enabled);
			Assert.Empty(w.Errors());
		}
	}

	// A camera set back from the player follows him across the room at its own depth.
	[Fact]
	public void TheCameraFollowsThePlayerAtItsOwnDepth(){
		using (World w = InHouse()){
			Vector3 cam = GameCamera.instance.transform.position;
			GameCamera.instance.SetCameraPosition(new Vector3(cam.x, cam.y, -10f));
			w.Run("axis -1 60 HORIZONTAL");
			Assert.Equal(-10f, GameCamera.instance.transform.position.z);
			Assert.True(GameCamera.instance.transform.position.x < cam.x);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void TheBedroomDoorStaysShutUntilTyingTheKnotWithHints(){
		using (World w = InHouse()){
			// Before the workout the door refuses. With Morning Excercise complete but Tying The
			// Knot only active, it refuses again for bare feet, and the player stays in the
			// bedroom.
			w.Run(ToBedroomDoor, DownToBedroomDoor, "press INTERACT", "wait 120");
			Assert.Contains("Not yet. Workout first.", w.screen);
			w.Run("press INTERACT", "wait 10");
			Complete("Morning Excercise");
			QuestManager.instance.ActivateQuest("Tying The Knot");
			w.Run("wait 10", "press INTERACT", "wait 120");
			Assert.Contains("I can't go out barefoot.", w.screen);
			w.Run("press INTERACT", "wait 120", "press INTERACT", "wait 90");
			Assert.Equal("PlayerBedroom", Room);
			Assert.True(Player.instance.playerControlled);
			Assert.Empty(w.Errors());
		}
	}

	// The stairs down to the kitchen are a trigger door: walking in takes the player down, but not
	// mid-jump.
	[Fact]
	public void TheStairsTakeThePlayerWhenHeWalksInButNotMidJump(){
		using (World w = InHouse()){
			WorldManager.instance.LoadRoom("HouseHallway", "PlayerBedroomDoor", "HallwayBedroomDoor", 0.6f, 0.3f);
			// The jump ends left of x 16.5 with the player still in the hallway. Walking back and
			// then in again takes him to the kitchen's stair exit point.
			w.Run("wait 90", "axis -1 20 VERTICAL", "axis -1 40 HORIZONTAL", "press JUMP/ACTION", "axis -1 20 HORIZONTAL", "wait 60");
			Assert.Equal("HouseHallway", Room);
			Assert.True(At.x < 16.5f);
			w.Run("axis 1 20 HORIZONTAL", "axis -1 30 HORIZONTAL", "wait 90");
			Assert.Equal("KitchenLivingRoom", Room);
			Vector3 exit = GameObject.Find("KitchenStairs/ExitPoint").transform.position;
			Assert.True((At - exit).magnitude < 0.01f);
			Assert.Empty(w.Errors());
		}
	}

	// The player arrives in roomName at door's exit point, as through a door; the garden's lightning
	// has struck its last (as a save after it loads).
	static void Arrive(World w, string roomName, string door){
		Object.FindObjectOfType<LightningStrike>().LoadPackageData(new LightningStrike.LightningLoadPackage(-1));
		WorldManager.instance.LoadRoom(roomName, "PlayerBedroomDoor", door, 0.6f, 0.3f);
		w.Run("wait 90");
	}

	[Fact]
	public void TheLadderIsClimbedOnlyFromBelowAndCloseEnough(){
		using (World w = InHouse()){
			Arrive(w, "Garden", "TreeHouseLadder");
			// Three tries from three places: too far off, from the wrong side, then from below and
			// close. Only the last starts the climb, and the Climb flag clears once the treehouse
			// is reached.
			w.Run("axis 1 22 HORIZONTAL", "axis 1 1 VERTICAL", "press INTERACT", "wait 120");
			Assert.Contains("I need to stand closer to the ladder.", w.screen);
			w.Run("press INTERACT", "wait 30", "axis 1 27 VERTICAL", "axis -1 1 HORIZONTAL", "press INTERACT", "wait 120");
			Assert.Contains("I can't climb it from this side.", w.screen);
			w.Run("press INTERACT", "wait 30", "axis -1 40 VERTICAL", "axis -1 22 HORIZONTAL", "axis 1 40 VERTICAL", "press INTERACT");
			Assert.True(Player.instance.theAnimator.GetBool("Climb"));
			w.Run("wait 90");
			Assert.Equal("TreeHouse", Room);
			Assert.False(Player.instance.theAnimator.GetBool("Climb"));
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void DoorsIntoTheKitchenRefuseOnceTheHouseIsSecured(){
		using (World w = InHouse()){
			Arrive(w, "Garden", "GardenBackDoor");
			// While the house is unsecured, the back door leads to the kitchen and back.
			w.Run("axis 1 3 VERTICAL", "press INTERACT", "wait 90");
			Assert.Equal("KitchenLivingRoom", Room);
			w.Run("axis -1 3 VERTICAL", "press INTERACT", "wait 90");
			Assert.Equal("Garden", Room);
			Complete("Secure The House");
			// Completing Secure The House raises dialogs, which are paged through until control
			// returns; after that the door keeps the player in the garden.
			for (int i = 0; i < 10 && !Player.instance.playerControlled; i++){
				w.Run("press INTERACT", "wait 60");
			}
			w.Run("axis 1 3 VERTICAL", "press INTERACT", "wait 90");
			Assert.Equal("Garden", Room);
			Assert.True(Player.instance.playerControlled);
			Assert.Empty(w.Errors());
		}
	}

	// Dad, sent into the kitchen's sliding-door area, is brought through that door by a beer
	// dropped at its other side, in the garden.
	[Fact]
	public void AnNpcFollowsFoodThroughADoor(){
		using (World w = InHouse()){
			Arrive(w, "KitchenLivingRoom", "SlidingDoor");
			// Dad walks a path to a point in the kitchen by the sliding door while the player goes
			// out to the garden.
			Dad.instance.StartPath(new Vector3(82.8f, -1.1f, 0f));
			w.Run("wait 180", "axis -1 3 VERTICAL", "press INTERACT", "wait 90");
			Assert.Equal("Garden", Room);
			Assert.Contains(Dad.instance, NPCManager.instance.GetAllNPCsInRoom("KitchenLivingRoom"));
			// The beer goes straight into the inventory and is thrown in the garden. Within 60
			// frames Dad is in the garden's NPC list, parented under it, and within 1 of the back
			// door.
			InventoryManager.instance.AddItem(new Beer(), 1, false);
			w.Run("axis -1 3 VERTICAL", "press THROW ITEM", "wait 60");
			Assert.Contains(Dad.instance, NPCManager.instance.GetAllNPCsInRoom("Garden"));
			Assert.Equal("Garden", Dad.instance.transform.parent.name);
			Assert.True((Dad.instance.transform.position - GameObject.Find("GardenBackDoor").transform.position).magnitude < 1f);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void WallsAndFurnitureStopThePlayerAndHeavyFurnitureIsPushedSlowly(){
		using (World w = InHouse()){
			Transform wardrobe = GameObject.Find("Wardrobe").transform;
			// Left, up, then left into the wardrobe: after 60 frames of pushing, the wardrobe sits
			// between x -1.2 and -0.9, and the player keeps a fixed small gap from it.
			w.Run("axis -1 40 HORIZONTAL", "axis 1 40 VERTICAL", "axis -1 60 HORIZONTAL");
			Assert.Equal(Player.PlayerState.PushHeavy, Player.instance.GetPlayerState());
			Assert.InRange(wardrobe.position.x, -1.2f, -0.9f);
			Assert.InRange(At.x - (wardrobe.position.x + 0.45f), 0.07f, 0.09f);
			// Walking down 160 frames ends against the wall near y -1.75, in Idle.
			w.Run("axis -1 160 VERTICAL");
			Assert.Equal(Player.PlayerState.Idle, Player.instance.GetPlayerState());
			Assert.InRange(At.y, -1.76f, -1.74f);
			Assert.Empty(w.Errors());
		}
	}

	[Fact]
	public void NoMovementWhileAMenuOrADialogHasControlAndNoDrift(){
		using (World w = InHouse()){
			Vector3 start = At;
			// While the grid is open, 30 frames of axis input leave the position unchanged; once
			// it is closed, 10 frames move the player.
			w.Run("press INVENTORY", "wait 30", "axis -1 30 HORIZONTAL");
			Assert.True(InventoryManager.instance.isInvOpen());
			Assert.Equal(start, At);
			w.Run("press INVENTORY", "wait 30", "axis -1 10 HORIZONTAL");
			Assert.True(At.x < start.x - 0.1f);

			// Control is taken mid-walk: the player slows to a stop instead of sliding on.
			Input.SetAxis("HORIZONTAL", -1f);
			w.commands.Frames(10);
			DialogManager.instance.DisplayDialog("ladderBack", new Actor[] { Player.instance });
			float x = At.x;
			w.commands.Frames(60);
			Input.SetAxis("HORIZONTAL", 0f);
			Assert.InRange(x - At.x, 0f, 0.4f);
			Assert.True(Player.instance.GetComponent<Rigidbody2D>().velocity.magnitude < 0.05f);
			Assert.Empty(w.Errors());
		}
	}

	// The pogo stick lies in the garden beside the treehouse ladder; the player stands above it.
	static void OnPogoStick(World w){
		Arrive(w, "Garden", "TreeHouseLadder");
		w.Run("axis 1 22 HORIZONTAL", "axis -1 60 VERTICAL", "press INTERACT");
	}

	static Vector3 Ride { get { return Player.instance.activeVehicle.transform.position; } }

	[Fact]
	public void ThePogoStickHopsTheWayOfTheAxesOrInPlaceAndLetsThePlayerOff(){
		using (World w = InHouse()){
			OnPogoStick(w);
			Assert.NotNull(Player.instance.activeVehicle);
			// Mounting removes the lying PogoStick object and hides the player's sprite; from then
			// on the vehicle's position is tracked.
			Assert.Null(GameObject.Find("PogoStick"));
			Assert.False(Player.instance.GetSpriteRenderer().enabled);
			Vector3 from = Ride;
			// A 3-frame tap starts one hop of about 1.5 units left, over within 40 frames, with y
			// unchanged.
			w.Run("axis -1 3 HORIZONTAL", "wait 40");
			Assert.InRange(from.x - Ride.x, 1.45f, 1.55f);
			Assert.Equal(from.y, Ride.y);
			from = Ride;
			Transform sprite = Player.instance.activeVehicle.transform.Find("Sprite");
			// JUMP/ACTION hops in place: the sprite rises above 0.7 and lands back at 0.4 while
			// the vehicle stays put.
			w.Run("press JUMP/ACTION", "wait 10");
			Assert.True(sprite.localPosition.y > 0.7f);
			w.Run("wait 30");
			Assert.Equal(from, Ride);
			Assert.Equal(0.4f, sprite.localPosition.y, 3);
			// INTERACT dismounts: the player reappears 0.55 above where the ride ended, and the
			// pogo stick lies at that spot.
			w.Run("press INTERACT", "wait 5");
			Assert.Null(Player.instance.activeVehicle);
			Assert.True(Player.instance.GetSpriteRenderer().enabled);
			Assert.True((from + new Vector3(0f, 0.55f, 0f) - At).magnitude < 0.001f);
			Assert.True((from - GameObject.Find("PogoStick").transform.position).magnitude < 0.001f);
			Assert.Empty(w.Errors());
		}
	}

	// Input is read only between hops, and a hop stops at a wall.
	[Fact]
	public void ThePogoStickIgnoresInputMidHopAndStopsAtWalls(){
		using (World w = InHouse()){
			OnPogoStick(w);
			Vector3 from = Ride;
			// A hop right starts, and the INTERACT press and the down tap fall inside it and are
			// ignored. He is still riding at the same y, and the hop ends at x 105.85, against the
			// wall.
			w.Run("axis 1 3 HORIZONTAL", "press INTERACT", "axis -1 3 VERTICAL", "wait 40");
			Assert.NotNull(Player.instance.activeVehicle);
			Assert.Equal(from.y, Ride.y);
			Assert.Equal(106f - 0.15f, Ride.x, 3);
			Assert.Empty(w.Errors());
		}
	}
}
