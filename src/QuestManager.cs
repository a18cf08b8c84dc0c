/*
 * Loads each quest definition in the Quests resources folder into a name-keyed bank when
 * constructed, and publishes itself as the static instance that quests and other code use. It
 * routes state changes to individual quests and keeps the HUD quest list in step, adding a quest
 * when it becomes active and removing it on completion. Activating most quests, and completing two
 * particular ones, also stores music track positions, saves the game and shows an autosave tip.
 * Methods other than CompleteQuest and GetQuestByName index the bank directly, so an unknown name
 * throws KeyNotFoundException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestManager
{
	public static QuestManager instance;

	private Dictionary<string, Quest> QuestBank = new Dictionary<string, Quest>();

	public QuestManager()
	{
		// Set before loading, so lookups made during loading or later reach this object;
		// constructing another manager replaces it.
		QuestManager.instance = this;
		this.LoadQuests();
	}

	public Dictionary<string, Quest> GetQuestBank()
	{
		return this.QuestBank;
	}

	private void LoadQuests()
	{
		// Each asset here is cast to TextAsset, so a non-text asset throws InvalidCastException;
		// files that fail to decode are skipped silently.
		UnityEngine.Object[] questFiles = Resources.LoadAll("Quests");
		for (int i = 0; i < questFiles.Length; i++)
		{
			TextAsset questFile = (TextAsset)questFiles[i];
			bool success = false;
			object decoded = easy.JSON.JsonDecode(questFile.text, ref success);
			if (success)
			{
				Hashtable questTable = (Hashtable)decoded;
				string questName = (string)questTable["name"];
				// Obj, Prereq, Exc and FollowUp may be absent: a missing Hashtable key yields
				// null, which the checks below skip.
				ArrayList objectiveList = (ArrayList)questTable["Obj"];
				ArrayList prerequisiteList = (ArrayList)questTable["Prereq"];
				ArrayList exclusiveList = (ArrayList)questTable["Exc"];
				ArrayList followUpList = (ArrayList)questTable["FollowUp"];
				string questType = "basic";
				if (questTable.ContainsKey("type"))
				{
					questType = (string)questTable["type"];
				}
				string completedDialog = string.Empty;
				if (questTable.ContainsKey("CompletedDialog"))
				{
					completedDialog = (string)questTable["CompletedDialog"];
				}
				Quest quest = new Quest(questName, questType, completedDialog);
				if (objectiveList != null)
				{
					for (int j = 0; j < objectiveList.Count; j++)
					{
						Hashtable objectiveTable = (Hashtable)objectiveList[j];
						string objectiveType = "basic";
						if (objectiveTable.ContainsKey("type"))
						{
							objectiveType = (string)objectiveTable["type"];
						}
						QuestObjective objective = new QuestObjective((string)objectiveTable["tag"], (string)objectiveTable["text"], objectiveType);
						// Item name and required count are kept as strings; the count is only
						// parsed when Quest.CheckDynamicObjectives runs.
						if (objectiveType.Equals("dynamicCheck"))
						{
							string itemName = (string)objectiveTable["itemName"];
							string itemCount = (string)objectiveTable["itemCount"];
							objective.extraInfo.Add("itemName", itemName);
							objective.extraInfo.Add("itemCount", itemCount);
						}
						quest.AddObjective(objective);
					}
				}
				if (prerequisiteList != null)
				{
					for (int j = 0; j < prerequisiteList.Count; j++)
					{
						quest.AddQuestsToPrerequisiteList(new string[] { (string)prerequisiteList[j] });
					}
				}
				if (exclusiveList != null)
				{
					for (int j = 0; j < exclusiveList.Count; j++)
					{
						quest.AddQuestsToMutuallyExclusiveList(new string[] { (string)exclusiveList[j] });
					}
				}
				if (followUpList != null)
				{
					for (int j = 0; j < followUpList.Count; j++)
					{
						quest.AddQuestsToFollowUpList(new string[] { (string)followUpList[j] });
					}
				}
				// Dictionary.Add throws on a repeated quest name, which stops loading the
				// remaining files.
				this.QuestBank.Add(questName, quest);
			}
		}
	}

	public void CompleteQuest(string questName)
	{
		// Skips unknown names and quests not in progress (not started, blocked or already
		// completed), which Quest.CompleteQuest leaves as they are, so they add no stats or saves.
		if (this.QuestBank.ContainsKey(questName) && this.QuestBank[questName].CurrState == QuestState.InProgress)
		{
			// These four quests complete without adding to the done-quest stat.
			if (questName != "Save Yourself" && questName != "Playing God" && questName != "It's A Crappy Job" && questName != "Stumbin' Up The Stairs")
			{
				PersistantStatsManager.instance.AddQuestDone(1);
			}
			this.QuestBank[questName].CompleteQuest();
			HudQuestList.instance.RemoveQuestFromList(questName);
			// Only these two completions save the game here.
			if (questName == "It's A Crappy Job" || questName == "Stumbin' Up The Stairs")
			{
				MusicSelector.instance.SaveTrackPositions();
				WorldManager.instance.SaveGame(false);
				AutosaveList.instance.AddAutosaveTip("Saving Game...");
			}
		}
	}

	/// <summary>
	/// Unknown names give null rather than throwing.
	/// </summary>
	public Quest GetQuestByName(string questName)
	{
		if (this.QuestBank.ContainsKey(questName))
		{
			return this.QuestBank[questName];
		}
		return null;
	}

	public void LogActiveQuests()
	{
	}

	/// <summary>
	/// Returns an empty list; no quest states are gathered here.
	/// </summary>
	public List<QuestData> GetQuestData()
	{
		return new List<QuestData>();
	}

	public void SetQuestState(string name, QuestState newState)
	{
		this.QuestBank[name].SetQuestState(newState);
		// Listed only while still in progress: items already held may have completed it above.
		if (this.QuestBank[name].CurrState == QuestState.InProgress)
		{
			HudQuestList.instance.AddQuestToList(name, this.QuestBank[name].QuestType);
		}
	}

	/// <summary>
	/// Saves after each activation except these four; the save comes after the quest is in progress
	/// and its dynamic objectives have been checked.
	/// </summary>
	public void ActivateQuest(string name)
	{
		this.SetQuestState(name, QuestState.InProgress);
		if (name != "Save Yourself" && name != "Wake Up" && name != "It's A Crappy Job" && name != "Into The Breach")
		{
			MusicSelector.instance.SaveTrackPositions();
			WorldManager.instance.SaveGame(false);
			AutosaveList.instance.AddAutosaveTip("Saving Game...");
		}
	}

	public void CompleteObjective(string questName, string objTag)
	{
		this.QuestBank[questName].CompleteObjective(objTag);
	}

	public void UnCompleteObjective(string questName, string objTag)
	{
		this.QuestBank[questName].UnCompleteObjective(objTag);
	}

	/// <summary>
	/// Only in-progress quests are rechecked.
	/// </summary>
	public void CheckDynamicObjectives()
	{
		foreach (KeyValuePair<string, Quest> entry in this.QuestBank)
		{
			if (entry.Value.CurrState == QuestState.InProgress)
			{
				entry.Value.CheckDynamicObjectives();
			}
		}
	}
}
