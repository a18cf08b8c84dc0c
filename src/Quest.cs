/*
 * Holds one quest's state, its objectives and the names of related quests, and moves it between
 * states. Objectives are completed or undone by tag while a running count is kept; when the count
 * reaches the objective total, the quest asks QuestManager to complete it, which calls back into
 * CompleteQuest. Completing an in-progress quest sets every mutually exclusive quest to
 * CannotComplete, activates each follow-up through QuestManager and shows the completion dialog if
 * there is one. Dynamic objectives compare inventory holdings with a required count and are
 * rechecked whenever the quest enters InProgress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Quest
{
	public Quest(string theName, string theType, string theCompletedDialog)
	{
		this.name = theName;
		this.questType = theType;
		this.completedDialog = theCompletedDialog;
	}

	public QuestState CurrState
	{
		get
		{
			return this.currState;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
	}

	public string QuestType
	{
		get
		{
			return this.questType;
		}
	}

	public List<string> PreRequisiteQuests
	{
		get
		{
			return this.prerequisiteQuests;
		}
	}

	public QuestState GetCurrentState()
	{
		return this.currState;
	}

	/// <summary>
	/// Adds each name once, skipping names already listed and repeats within the arguments.
	/// </summary>
	public void AddQuestsToPrerequisiteList(params string[] toAdd)
	{
		for (int i = 0; i < toAdd.Length; i++)
		{
			if (!this.prerequisiteQuests.Contains(toAdd[i]))
			{
				this.prerequisiteQuests.Add(toAdd[i]);
			}
		}
	}

	public void AddQuestsToMutuallyExclusiveList(params string[] toAdd)
	{
		for (int i = 0; i < toAdd.Length; i++)
		{
			if (!this.mutuallyExclusiveQuests.Contains(toAdd[i]))
			{
				this.mutuallyExclusiveQuests.Add(toAdd[i]);
			}
		}
	}

	public void AddQuestsToFollowUpList(params string[] toAdd)
	{
		for (int i = 0; i < toAdd.Length; i++)
		{
			if (!this.followUpQuests.Contains(toAdd[i]))
			{
				this.followUpQuests.Add(toAdd[i]);
			}
		}
	}

	/// <summary>
	/// Acts only on an in-progress quest, so a second call, or a call on a blocked quest, does
	/// nothing.
	/// </summary>
	public void CompleteQuest()
	{
		if (this.currState == QuestState.InProgress)
		{
			this.currState = QuestState.Complete;
			for (int i = 0; i < this.mutuallyExclusiveQuests.Count; i++)
			{
				// Each listed quest is set to CannotComplete whatever its current state, even one
				// already complete.
				QuestManager.instance.GetQuestByName(this.mutuallyExclusiveQuests[i]).MutuallyExclusiveQuestHasBeenCompleted(this.name);
			}
			for (int j = 0; j < this.followUpQuests.Count; j++)
			{
				QuestManager.instance.ActivateQuest(this.followUpQuests[j]);
			}
			if (this.completedDialog != string.Empty)
			{
				Player.instance.QuestFollowUpMessage(this.completedDialog);
			}
		}
	}

	/// <summary>
	/// The completed quest's name is not read; any call blocks this quest.
	/// </summary>
	public void MutuallyExclusiveQuestHasBeenCompleted(string completedQuestId)
	{
		this.currState = QuestState.CannotComplete;
	}

	public void SetQuestState(QuestState newState)
	{
		this.currState = newState;
		if (this.currState == QuestState.InProgress)
		{
			this.CheckDynamicObjectives();
		}
	}

	/// <summary>
	/// A completed dynamicCheck objective is undone when holdings drop below itemCount, and an open
	/// one completes when they reach it. With itemCount "3", holding 3 completes it and dropping to
	/// 2 undoes it.
	/// </summary>
	public void CheckDynamicObjectives()
	{
		for (int i = 0; i < this.objectives.Count; i++)
		{
			if (this.objectives[i].type.Equals("dynamicCheck"))
			{
				if (this.objectives[i].isComplete)
				{
					// Both extraInfo keys must exist and itemCount must be integer text, or the
					// lookup or int.Parse throws.
					if (InventoryManager.instance.CheckHowManyHolding(this.objectives[i].extraInfo["itemName"]) < int.Parse(this.objectives[i].extraInfo["itemCount"]))
					{
						this.UnCompleteObjective(this.objectives[i].tag);
					}
				}
				else if (InventoryManager.instance.CheckHowManyHolding(this.objectives[i].extraInfo["itemName"]) >= int.Parse(this.objectives[i].extraInfo["itemCount"]))
				{
					this.CompleteObjective(this.objectives[i].tag);
				}
			}
		}
	}

	public void AddObjective(QuestObjective newObjective)
	{
		this.objectives.Add(newObjective);
	}

	public List<QuestObjective> GetObjectives()
	{
		return this.objectives;
	}

	/// <summary>
	/// Marks only the first open objective with this tag. The total check runs even when nothing
	/// changed, so a quest with no objectives, or with all done, asks to complete again, which
	/// QuestManager ignores unless the quest is in progress.
	/// </summary>
	public virtual void CompleteObjective(string objTag)
	{
		for (int i = 0; i < this.objectives.Count; i++)
		{
			if (this.objectives[i].tag.Equals(objTag) && !this.objectives[i].isComplete)
			{
				HudQuestList.instance.CompleteObjctive(this.name, objTag);
				this.objectives[i].isComplete = true;
				this.completedObjectives++;
				break;
			}
		}
		if (this.completedObjectives >= this.objectives.Count)
		{
			QuestManager.instance.CompleteQuest(this.name);
		}
	}

	public virtual bool IsObjectiveComplete(string objTag)
	{
		for (int i = 0; i < this.objectives.Count; i++)
		{
			if (this.objectives[i].tag.Equals(objTag))
			{
				return this.objectives[i].isComplete;
			}
		}
		return false;
	}

	/// <summary>
	/// Lowers the count and updates the HUD but never reopens a quest that has already completed.
	/// </summary>
	public virtual void UnCompleteObjective(string objTag)
	{
		for (int i = 0; i < this.objectives.Count; i++)
		{
			if (this.objectives[i].tag.Equals(objTag) && this.objectives[i].isComplete)
			{
				HudQuestList.instance.UnCompleteObjective(this.name, objTag);
				this.objectives[i].isComplete = false;
				this.completedObjectives--;
				break;
			}
		}
	}

	protected QuestState currState;

	protected string name;

	/// <summary>
	/// Number of objectives with isComplete set, kept in step by CompleteObjective and
	/// UnCompleteObjective.
	/// </summary>
	protected int completedObjectives;

	protected List<string> followUpQuests = new List<string>();

	protected List<string> prerequisiteQuests = new List<string>();

	protected List<string> mutuallyExclusiveQuests = new List<string>();

	protected string completedDialog = string.Empty;

	protected List<QuestObjective> objectives = new List<QuestObjective>();

	protected string questType = "basic";
}
