/*
 * A poop pile the player clears with the shovel. With the shovel selected, interacting either
 * starts the "It's A Crappy Job" quest and the dog's minigame or, once the quest is running, loads
 * the pile onto the player as a CarryingPoop effect and destroys it. Only one pile can be carried
 * at a time. The sprite can be drawn above a named object found in OnEnable.
 */
using UnityEngine;

public class DogPoop : NPC 
{
	private SpriteRenderer onTopOf = null;
	public string sitOnTopOfName = null;

	/// <summary>
	/// Looks up the child named Particles; SetSpriteDepth uses its renderer, so Init has to run
	/// first.
	/// </summary>
	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		base.Init(startingRoom, dynamicCreation);
		theParticleSystem = theTransform.Find("Particles").gameObject.GetComponent<ParticleSystem>();
		theParticlesRend = theParticleSystem.gameObject.GetComponent<ParticleSystemRenderer>();
	}

	void OnEnable()
	{
		GameObject sitOnObject = GameObject.Find(sitOnTopOfName);
		if(sitOnObject != null)
		{
			onTopOf = sitOnObject.GetComponent<SpriteRenderer>();
		}
	}

	public override void SetSpriteDepth(int spriteDepth)
	{
		if(onTopOf == null)
		{
			base.SetSpriteDepth(spriteDepth);
		}
		else
		{
			base.SetSpriteDepth(onTopOf.sortingOrder + 1);
		}
		// Particles sort one above the passed depth, even when the sprite itself is lifted above
		// onTopOf.
		theParticlesRend.sortingOrder = spriteDepth + 1;
	}

	public override void InteractWith()
	{
		//pick up poop (yummy)
		base.InteractWith();

		Item selectedItem = InventoryManager.instance.GetCurrentlySelectedItem();
		// Without the shovel selected, only a refusal sound and dialog play; in any quest state
		// other than the two below, the shovel does nothing.
		if(selectedItem != null && selectedItem.GetName().Equals("Shovel"))
		{
			//Check if already carrying poop
			if(Player.instance.HasStatusEffect<CarryingPoop>())
			{
				DialogManager.instance.DisplayDialog("shovelFull", new Actor[1] { Player.instance }, false, null, true);
				return;
			}

			Quest theQuest = QuestManager.instance.GetQuestByName("It's A Crappy Job");
			if(theQuest.CurrState == QuestState.InProgress)
			{
				PickUpPoop();
			}
			else if(theQuest.CurrState == QuestState.NotStarted)
			{
				//Display accept dialog
				ChoiceBox.instance.DisplayChoice("Start cleaning up poop?", new ChoiceBox.ChoiceOption[2] { new ChoiceBox.ChoiceOption("Yes", AcceptPoopQuest), 
                                                                                                            new ChoiceBox.ChoiceOption("No", null) }, 
                                                                            true);
			}
		}
		else
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/Player/CannotPickup", transform.position);
			DialogManager.instance.DisplayDialog("poopNoShovel", new Actor[1] {Player.instance}, false, null, true);
		}
	}

	/// <summary>
	/// Accepting picks this pile up first, then seeds the dog's count, activates the quest and
	/// shifts the camera edge percentages.
	/// </summary>
	void AcceptPoopQuest()
	{
		//Start quest Dog cleans room
		PickUpPoop();
		Dog.instance.StartPoopMiniGame();
		QuestManager.instance.ActivateQuest("It's A Crappy Job");
		GameCamera.instance.edgePercentageTop = 0.5f;
		GameCamera.instance.edgePercentageBottom = 0.125f;
	}

	private void PickUpPoop()
	{
		//Add carrying poop status effect to player
		CarryingPoop newPoop = new CarryingPoop();
		Player.instance.AddStatusEffect(newPoop);
		Player.instance.SetAnimatorBool("GotPoo", true);

		// Unregistered from its room by the room's object name, then destroyed.
		NPCManager.instance.RemoveNPCFromRoom(this, this.currentRoom.name);
		Destroy(gameObject);
	}
}
