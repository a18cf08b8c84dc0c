using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the main menu screens (its MenuScreen children, keyed by GameObject name) and shows one
/// at a time. At Start, once every Awake has run, it brings up what nothing else starts: the
/// in-game UI, the game over screens, the saved death count, and the title screen.
/// </summary>
public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager instance;

	Dictionary<string, MenuScreen> screens = new Dictionary<string, MenuScreen>();
	MenuScreen activeScreen;

	void Awake() {
		instance = this;

		MenuScreen[] found = GetComponentsInChildren<MenuScreen>(true);
		for (int i = 0; i < found.Length; i++) {
			screens[found[i].ScreenName] = found[i];
		}
	}

	void Start() {
		FindObjectOfType<InGameUI>().Init();
		FindObjectOfType<GameOverScreenManager>().Init();

		// A new game rewrites the death file with the count held in memory, so the count is read
		// back here first.
		LoadDeathCount();

		SwitchToScreen("TitleScreen");
		MainUiCamera.instance.ScreenFadeIn(1f);
		MusicSelector.instance.PlayTrack(1, false);
	}

	void LoadDeathCount() {
		string path = Application.persistentDataPath + "/MSVdeathData.dat";
		if (File.Exists(path)) {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveBinder();
			using (FileStream file = File.Open(path, FileMode.Open)) {
				DeathData deathData = (DeathData)bf.Deserialize(file);
				PersistantStatsManager.instance.theStats.numberOfDeaths = deathData.numberOfDeaths;
			}
		}
	}

	void Update() {
		// Escape leaves any other menu screen for the title, as it closes the in-game screens.
		if (activeScreen != null && activeScreen.ScreenName != "TitleScreen" && Input.GetKeyDown(KeyCode.Escape)) {
			if (activeScreen is Credits) {
				Credits.instance.EndCredits();
			} else {
				SwitchToScreen("TitleScreen");
			}
			FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
		}
	}

	public void SwitchToScreen(string screenName) {
		MenuScreen next = screens[screenName];
		foreach (MenuScreen screen in screens.Values) {
			if (screen != next) {
				screen.Hide();
			}
		}
		next.Show();
		activeScreen = next;

		if (next is Credits) {
			((Credits)next).StartCredits();
		}
	}

	public void DisableMenus() {
		foreach (MenuScreen screen in screens.Values) {
			screen.Hide();
		}
		activeScreen = null;
	}
}
