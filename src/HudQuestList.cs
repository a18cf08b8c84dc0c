/*
 * Keeps the ordered list of HUD quests and stacks them from top to bottom. Adding or removing a
 * quest rebuilds the whole layout, placing each quest at the running total of the heights above
 * it. Completion calls are routed by quest name to the first match.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/*	
	HUD Quest list code
 */
 
public class HudQuestList : MonoBehaviour 
{
	#region VARIABLES
	
	public static HudQuestList instance;
	
	protected UIPanel thePanel;
	#endregion
	
	private List<HudQuest>	questList = new List<HudQuest>();
	
	#region INITIALISATION
	
	public void Init()
	{
		instance = this;
		
		thePanel = gameObject.GetComponent<UIPanel>();
	}
	#endregion
	
	#region PUBLIC METHODS
	public void FadeInQuestInfo()
	{
		DOTween.To(()=> thePanel.alpha, x=> thePanel.alpha = x, 1f, 2f).SetEase(Ease.InOutSine);
	}
	
	public void SetAlpha(float newAlpha)
	{
		thePanel.alpha = newAlpha;
	}
	
	public void AddQuestToList(string toAdd, string type)
	{
		GameObject newQuestGO = new GameObject(toAdd);
		newQuestGO.layer = gameObject.layer;
		newQuestGO.transform.parent = transform;
		newQuestGO.transform.localScale = Vector3.one;
		
		HudQuest	newQuest = null;
		
		// Only the exact type string "or" picks the two-objective layout; any other value gets the
		// default quest.
		if (type.Equals("or"))
		{
			newQuest = newQuestGO.AddComponent<HudOrQuest>();
			newQuest.Init(toAdd);	
		}
		else
		{
			newQuest = newQuestGO.AddComponent<HudQuest>();
			newQuest.Init(toAdd);	
		}
		
		questList.Add(newQuest);
		
		PositionQuests();
	}
	
	public void RemoveQuestFromList(string toRemove)
	{
		for (int c = 0; c < questList.Count; c++)
		{
			if (questList[c].Name.Equals(toRemove))
			{
				Destroy(questList[c].gameObject);
				// The loop stops after the first match, so only one quest with that name is
				// removed.
				questList.RemoveAt(c);
				break;
			}
		}
		
		PositionQuests();
	}
	
	private void PositionQuests()
	{
		// For example, quests 30 and 42 high are placed at y 0 and -30, and a third quest would go
		// to -72.
		float currentY = 0;
		for (int c = 0; c < questList.Count; c++)
		{
			questList[c].SetPosition(new Vector3(0, currentY, 0));
			currentY -= questList[c].GetViewHeight();
		}
	}
	
	public void CompleteObjctive(string questName, string objectiveTag)
	{
		for (int c = 0; c < questList.Count; c++)
		{
			if (questList[c].Name.Equals(questName))
			{
				questList[c].CompleteObjective(objectiveTag);
				break;
			}
		}
	}
	
	public void UnCompleteObjective(string questName, string objectiveTag)
	{
		for (int c = 0; c < questList.Count; c++)
		{
			if (questList[c].Name.Equals(questName))
			{
				questList[c].UnCompleteObjective(objectiveTag);
				break;
			}
		}
	}
	#endregion
}
