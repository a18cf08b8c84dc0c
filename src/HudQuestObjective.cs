/*
 * One objective row in a HUD quest: a white shadowed label with a small checkmark sprite to its
 * left. Complete greys the label and shows the checkmark; UnComplete restores white and hides it.
 */
using UnityEngine;

/*	
	Function that displays objectives within a HUD quest.
 */

public class HudQuestObjective : MonoBehaviour 
{
	#region VARIABLES
	/// <summary>
	/// Matched against objective tags by the owning HudQuest.
	/// </summary>
	protected string			tag;
	public string Tag { get { return tag; } }
	
	protected UILabel			theLabel;
	
	protected UISprite			completedSprite;
	
	/// <summary>
	/// Row height is the label's height only; the 8-unit checkmark does not count.
	/// </summary>
	public float Height { get { return theLabel.height; } }
	
	#endregion
	
	#region INITIALISATION

	public virtual void Init(string theTag, string theText, bool isComplete)
	{
		tag = theTag;
		
		theLabel = NGUITools.AddChild<UILabel>(gameObject);
        theLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        theLabel.pivot = UIWidget.Pivot.TopLeft;
        theLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        theLabel.width = 125;
        theLabel.fontSize = 10;
        theLabel.effectStyle = UILabel.Effect.Shadow;
        theLabel.effectColor = new Color(0f, 0f, 0f, 0.5f);
        theLabel.effectDistance = new Vector2(0.5f, 0.5f);
        theLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        theLabel.transform.localPosition = Vector3.zero;  

		theLabel.text = theText;
		
		completedSprite = NGUITools.AddChild<UISprite>(gameObject);
        completedSprite.atlas = VisualBank.instance.mainAtlas;
        completedSprite.spriteName = "checkmark";
        completedSprite.width = 8;
        completedSprite.height = 8;
        // Sits to the left of the label's top-left pivot.
        completedSprite.transform.localPosition = new Vector3(-4, -7, 0);
        
        // The initial state follows isComplete; when it is true, Complete also greys the text.
        completedSprite.enabled = isComplete;
        if (isComplete)
        {
            Complete();
        }  
	}
	#endregion
	
	#region PUBLIC METHODS
	public virtual void Complete()
	{
		theLabel.color = new Color(0.5f, 0.5f, 0.5f);
		completedSprite.enabled = true;
	}
	
	public virtual void UnComplete()
	{
		theLabel.color = new Color(1f,1f,1f);
		completedSprite.enabled = false;
	}
	#endregion
}
