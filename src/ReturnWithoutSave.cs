/*
 * Button that leaves play without saving: it stops the music tracks, plays the selection sound and
 * loads the "Main" scene, on a click or through FakeClick. Start and OnPress give it a pushed-in
 * look by moving the sprite onto its shadow's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnWithoutSave : Button {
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
    // Tracks are stopped before the scene load. Unlike YesButton, there is no SaveGame call here.
    MusicSelector.instance.StopTracks();
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
    SceneManager.LoadScene("Main");
  }

  public override void FakeClick() {
    MusicSelector.instance.StopTracks();
    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected");
    SceneManager.LoadScene("Main");
  }
}
