/*
 * Draws one quest in the HUD as a yellow title label with a row for each objective beneath it.
 * Init looks the quest up by name in QuestManager and builds a HudQuestObjective child for every
 * objective it returns. HudQuestList then calls GetViewHeight and SetPosition to stack quests, and
 * routes objective completion by tag to the matching row. Subclasses override Init, layout and
 * height to change the arrangement.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/*	
	Class to manage all visual aspects of a Quest in the HUD.
 */
 
public class HudQuest : MonoBehaviour 
{
	/// <summary>
	/// Quest name stored by Init; HudQuestList finds quests by comparing against it.
	/// </summary>
	protected string 					name;
	public string Name { get{return name; } }
	
	protected UILabel					questLabel;
	
	protected List<HudQuestObjective>	objectives = new List<HudQuestObjective>();
	
	public virtual void Init(string theName)
	{
		name = theName;
		Quest theQuest = QuestManager.instance.GetQuestByName(name);
		
		List<QuestObjective> allObjectives = theQuest.GetObjectives();
		
		questLabel = NGUITools.AddChild<UILabel>(gameObject);
        questLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        questLabel.pivot = UIWidget.Pivot.TopLeft;
        questLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        questLabel.width = 125;
        questLabel.fontSize = 10;
        questLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        questLabel.text = name;
        questLabel.color = new Color(1f, 1f, 0f);
        questLabel.effectStyle = UILabel.Effect.Shadow;
        questLabel.effectColor = new Color(0f, 0f, 0f, 0.5f);
        questLabel.effectDistance = new Vector2(0.5f, 0.5f);
        questLabel.transform.localPosition = Vector3.zero;
		
		for (int c = 0; c < allObjectives.Count; c++)
		{
			// Each row's GameObject is named after the objective tag, and that tag is what
			// Complete and UnComplete match on.
			GameObject newObjectiveGO = new GameObject(allObjectives[c].tag);
			newObjectiveGO.layer = gameObject.layer;
			newObjectiveGO.transform.parent = transform;
			newObjectiveGO.transform.localScale = Vector3.one;
			HudQuestObjective	newObjective = newObjectiveGO.AddComponent<HudQuestObjective>();
			
			newObjective.Init(allObjectives[c].tag, allObjectives[c].text, allObjectives[c].isComplete);
			
			objectives.Add(newObjective);
		}
	}
	
	public virtual float GetViewHeight()
	{
		float viewHeight = questLabel.height;
		for (int c = 0; c < objectives.Count; c++)
		{
			viewHeight += objectives[c].Height;
		}
		return viewHeight;
	}
	
	public virtual void SetPosition(Vector3 newPosition)
	{
		transform.localPosition = newPosition;
		
		// Rows start below the title and step down by each row's height, indented 10 units.
		float currentY = -questLabel.height;
		for (int c = 0; c < objectives.Count; c++)
		{
			objectives[c].transform.localPosition = new Vector3(10, currentY, 0);		
			currentY -= objectives[c].Height;
		}
	}
	
	public virtual void CompleteObjective(string objectiveTag)
	{
		for (int c = 0; c < objectives.Count; c++)
		{
			// Only the first row with a matching tag is changed; an unknown tag changes nothing.
			if (objectives[c].Tag.Equals(objectiveTag))
			{
				//raises the music intensity once the back door is secured
				if (objectiveTag == "SecureBackDoor")
					MusicSelector.instance.SetIntensity(2, 4.5f);
				
				objectives[c].Complete();
				break;
			}
		}
	}
	
	public virtual void UnCompleteObjective(string objectiveTag)
	{
		for (int c = 0; c < objectives.Count; c++)
		{
			if (objectives[c].Tag.Equals(objectiveTag))
			{
				objectives[c].UnComplete();
				break;
			}
		}
	}
}
