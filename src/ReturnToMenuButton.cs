/*
 * Button that opens the quit prompt page of the status screen, on a click or through FakeClick; it
 * plays no sound and does not save. Start finds the sprite and shadow among its parent's children,
 * and OnPress moves the sprite onto the shadow's position while it is held.
 */
using UnityEngine;

public class ReturnToMenuButton : Button {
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

    // Both lookups in the loop must succeed, or these reads fail.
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
    StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_QUIT);
  }

  public override void FakeClick() {
    StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_QUIT);
  }
}
