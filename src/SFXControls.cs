/*
 * Shows the sound effects volume as five "banana" sprites, lit up to the current level and greyed
 * above it. Start finds the sprites by name and draws SFXvalue. ChangeVolume keeps the level
 * within 0 to 5 and sends level/5 to MixerBusControl's SFX volume.
 */
using UnityEngine;

public class SFXControls : MonoBehaviour {
  public static SFXControls instance;
  [SerializeField] public int SFXvalue;

  /// <summary>
  /// Filled in Start from the children named "banana 1" to "banana 5"; a slot with no matching
  /// child stays null.
  /// </summary>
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

    SetBananas(SFXvalue);
  }

  public void ChangeVolume (int amount) {
    SFXvalue += amount;

    if (SFXvalue > 5) {
      SFXvalue = 5;
    } 
    if (SFXvalue < 0) {
      SFXvalue = 0;
    }

    // Level 2 gives 0.4, level 0 gives 0 and level 5 gives 1.
    MixerBusControl.instance.SfxVolume = (SFXvalue / 5f);

    for (int i = 0; i < 5; i++) {
      // Sprite i is lit when i < level, so level 2 lights sprites 0 and 1 and greys the other
      // three.
      if (i <= SFXvalue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }
  }

  /// <summary>
  /// Redraws from SFXvalue only, with no clamping and no mixer update. ChangeVolume(0) applies both.
  /// </summary>
  public void SetBananas (int amount) {
    for (int i = 0; i < 5; i++) {
      if (i <= SFXvalue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }
  }
}
