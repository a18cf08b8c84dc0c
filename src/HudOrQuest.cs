/*
 * HUD quest variant that draws a yellow Or label between its first two objectives and counts that
 * label in its height.
 */
using UnityEngine;

/*	
	Extended HUD Quest class for quests of type "or", as opposed to type "and".
 */
 
public class HudOrQuest : HudQuest 
{
	protected UILabel 	orLabel;
	
	public override void Init(string theName)
    {
		base.Init(theName);
		
		orLabel = NGUITools.AddChild<UILabel>(gameObject);
        orLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        orLabel.pivot = UIWidget.Pivot.TopLeft;
        orLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        orLabel.width = 125;
        orLabel.fontSize = 10;
		orLabel.text = "Or";
        orLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        orLabel.color = new Color(1f, 1f, 0f);
        orLabel.effectStyle = UILabel.Effect.Shadow;
        orLabel.effectColor = new Color(0f, 0f, 0f, 0.5f);
        orLabel.effectDistance = new Vector2(0.5f, 0.5f);
        orLabel.transform.localPosition = Vector3.zero;
	}
	
	public override void SetPosition(Vector3 newPosition)
    {
        transform.localPosition = newPosition;
        
        // Stacks down from the quest title: first objective at x 10, the Or label indented to 25,
        // second objective at x 10. Only objectives 0 and 1 are placed, so this layout expects at
        // least two. For example, a title 12 high, a first objective 10 high and an Or label 10
        // high give y values of -12, -22 and -32.
        float currentY = -questLabel.height;
        
        objectives[0].transform.localPosition = new Vector3(10, currentY, 0);       
        currentY -= objectives[0].Height;
		
		orLabel.transform.localPosition = new Vector3(25, currentY, 0);       
        currentY -= orLabel.height;
		
        objectives[1].transform.localPosition = new Vector3(10, currentY, 0);
    }
	
	public override float GetViewHeight()
    {
        float viewHeight = questLabel.height;
        for (int c = 0; c < objectives.Count; c++)
        {
            viewHeight += objectives[c].Height;
        }
		
		viewHeight += orLabel.height;
        
        return viewHeight;
    }
}
