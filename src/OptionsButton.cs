/*
 * Button that opens the options page of the status screen, on a click or through FakeClick. Start
 * finds the sprite and shadow among its parent's children, and OnPress swaps the sprite between
 * its rest position and the shadow's position.
 */
using UnityEngine;

public class OptionsButton : Button {
  UI2DSprite theSprite;
  UI2DSprite theShadow;
  UILabel theLabel;

  Vector3 unPressPos;
  Vector3 pressPos;

  void Start () {
    foreach(Transform t in transform.parent.gameObject.GetComponentsInChildren<Transform>()) {
      // The sprite always comes from this object, and is taken whenever any child's name contains
      // "Button".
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
    StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_OPTIONS);
  }

  public override void FakeClick() {
    StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_OPTIONS);
  }
}
