using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sits on the UI root. Fades the main HUD (the inventory bar, the current item, the stats) through
/// a panel on "InGameUI/InventoryManager"; the quest list, tips, dialog and screens beside it stay
/// as their own code sets them.
/// </summary>
public class MainUiRoot : MonoBehaviour {

	public static MainUiRoot instance;

	UIPanel inGamePanel;
	Tweener alphaTween;

	void Awake() {
		instance = this;
		inGamePanel = NGUITools.AddMissingComponent<UIPanel>(transform.Find("InGameUI/InventoryManager").gameObject);
	}

	public void SetAlpha(float alpha) {
		if (alphaTween != null)
			alphaTween.Kill();

		inGamePanel.alpha = alpha;
	}

	public void TweenAlpha(float alpha, float duration, Ease ease = Ease.Linear, float delay = 0f) {
		if (alphaTween != null)
			alphaTween.Kill();

		alphaTween = DOTween.To(() => inGamePanel.alpha, x => inGamePanel.alpha = x, alpha, duration).SetEase(ease).SetDelay(delay);
	}
}
