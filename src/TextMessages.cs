/*
 * Pops up a short text above the player. A sound plays, and a label is placed at the player's
 * screen position; it drifts up while fading and is destroyed after two seconds.
 */
using UnityEngine;
using DG.Tweening;

public class TextMessages : MonoBehaviour {
  public static TextMessages instance;

  public void Init () {
    instance = this;
  }

  public void TextAnimation (string theText) {
    FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/GotItem");
    
    UILabel label = NGUITools.AddChild<UILabel>(gameObject);
    label.ambigiousFont = VisualBank.instance.inGameUIFont;
    label.text = theText;
    label.fontSize = 10;
    label.keepCrispWhenShrunk = UILabel.Crispness.Always;

    // The player's world position is turned into a viewport point through the game camera, then
    // back into a world point through the UI camera, and raised by 0.32.
    label.transform.position = MainUiCamera.instance.GetCamera().ViewportToWorldPoint(GameCamera.instance.GetCamera().WorldToViewportPoint(Player.instance.GetWorldPosition())) + new Vector3(0f, 0.32f, 0f);

    label.transform.DOLocalMove(new Vector3(label.transform.localPosition.x, label.transform.localPosition.y + 15, 0), 1);

    DOTween.ToAlpha(() => label.color, x => label.color = x, 0f, 0.8f).SetEase(Ease.InQuint);

    // Destroyed at 2 seconds, after the 1 second move and the 0.8 second fade have finished.
    Destroy(label.gameObject, 2f);
  }
}
