/*
 * Quest-gated behaviours for specific objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class BBQ : DragableFurniture
{
	public override bool CanDrag()
	{
		// The BBQ becomes fixed in place once Secure The House is complete.
		if(QuestManager.instance.GetQuestByName("Secure The House").CurrState == QuestState.Complete)
		{
			return false;
		}
		return true;
	}
}

public class BackdoorTrigger : BarricadeTrigger
{
	public override void SetObjective(bool newState)
	{
		base.SetObjective(newState);
		// The Inactive check means the completion dialog stops appearing once Into The Breach has
		// been activated.
		if(QuestManager.instance.GetQuestByName(AssociatedQuest).CurrState == QuestState.Complete && QuestManager.instance.GetQuestByName("Into The Breach").CurrState == QuestState.Inactive)
		{
			DialogManager.instance.DisplayDialog("barricadeComplete", new Actor[] { Player.instance }, false, GiveNextQuest, true);
		}
	}

	void GiveNextQuest()
	{
		// The player is held in the animation state until the coroutine below returns them to
		// Idle.
		Player.instance.SetPlayerState(Player.PlayerState.InAnimation);
		BackyardSquirrel.instance.ActivateSquirrel();
		BackyardSquirrel2.instance.ActivateSquirrel();
		BackyardSquirrel3.instance.ActivateSquirrel();
		QuestManager.instance.ActivateQuest("Into The Breach");
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine("SaveAfterSquirrelsAni");
	}

	IEnumerator SaveAfterSquirrelsAni()
	{
		// After 0.9 seconds, music positions and the game are saved, the save tip is shown, and
		// control returns to the player.
		yield return new WaitForSeconds(0.9f);
			MusicSelector.instance.SaveTrackPositions ();
			WorldManager.instance.SaveGame (false);
			AutosaveList.instance.AddAutosaveTip ("Saving Game...");
		Player.instance.SetPlayerState(Player.PlayerState.Idle);
	}
}
