using UnityEngine;

/// <summary>
/// Title screen button that starts a new game. FakeClick does the same as a click.
/// </summary>
public class NewGameButton : Button {
	void OnClick () {
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
		WorldManager.instance.FreshStart();
	}

	public override void FakeClick() {
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
		WorldManager.instance.FreshStart();
	}
}
