/*
 * Button that saves the game: a click stores the music track positions, plays the selection sound
 * and calls WorldManager.SaveGame(false). Pressing moves the sprite onto its shadow's position.
 * FakeClick runs the same save and holds that pushed look for 0.25 seconds.
 */
using UnityEngine;
using System.Collections;

public class JustSave : Button {
  UI2DSprite theSprite;
  UI2DSprite theShadow;
  UILabel theLabel;

  Vector3 unPressPos;
  Vector3 pressPos;

  void Start () {
    // The sprite is taken from this object whenever any child's name contains "Button". Both the
    // sprite and the shadow must be found, or the position reads below fail.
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
    MusicSelector.instance.SaveTrackPositions();

    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");

    WorldManager.instance.SaveGame(false);

  }

  public override void FakeClick() {
    MusicSelector.instance.SaveTrackPositions();
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");

    WorldManager.instance.SaveGame(false);

    theSprite.transform.localPosition = pressPos;
    StartCoroutine(UnPress());
  }

  IEnumerator UnPress() {
    yield return new WaitForSeconds(0.25f);
    theSprite.transform.localPosition = unPressPos;
  }
}
