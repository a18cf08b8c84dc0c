/*
 * Holds the player's persistent stats in one serializable PersistantStats object. The Add methods
 * keep gold, deaths, quests and medication from going below zero. AddMedication carries the main
 * rules: it sets the headache level, turns the glasses effect on at 50 or below, shows a warning
 * when the level lands exactly on 48 or 15, and kills the player at 0. ReduceMedicationOverTime is
 * a repeating coroutine that lowers medication while isMedsDecreasing is set.
 */
using UnityEngine;
using System.Collections;

public class PersistantStatsManager : MonoBehaviour {

  [System.Serializable]
  public class PersistantStats {
    public int goldCollected;
    public int numberOfDeaths;
    public int karmaPoints;
    public int questsDone;
    public bool wrongSideOfBed;

    public int medicationLevel = 100;
  }

  public static PersistantStatsManager instance;
  /// <summary>
  /// One-shot latches for the 48 warning, the 15 warning and the death at 0.
  /// </summary>
  bool once1;
  bool once2;
  bool once3;

  public PersistantStats theStats;
  public bool isMedsDecreasing;
  /// <summary>
  /// Fixed at 5 in Awake; the private setter keeps other classes from changing it.
  /// </summary>
  public float secondsPerMedsDecrease { get; private set; }

  void Awake () {
    instance = this;

    theStats = new PersistantStats();

    secondsPerMedsDecrease = 5;
  }

  void Start () {
  
  }

  public void AddFunds (int amount) {
    theStats.goldCollected += amount;

    if (theStats.goldCollected < 0) {
      theStats.goldCollected = 0;
    }
  }

  public void AddMedication (int amount) {
    theStats.medicationLevel += amount;

    // The headache level is taken from the sum clamped as below, so it stays in 0..1: 100 gives
    // 0, 0 gives 1 and 75 gives 0.25.
    HeadacheControl.instance.HeadacheLevel = ExtensionMethods.Remap(Mathf.Clamp(theStats.medicationLevel, 0, 100), 100f, 0f, 0f, 1f);

    if (theStats.medicationLevel < 0) {
      theStats.medicationLevel = 0;
    } else if (theStats.medicationLevel > 100) {
      theStats.medicationLevel = 100;
    }

    if (Glasses.instance != null) {
      if (theStats.medicationLevel <= 50) {
        if (!Glasses.instance.glassesEnabled) {
          Glasses.instance.TurnOnGlasses(theStats.medicationLevel);
        }
      } else {
        if (Glasses.instance.glassesEnabled) {
          Glasses.instance.TurnOffGlasses();
        }
      }
    }

    // Hitting 49 re-arms the early warning, so it fires once at 48 each time the level falls
    // there.
    if (theStats.medicationLevel == 49 && once1) {
      once1 = false;
    }

    // Only an exact 48 triggers the warning, so a step that jumps over 48 skips it. The warning is
    // also skipped while the inventory or a choice box is open, or while the player is dead or in
    // a vehicle. In that case once1 stays clear, so the warning can still fire if the level lands
    // on 48 later.
    if (theStats.medicationLevel == 48 && 
        !once1 &&
        !InventoryManager.instance.isInvOpen() &&
        Player.instance.GetPlayerState() != Player.PlayerState.Dead &&
        !ChoiceBox.instance.IsBeingDisplayed &&
        Player.instance.activeVehicle == null) {

      // The dialog key depends on whether the player holds Medicine.
      if (InventoryManager.instance.CheckIfHoldingItem("Medicine")) {
        DialogManager.instance.DisplayRoamingDialog("medsLevelEarlyWarn", new Actor[] { Player.instance }, true, null);
        once1 = true;
      } else {
        DialogManager.instance.DisplayRoamingDialog("medsLevelEarlyWarn2", new Actor[] { Player.instance }, true, null);
        once1 = true;
      }
    }

    // The same re-arm and warning pair as above, one level up from 15.
    if (theStats.medicationLevel == 16 && once2) {
      once2 = false;
    }

    if (theStats.medicationLevel == 15 &&
        !once2 && 
        !InventoryManager.instance.isInvOpen() &&
        Player.instance.GetPlayerState() != Player.PlayerState.Dead &&
        !ChoiceBox.instance.IsBeingDisplayed && 
        Player.instance.activeVehicle == null) {
      
      if (InventoryManager.instance.CheckIfHoldingItem("Medicine")) {
        DialogManager.instance.DisplayRoamingDialog("medsLevelCritical", new Actor[] { Player.instance }, true, null);
        once2 = true;
      } else {
        DialogManager.instance.DisplayRoamingDialog("medsLevelCritical2", new Actor[] { Player.instance }, true, null);
        once2 = true;
      }
    }

    // once3 is never cleared here, so this death fires at most once per manager instance.
    if (theStats.medicationLevel <= 0 && !once3) {
      FMODUnity.RuntimeManager.PlayOneShot("event:/Player/DeathByHeadache");
      Player.instance.KillPlayer("MedsRunOutDeathScreen");
      once3 = true;
    }
  }

  public void AddDeathCount (int amount) {
    theStats.numberOfDeaths += amount;

    if (theStats.numberOfDeaths < 0) {
      theStats.numberOfDeaths = 0;
    }
  }

  public void AddKarma (int amount) {
    theStats.karmaPoints += amount;
  }

  /// <summary>
  /// Changes are ignored while WorldManager reports JustLoaded, and the count is floored at zero.
  /// </summary>
  public void AddQuestDone (int amount) {
    if (!WorldManager.instance.JustLoaded) {
      theStats.questsDone += amount;

      if (theStats.questsDone < 0) {
        theStats.questsDone = 0;
      }
    }
  }

  /// <summary>
  /// Waits xSeconds, lowers medication by xdecreaseAmount only while isMedsDecreasing is set, then
  /// starts a fresh copy of itself. One call therefore repeats every xSeconds until this object's
  /// coroutines stop, and clearing the flag pauses the loss without ending the loop. Calling it
  /// twice runs two loops.
  /// </summary>
  public IEnumerator ReduceMedicationOverTime (float xSeconds, int xdecreaseAmount) {
    yield return new WaitForSeconds(xSeconds);

    if (isMedsDecreasing) { // Only Reduce if the flag is on.
      AddMedication(-xdecreaseAmount);
    }

    StartCoroutine(ReduceMedicationOverTime(xSeconds, xdecreaseAmount));
  }

  /// <summary>
  /// Unlike AddMedication, this reads Glasses.instance without a null check, so a Glasses object
  /// must exist.
  /// </summary>
  public void CheckLoadMedication(){
    if (theStats.medicationLevel <= 50 && !Glasses.instance.glassesEnabled) {
      Glasses.instance.TurnOnGlasses(theStats.medicationLevel);
    }
  }
}
