/*
 * Button that confirms leaving play: it stops the music tracks, plays the selection sound, saves
 * with WorldManager.SaveGame(false) and loads the "Main" scene, on a click or through FakeClick.
 * Start finds the sprite and shadow among its parent's children, and OnPress moves the sprite onto
 * the shadow's position while it is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YesButton : Button {
  UI2DSprite theSprite;
  UI2DSprite theShadow;
  UILabel theLabel;

  Vector3 unPressPos;
  Vector3 pressPos;

  void Start () {
    foreach(Transform t in transform.parent.gameObject.GetComponentsInChildren<Transform>()) {
      if (t.name.Contains("Button")) {
        theSprite = transform.GetComponent<UI2DSprite>();
      }
      if (t.name == "shadow") {
        theShadow = t.GetComponent<UI2DSprite>();
      } else if (t.name == "label") {
        theLabel = t.GetComponent<UILabel>();
      }
    }

    unPressPos = theSprite.transform.localPosition;
    pressPos = theShadow.transform.localPosition;
  }

  void OnPress(bool isPressed) {
    if (isPressed) {
      theSprite.transform.localPosition = pressPos;
    } else {
      theSprite.transform.localPosition = unPressPos;
    }
  }

  void OnClick() {
    MusicSelector.instance.StopTracks();
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
    // These are the same steps as ReturnWithoutSave, plus this save before the scene load.
    WorldManager.instance.SaveGame(false);
    SceneManager.LoadScene("Main");
  }

  public override void FakeClick() {
    MusicSelector.instance.StopTracks();
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
    WorldManager.instance.SaveGame(false);
    SceneManager.LoadScene("Main");
  }
}
