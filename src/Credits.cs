/*
 * Builds a column of NGUI labels, one per credits entry, inside the "Container" child at Awake,
 * and keeps the column hidden until StartCredits. While scrolling is on, Update moves the
 * container upward at a speed that ScrollLerp ramps from 0 to 0.3. Once the container's local
 * height passes yValueWhenDone, EndCredits hides it, resets its position and switches the main
 * menu to "TitleScreen".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Credits : MenuScreen {
  public static Credits instance;

  List<UILabel> labels = new List<UILabel>();

  /// <summary>
  /// Each entry becomes one label, in this order; the single-space entries make blank rows between
  /// sections.
  /// </summary>
  string [] theCredits = {
    "Game Design By",
    "Alex Morgan",
    " ",
    "Programming By",
    "Sam Porter",
    "Chris Dalton",
    " ",
    "Additional Programming By", 
    "Alex Morgan",
    "Jamie Reed",
    " ", 
    "Story By",
    "Alex Morgan",
    " ",
    "Music By",
    "Alex Morgan",
    " ",
    "Sound Design By",
    "Alex Morgan",
    " ",
    "Additional Sound Design By",
    "Jamie Reed",
    " ",
    "Art and Animation By",
    "Alex Morgan",
    " ",
    "A Special Thanks to All at Example Partners Inc., Especially",
    "Pat Hollis",
    "Robin Vance",
    "Dana Kerr",
    " ",
    "A Special Thanks to All at Telefilm Canada and CMF, Especially",
    "Terry Lowe",
    "Casey Brook",
    "Jordan Pike",
    " ",
    "Extra Special Thanks to My Family and Friends, Especially",
    "Riley Stone",
    "Quinn Stone",
    "Drew Stone",
    "Avery Lane",
    "Blake Morgan",
    "Harper Morgan",
    "Rowan Morgan",
    "Reese Morgan",
    "Sage Morgan",
    "Kit Barrow",
    "Lee Fenwick",
    "Noel Carver (aka Driftwood)",
    "Jo Ashby",
    "Max Thorne",
    "Ellis Grove",
    "Nina Hale",
    "Toby Marsh",
    " ", 
    "Thanks to all the Playtesters, Especially",
    "YouTuber(s) ExamplePlayerOne and ExamplePlayerTwo",
    " ", 
    "Audio engine : FMOD Studio by Firelight Technologies",
    " ",
    "Development Funding Kindly Provided By",
    " ",
    " ",
    " ",
    " ",
    "Copyright (c) 2015 Privivan Ltd.",
    
  };
  float gapSize = 16;
  /// <summary>
  /// The first label lands 16 below this point, at y = -116, and each later label goes 16 lower.
  /// </summary>
  Vector3 lastLabelPos = new Vector3(0, -100, 0);

  GameObject container;

  public float scrollSpeed;
  int numberOfObjects;

  bool scrolling;
  float yValueWhenDone;

  /// <summary>
  /// This starts true, so the first Update launches a ramp even before StartCredits is called;
  /// StartCredits sets it again to ask for a new ramp.
  /// </summary>
  bool startLerp = true;
  float lerpValue;

  void Awake () {
    instance = this;

    container = transform.Find("Container").gameObject;
    foreach (string text in theCredits) {
      MakeLabel(text);
    }
    // The travel distance grows with the label count: 10 labels give 10*16 + 6*10 + 16 = 236.
    yValueWhenDone = (numberOfObjects * gapSize) + (6 * numberOfObjects) + gapSize;

    container.SetActive(false);
  }

  public void StartCredits () {
    scrollSpeed = 0f;
    startLerp = true;
    container.SetActive(true);
    container.transform.localPosition = Vector3.zero;
    scrolling = true;
  }

  public void EndCredits () {
    container.transform.localPosition = Vector3.zero;
    container.SetActive(false);
    scrolling = false; 
    MainMenuManager.instance.SwitchToScreen ("TitleScreen");
  }

  void Update () {
    if (startLerp) {
      StartCoroutine(ScrollLerp(1f));
      // Flipping the flag starts only one coroutine per request.
      startLerp = !startLerp;
    }

    if (scrolling) {
      container.transform.Translate(Vector3.up * Time.deltaTime * scrollSpeed);

      if (container.transform.localPosition.y > yValueWhenDone) {
        EndCredits();
      }
    }
  }

  void MakeLabel (string text) {
    GameObject label = new GameObject("CreditsLabel");
    label.layer = transform.gameObject.layer;
    label.transform.parent = container.transform;
    label.transform.localPosition = new Vector3(lastLabelPos.x, lastLabelPos.y - gapSize, lastLabelPos.z);
    lastLabelPos = label.transform.localPosition;

    UILabel theLabel = label.AddComponent<UILabel>();
    theLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
    theLabel.text = text;
    theLabel.effectStyle = UILabel.Effect.Shadow;
    theLabel.effectDistance = new Vector2(0.5f, 0.5f);
    // The shadow sits half a unit off, in black at 128/255 opacity.
    theLabel.effectColor = new Color32(0, 0, 0, 128);

    labels.Add(theLabel);

    numberOfObjects++;
  }

  /// <summary>
  /// Steps scrollSpeed from 0 to 0.3 over the given number of seconds, once per frame. With time 1,
  /// a timer of 0.5 gives 0.15, and from 0.29 (a timer near 0.967) the speed snaps to 0.3.
  /// </summary>
  IEnumerator ScrollLerp (float time) {
    float timer = 0f;

    while (timer <= time) {
      lerpValue = Mathf.Lerp(0f, 0.3f, timer/time);

      if (lerpValue >= 0.29f) {
        lerpValue = 0.3f;
      }

      scrollSpeed = lerpValue;

      timer += Time.deltaTime;
      yield return null;
    }

    startLerp = false;
  }
}
