using UnityEngine;

/// <summary>
/// One screen of the main menu. MainMenuManager finds it by its GameObject name and shows one
/// screen at a time.
/// </summary>
public class MenuScreen : MonoBehaviour {

	public string ScreenName {
		get { return gameObject.name; }
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
