using UnityEngine;
using DG.Tweening;

/// <summary>
/// The UI camera. It fades the screen through its child "BlackSprite" and hands the audio
/// listener over to the player when the game starts.
/// </summary>
public class MainUiCamera : MonoBehaviour {

	public static MainUiCamera instance;

	Camera theCamera;
	SpriteRenderer blackSprite;
	Tweener fadeTween;

	void Awake() {
		instance = this;
		theCamera = GetComponent<Camera>();
		blackSprite = transform.Find("BlackSprite").GetComponent<SpriteRenderer>();
	}

	public Camera GetCamera() {
		return theCamera;
	}

	/// <summary>
	/// Starts black and clears over fadeTime.
	/// </summary>
	public void ScreenFadeIn(float fadeTime) {
		if (fadeTween != null)
			fadeTween.Kill();

		blackSprite.color = new Color(0f, 0f, 0f, 1f);
		fadeTween = blackSprite.DOFade(0f, fadeTime).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Starts clear and goes black over fadeTime; callers wait that long before switching scenes.
	/// </summary>
	public void ScreenFadeOut(float fadeTime) {
		if (fadeTween != null)
			fadeTween.Kill();

		blackSprite.color = new Color(0f, 0f, 0f, 0f);
		fadeTween = blackSprite.DOFade(1f, fadeTime).SetEase(Ease.InOutSine);
	}

	/// <summary>
	/// The player carries its own listener in the world, so the UI camera's one goes quiet.
	/// </summary>
	public void UICamListenerOFF() {
		AudioListener listener = GetComponent<AudioListener>();
		if (listener != null)
			listener.enabled = false;
	}
}
