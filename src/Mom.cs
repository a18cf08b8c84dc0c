/*
 * Runs a wandering character whose interaction picks a single dialog or choice by checking quest
 * states in a fixed order. Accepting help activates the housework quest and completes at once any
 * objectives already met elsewhere. Giving her a flower removes it from the inventory, swaps her
 * animator and starts her wandering. hasFlower is the state saved in MomLoadPackage, and it drives
 * wandering after loads and room wake-ups. While holding the flower, she turns dynamic on touching
 * the player so she can be pushed, then returns to kinematic and resumes wandering.
 */
using UnityEngine;

public class Mom : RandomWanderNPC
{
	/// <summary>
	/// Set in Init, so it refers to the most recently initialized instance.
	/// </summary>
	public static Mom instance;

	public RuntimeAnimatorController defaultController;
	public RuntimeAnimatorController flowerController;
	
	private bool hasFlower = false;

	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		instance = this;

		base.Init(startingRoom, dynamicCreation);
		
		// She is kinematic by default, so collisions do not push her; only the flower collision
		// handlers below switch her to dynamic.
		theRigidBody.bodyType = RigidbodyType2D.Kinematic;
		
		speed = 1.0f;
		// A placed, not dynamically created, instance gets a wander radius of 1 and its tether
		// shifted by (0.5, -1.5); dynamically created ones keep their tether unshifted.
		if(!dynamicCreation)//special case, centers mom with her tether point
		{
			wanderRadius = 1.0f;
			tetherPoint = tetherPoint + new Vector3(0.5f, -1.5f, 0.0f);
		}
	}

	public override void RoomAwake()
	{
		// After the base wake-up, wandering is restarted only if she holds the flower; otherwise
		// nothing extra happens here.
		base.RoomAwake();

		//continue wandering from load package if mom is doing her flower wander
		if(hasFlower)
			StartNewWander();
	}
	public override void InteractWith()
	{
		base.InteractWith();
		
		// The branches are tested in order and only the first match runs, so the warning and
		// goodbye quests take priority over every housework quest state.
		if(QuestManager.instance.GetQuestByName("Warn Mom").CurrState == QuestState.InProgress) //warn quest
		{
			PauseWander();
			DialogManager.instance.DisplayDialog("warningMom", new Actor[] {this, Player.instance}, false, new DialogManager.DialogCallBack(WarnComplete), true);
		}
		else if(QuestManager.instance.GetQuestByName("Saying My Goodbyes").CurrState == QuestState.InProgress) //mom goodbye quest objective
		{
			PauseWander();
			DialogManager.instance.DisplayDialog("momBye", new Actor[] {Player.instance, this}, false, new DialogManager.DialogCallBack(SaidGoodBye), true);
		}
		else if(QuestManager.instance.GetQuestByName("Helping Out Around The House").CurrState == QuestState.Inactive)//dialog to get flower quest
		{
			// Unlike the other dialog branches, this one does not pause wandering, and its dialog
			// ends by offering the help choice.
			DialogManager.instance.DisplayDialog("momHelpOut", new Actor[] {this}, false, new DialogManager.DialogCallBack(OfferHelpChoice), false);
		}
		else if(QuestManager.instance.GetQuestByName("Helping Out Around The House").CurrState == QuestState.InProgress && hasFlower)//dialog to get piece
		{
			PauseWander();
			DialogManager.instance.DisplayDialog("momThanks", new Actor[] {this}, false, new DialogManager.DialogCallBack(ArrivedAtDestination), true);
		}
		else if(QuestManager.instance.GetQuestByName("Helping Out Around The House").CurrState == QuestState.InProgress && !hasFlower && InventoryManager.instance.CheckIfHoldingItem("Flower"))
		{
			// Offered only while the housework quest runs, she has no flower yet and the player
			// holds one; answering No falls back to the dishes dialog.
			ChoiceBox.instance.DisplayChoice("Give Flower to Mom?", new ChoiceBox.ChoiceOption[] {
			                                 new ChoiceBox.ChoiceOption("Yes", new ChoiceBox.ChoiceCallback(GiveFlower)), 
			                                 new ChoiceBox.ChoiceOption("No", new ChoiceBox.ChoiceCallback(NeverEndingDishes))}, false);
		}
		else if(QuestManager.instance.GetQuestByName("Helping Out Around The House").CurrState == QuestState.Complete)
		{
			PauseWander();
			DialogManager.instance.DisplayDialog("momThanksForHelping", new Actor[] {this}, false, new DialogManager.DialogCallBack(ArrivedAtDestination), true);
		}
		else//catch all for other quest states
		{
			NeverEndingDishes();
		}
	}
	private void GiveFlower()
	{
		InventoryManager.instance.RemoveItem("Flower");
		hasFlower = true;

		PersistantStatsManager.instance.AddKarma(2);
		TextMessages.instance.TextAnimation("+2 Karma" + " " + "\"Flower Giver\"");
		// Clears the inventory's flower flag after the flower item itself has been removed.
		InventoryManager.instance.gotFlower = false;
		
		theAnimator.runtimeAnimatorController = flowerController;
		theAnimator.SetBool("Dishes", false);

		QuestManager.instance.CompleteObjective("Helping Out Around The House", "CheerUpMom");

		// Wandering starts only when this dialog finishes, through its callback.
		DialogManager.instance.DisplayDialog("momGiveFlower", new Actor[] { this }, false, new DialogManager.DialogCallBack(StartNewWander), true);
	}
	private void NeverEndingDishes()
	{
		DialogManager.instance.DisplayDialog("neverendingDishes", new Actor[] { this }, false);
	}
	private void OfferHelpChoice()//dialog for offering to help mom, ask y/n
	{
		ChoiceBox.instance.DisplayChoice("Offer to help out?", new ChoiceBox.ChoiceOption[] {
		                                 new ChoiceBox.ChoiceOption("Yes", new ChoiceBox.ChoiceCallback(AcceptHelpQuest)), 
		                                 new ChoiceBox.ChoiceOption("Not Now", new ChoiceBox.ChoiceCallback(DontAccept)),
		                                 new ChoiceBox.ChoiceOption("Never", new ChoiceBox.ChoiceCallback(NeverAccept))}, false);
	}
	private void AcceptHelpQuest()
	{
		DialogManager.instance.DisplayDialog("agreeToHelpMom", new Actor[] {Player.instance, this}, false, new DialogManager.DialogCallBack(GiveHelpQuest), true);
	}
	private void DontAccept() //not now option
	{
		// This option opens no dialog; it only hands control back to the player.
		Player.instance.PlayerControlled = true;
	}
	private void NeverAccept() //NEVER option
	{
		Player.instance.DeathByLaziness("LazyDeathScreen");
	}
	/// <summary>
	/// Right after activation, completes the crib objective if the baby is already in the crib and
	/// the cleanup objective if that other quest is already complete.
	/// </summary>
	private void GiveHelpQuest()
	{
		QuestManager.instance.ActivateQuest("Helping Out Around The House");
		
		if(BabyBro.instance != null && BabyBro.instance.IsInCrib)
		{
			QuestManager.instance.CompleteObjective("Helping Out Around The House", "ComfortBro");
		}
		if(QuestManager.instance.GetQuestByName("It's A Crappy Job").CurrState == QuestState.Complete)
		{
			QuestManager.instance.CompleteObjective("Helping Out Around The House", "CleanUpPoop");
		}
	}
	public override NPCLoadPackage GetLoadPackage()
	{
		return new MomLoadPackage(wanderRadius, tetherPoint.x, tetherPoint.y, minWaitBeforeNextWander, maxWaitBeforeNextWander, hasFlower);
	}
	public override void LoadPackageData(NPCLoadPackage package)
	{
		base.LoadPackageData(package);

		// The package is cast to MomLoadPackage, so it must be one built by GetLoadPackage here.
		hasFlower = (package as MomLoadPackage).hasFlower;

		if(hasFlower)
		{
			theAnimator.runtimeAnimatorController = flowerController;
			theAnimator.SetBool("Dishes", false);

			// Restores the flower animator and wandering that GiveFlower had set before the save.
			StartNewWander();
		}
	}
	private void SaidGoodBye()
	{
		QuestManager.instance.CompleteObjective("Saying My Goodbyes", "GoodbyeToMom");
		ResumeWander();
	}
	private void WarnComplete()
	{
		QuestManager.instance.CompleteQuest("Warn Mom");
		ResumeWander();
	}
	/// <summary>
	/// Compares the GameObject name, so only an object named exactly Player pauses her and switches
	/// her to dynamic.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (hasFlower && collision.gameObject.name == "Player")
		{
			PauseWander();
			theRigidBody.bodyType = RigidbodyType2D.Dynamic;
		}
	}
	void OnCollisionExit2D(Collision2D collision)
	{
		if (hasFlower && collision.gameObject.name == "Player")
		{
			// Velocity is zeroed before returning to kinematic, so no push momentum carries into
			// the resumed wander.
			theRigidBody.velocity = Vector2.zero;
			theRigidBody.bodyType = RigidbodyType2D.Kinematic;
			ResumeWander();
		}
	}

	[System.Serializable]
	public class MomLoadPackage : RandomWanderLoadPackage
	{
		public bool hasFlower;
		
		public MomLoadPackage(float theRadius, float theTetherPointX, float theTetherPointY, float theMinWait, float theMaxWait, bool flowerStatus) : base(theRadius, theTetherPointX, theTetherPointY, theMinWait, theMaxWait)
		{
			hasFlower = flowerStatus;
		}
	}
}
