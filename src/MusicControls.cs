/*
 * Shows the music volume as five "banana" sprites, lit white up to the current level and greyed
 * above it. Start finds the sprites by name and draws musicValue. ChangeVolume keeps the level
 * within 0 to 5 and sets MixerBusControl's music volume to level/5, so level 3 gives 0.6.
 */
using UnityEngine;

public class MusicControls : MonoBehaviour {
  public static MusicControls instance;
  [SerializeField] public int musicValue;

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

    SetBananas(musicValue);
  }

  public void ChangeVolume (int amount) {
    musicValue += amount;

    if (musicValue > 5) {
      musicValue = 5;
    } 
    if (musicValue < 0) {
      musicValue = 0;
    }

    MixerBusControl.instance.MusicVolume = (musicValue / 5f);

    for (int i = 0; i < 5; i++) {
      // Sprite i is lit when i < level, so level 0 greys all five and level 5 lights all five.
      if (i <= musicValue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }
  }

  /// <summary>
  /// Draws from musicValue, not from amount, and does no clamping and no mixer update.
  /// </summary>
  public void SetBananas (int amount) {
    for (int i = 0; i < 5; i++) {
      if (i <= musicValue - 1) {
        theBananas[i].color = Color.white;
      } else {
        theBananas[i].color = greyColor;
      }
    }
  }
}
