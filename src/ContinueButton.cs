using UnityEngine;

/// <summary>
/// Title screen button that continues the saved game. LoadGame does not hide the menus itself,
/// and it starts a new game when there is no save. FakeClick does the same as a click.
/// </summary>
public class ContinueButton : Button {
	void OnClick () {
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
		MainMenuManager.instance.DisableMenus();
		GamePanel.instance.LoadGame();
	}

	public override void FakeClick() {
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
		MainMenuManager.instance.DisableMenus();
		GamePanel.instance.LoadGame();
	}
}
