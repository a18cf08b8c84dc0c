/*
 * Lets the player empty carried poop into the bin when they interact with it. Each dump clears the
 * carry effect and its animation flag. Once the dog's remaining poop count reaches zero, it ends
 * the clean-up quest after a delay and marks the related house-chores objective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompostBin : DragableFurniture
{
	public override void InteractWith()
	{
		base.InteractWith();
		// Interacting without the CarryingPoop effect does nothing beyond the base drag behaviour.
		if (Player.instance.HasStatusEffect<CarryingPoop>())
		{
			Player.instance.RemoveStatusEffects<CarryingPoop>();
			Player.instance.theAnimator.SetTrigger("DumpingInteract");
			FMODUnity.RuntimeManager.PlayOneShot("event:/Player/DumpPoo", this.transform.position);
			Player.instance.SetAnimatorBool("GotPoo", false);
			// RemovePoop's returned count decides completion: a result of zero or less means the
			// last pile has been dumped.
			if (Dog.instance.RemovePoop() <= 0)
			{
				StartCoroutine(DelayCompleteQuest());
				MiniGameInfoList.instance.RemoveOldMiniGameInfo(1f);
				// The objective is only marked while that quest is in progress, so dumping earlier
				// or after it is finished does not touch it.
				if (QuestManager.instance.GetQuestByName("Helping Out Around The House").CurrState == QuestState.InProgress)
				{
						QuestManager.instance.CompleteObjective("Helping Out Around The House", "CleanUpPoop");
				}
			}
		}
	}

	IEnumerator DelayCompleteQuest()
	{
		// The quest completes 1.5 seconds after the final dump.
		yield return new WaitForSeconds(1.5f);
		QuestManager.instance.CompleteQuest("It's A Crappy Job");
	}
}
