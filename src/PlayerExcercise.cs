/*
 * Completes the "Morning Excercise" quest objectives in a fixed order, Run, Jump, Defend, Dodge,
 * by watching the Player singleton each frame. Each objective completes only while the quest is
 * InProgress and the one before it is done, and each of the first three shows the tip for the
 * next. Once the quest reads Complete, the tip is removed and this component destroys itself.
 */
using UnityEngine;

public class PlayerExcercise : MonoBehaviour 
{
	float runtimer;
	/// <summary>
	/// Seconds of running needed for the Run objective.
	/// </summary>
	float runDuration = 2.5f;
	int jumpCounter;
	Quest excerciseQuest;
	bool canCount;

	void Start () 
	{
		excerciseQuest = QuestManager.instance.GetQuestByName("Morning Excercise");
	}

	void Update () 
	{
		if (Player.instance.theAnimator.GetBool("Run"))
		{
			// The timer is never reset, so separate short runs add up toward the 2.5 seconds.
			runtimer += Time.deltaTime;

			if (runtimer >= runDuration && !excerciseQuest.IsObjectiveComplete("Run"))
			{
				if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.InProgress)
				{
					QuestManager.instance.CompleteObjective("Morning Excercise","Run");
					PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Press Spacebar to jump");
				}
			}
		}	

		// After a counted press, counting stays blocked until a frame finds the player outside the
		// Jump state.
		if (Player.instance.GetPlayerState() != Player.PlayerState.Jump)
		{
			canCount = true;
		}

		if (canCount)
		{
			// Jump presses only count once Run is complete.
			if (Input.GetButtonDown("JUMP/ACTION") && excerciseQuest.IsObjectiveComplete("Run"))
			{
				canCount = false;
				jumpCounter += 1;

				// The third counted press completes Jump.
				if (jumpCounter >= 3 && !excerciseQuest.IsObjectiveComplete("Jump"))
				{
					if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.InProgress)
					{
						QuestManager.instance.CompleteObjective("Morning Excercise","Jump");
						PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Press F to defend");
					}
				}
			}
		}

		if (Player.instance.GetPlayerState() == Player.PlayerState.Defend && !excerciseQuest.IsObjectiveComplete("Defend") && excerciseQuest.IsObjectiveComplete("Jump"))
		{
			if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.InProgress)
			{
				QuestManager.instance.CompleteObjective("Morning Excercise", "Defend");
				PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Double tap a direction while defending");
			}
		}

		if (Player.instance.GetPlayerState() == Player.PlayerState.Dodge && !excerciseQuest.IsObjectiveComplete("Dodge") && excerciseQuest.IsObjectiveComplete("Defend"))
		{
			if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.InProgress)
			{
				QuestManager.instance.CompleteObjective("Morning Excercise", "Dodge");
			}
		}


		if (QuestManager.instance.GetQuestByName("Morning Excercise").CurrState == QuestState.Complete)
		{
			PlayerTipsList.instance.RemoveOldPlayerTip();
			// Destroy(this) removes only this component, not the player object.
			Destroy(this);
		}
	}
}
