/*
 * Shows the dialog text speed as five "banana" sprites, lit up to the current level. Unlike the
 * volume controls, the level runs from 1 to 5. ChangeSpeed clamps the new level, redraws the
 * sprites and sends the matching scroll value to DialogManager. SetBananas only stores, clamps and
 * draws.
 */
using UnityEngine;

public class TextSpeedControls : MonoBehaviour {
  public static TextSpeedControls instance;
  [SerializeField] public int textSpeedValue;

  UI2DSprite [] theBananas = new UI2DSprite[5];
  Color greyColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);

  void Awake () {
    instance = this;
  }

  void Start () {
    foreach (Transform t in gameObject.GetComponentsInChildren<Transform>()) {
      if (t.name == "banana 1") {
        theBananas[0] = t.GetComponent<UI2DSprite>();
      } else if (t.name == "banana 2") {
        theBananas[1] = t.GetComponent<UI2DSprite>();
      } else if (t.name == "banana 3") {
        theBananas[2] = t.GetComponent<UI2DSprite>();
      } else if (t.name == "banana 4") {
        theBananas[3] = t.GetComponent<UI2DSprite>();
      } else if (t.name == "banana 5") {
        theBananas[4] = t.GetComponent<UI2DSprite>();
      }
    }

    // Start only clamps and draws; it does not set the DialogManager scroll speed.
    SetBananas(textSpeedValue);
  }

  public void ChangeSpeed (int amount) {
    textSpeedValue += amount;

    if (textSpeedValue > 5) {
      textSpeedValue = 5;
    } 
    if (textSpeedValue < 1) {
      textSpeedValue = 1;
    }

    for (int i = 0; i < 5; i++) {
      if (i <= textSpeedValue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }

    // A higher level sends a smaller value: 1 sends 0.3, 3 sends 0.1 and 5 sends 0.05. Because the
    // level is clamped first, one case always matches.
    switch (textSpeedValue) {
    case 1:
      {
        DialogManager.instance.SetTextScrollSpeed(0.3f);
      } break;
    case 2:
      {
        DialogManager.instance.SetTextScrollSpeed(0.2f);
      } break;
    case 3:
      {
        DialogManager.instance.SetTextScrollSpeed(0.1f);
      } break;
    case 4:
      {
        DialogManager.instance.SetTextScrollSpeed(0.075f);
      } break;
    case 5:
      {
        DialogManager.instance.SetTextScrollSpeed(0.05f);
      } break;
    }
  }

  /// <summary>
  /// Clamps amount into 1..5, so 0 becomes 1 and 9 becomes 5.
  /// </summary>
  public void SetBananas (int amount) {
    textSpeedValue = amount;

    if (textSpeedValue > 5) {
      textSpeedValue = 5;
    } 
    if (textSpeedValue < 1) {
      textSpeedValue = 1;
    }

    for (int i = 0; i < 5; i++) {
      if (i <= textSpeedValue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }
  }
}
