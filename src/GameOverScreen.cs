/*
 * Base game-over screen that puts its panel at the depth the manager passes in.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
	protected UIPanel thePanel;
	
	public virtual void Display(int panelDepth)
	{
		thePanel = gameObject.GetComponent<UIPanel>();
		thePanel.depth = panelDepth;
	}
}
