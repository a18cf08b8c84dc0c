/*
 * Button that switches the main menu to the "Controls" screen and plays the selection sound, on a
 * click or through FakeClick.
 */
using UnityEngine;

public class PlayControls : Button {
  void OnClick () {
    MainMenuManager.instance.SwitchToScreen("Controls");
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
  }

  public override void FakeClick() {
    MainMenuManager.instance.SwitchToScreen("Controls");
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
  }
}
