using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sits on the UI root. Fades the whole in-game HUD through the panel on its "InGameUI" child,
/// whose alpha multiplies into every widget and panel below it.
/// </summary>
public class MainUiRoot : MonoBehaviour {

	public static MainUiRoot instance;

	UIPanel inGamePanel;
	Tweener alphaTween;

	void Awake() {
		instance = this;
		inGamePanel = NGUITools.AddMissingComponent<UIPanel>(transform.Find("InGameUI").gameObject);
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
