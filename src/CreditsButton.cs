using UnityEngine;

/// <summary>
/// Title screen button that switches to the credits screen, which starts them rolling. FakeClick
/// does the same as a click.
/// </summary>
public class CreditsButton : Button {
	void OnClick () {
		MainMenuManager.instance.SwitchToScreen(Credits.instance.ScreenName);
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
	}

	public override void FakeClick() {
		MainMenuManager.instance.SwitchToScreen(Credits.instance.ScreenName);
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
	}
}
