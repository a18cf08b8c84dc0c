/*
 * Game-over screen that fades its panel in over half a second, ignoring time scale.
 */
using UnityEngine;
using DG.Tweening;

public class SquirrelGameOverScreen : GameOverScreen
{
	public override void Display(int panelDepth)
	{
		base.Display(panelDepth);
		
		thePanel.alpha = 0f;
		
		DOTween.To(()=> thePanel.alpha, x=> thePanel.alpha = x, 1f, 0.5f).SetUpdate(true).SetEase(Ease.Linear);
	}
}
