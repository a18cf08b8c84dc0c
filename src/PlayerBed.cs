/*
 * Runs the wake-up minigame for as long as the "Wake Up" quest is not complete. After initialWait
 * seconds, each action-button press raises wakeUpFactor, and the factor drains after a short pause
 * without presses. The factor sets the camera zoom, the camera position and the hand-picked sprite
 * frame. Filling it to 1 while sleepCount is above 0 forces a fall back to sleep, with faster
 * decay, until the factor reaches 0. Filling it with sleepCount at 0 starts WakeUp, which
 * completes the quest, places the player beside the bed and opens the exercise dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBed : DragableFurniture
{
    GameObject currItem;
    float wakeUpFactor = 0;
    bool canDecay = false;
    /// <summary>
    /// Index into wakeUpFrames for the current factor; previousFrameData only records frames that
    /// played the bedsheet sound.
    /// </summary>
    int frameData = 0;
    int previousFrameData = 0;
    bool wokenUp = false;
    bool canWakeUp = false;
    /// <summary>
    /// Drain per second once decay is allowed; it grows by 0.4 with each fall back, so 0.25 becomes
    /// 0.65, then 1.05, then 1.45.
    /// </summary>
    float decayRate = 0.25f;
    float decayDelay = 0.25f;
    /// <summary>
    /// Remaining fall backs; it is only decremented while above 0, so it stays within 0 to 3, and
    /// four fills are needed in all.
    /// </summary>
    int sleepCount = 3;
    /// <summary>
    /// While set, presses are ignored until the factor has drained to exactly 0.
    /// </summary>
    bool fallBackToSleep = false;
    public Sprite[] wakeUpFrames;

    public const float initialWait = 4;

    public override void RoomActivate()
	{
		base.RoomActivate();
        CollectVariables();
	}

	void CollectVariables()
    {
        // Reading the quest state here lets a re-entered room show the empty bed instead of
        // restarting the minigame.
        wokenUp = QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete;
        if (wokenUp)
        {
            theAnimator.Play("EmptyBed");
        }
        else
        {
            // With the Animator off, the frames set by hand in UpdateNPC are not overridden;
            // WakeUp turns it back on.
            theAnimator.enabled = false;
            Invoke("AllowWakeUp", initialWait);
        }
    }

    public override void Init(Room theParent, bool dynamicCreation)
    {
        base.Init(theParent, dynamicCreation);
        CollectVariables();
        // The current-item UI stays hidden until WakeUp turns it back on.
        currItem = GameObject.Find("UI Root/InGameUI/InventoryManager/CurrentItem");
        if(QuestManager.instance.GetQuestByName("Wake Up").CurrState != QuestState.Complete)
        {
            currItem.SetActive(false);
        }
    }

    void AllowWakeUp()
    {
        canWakeUp = true;
        StartCoroutine(WakePlayerTip());
    }

    public override void UpdateNPC()
    {
        base.UpdateNPC();
        if (!wokenUp && canWakeUp)
        {
            if (Input.GetButtonDown("JUMP/ACTION") && (!fallBackToSleep))
            {
                // Cancelling and re-invoking restarts the timer, so decay only begins decayDelay
                // seconds after the latest press.
                canDecay = false;
                CancelInvoke("AllowDecay");
                Invoke("AllowDecay", decayDelay);

                // The step shrinks as sleepCount falls and is smaller on the wrong side of the
                // bed. With no decay in between, a normal first fill takes 6 presses (6 × 0.18 =
                // 1.08). The last fill takes 10 presses (0.105 each), or 23 on the wrong side
                // (0.045 each).
                if (!PersistantStatsManager.instance.theStats.wrongSideOfBed)
                {
                    if (sleepCount == 3)
                    {
                        wakeUpFactor += 0.18f;
                    }
                    else if (sleepCount == 2)
                    {
                        wakeUpFactor += 0.155f;
                    }
                    else if (sleepCount == 1)
                    {
                        wakeUpFactor += 0.13f;
                    }
                    else if ( sleepCount == 0)
                    {
                        wakeUpFactor += 0.105f;
                    }
                }
                else
                {
                    if (sleepCount == 3)
                    {
                        wakeUpFactor += 0.12f;
                    }
                    else if (sleepCount == 2)
                    {
                        wakeUpFactor += 0.095f;
                    }
                    else if (sleepCount == 1)
                    {
                        wakeUpFactor += 0.07f;
                    }
                    else if (sleepCount == 0)
                    {
                        wakeUpFactor += 0.045f;
                    }
                }

                // Both branches return, so a factor above 1 never reaches the camera and frame
                // code in the same frame.
                if (wakeUpFactor >= 1 && sleepCount == 0)
                {
                    StartCoroutine(WakeUp());
                    return;
                }
                else if (wakeUpFactor >= 1 && sleepCount > 0)
                {
                    sleepCount -= 1;
                    decayRate += 0.4f;
                    fallBackToSleep = true;
                    return;
                }
            }
            else
            {
                // Clamp01 keeps the factor from going below 0, so the exact zero test below can be
                // met and can end a fall back.
                if (wakeUpFactor > 0 && canDecay)
                {
                    wakeUpFactor -= decayRate * Time.deltaTime;
                    wakeUpFactor = Mathf.Clamp01(wakeUpFactor);
                }
            }
            if(wakeUpFactor == 0)
            {
                fallBackToSleep = false;
            }

            // At factor 0 the zoom is 0.5 and the camera sits at a fixed point near the bed; at
            // factor 1 both reach the rest size and the room's position.
            GameCamera.instance.SetCameraZoom(Mathf.Lerp(0.5f, GameCamera.instance.RestSize, wakeUpFactor));
            GameCamera.instance.SetCameraPosition(Vector3.Lerp(new Vector3(0.75f, 1.3875f, 0), WorldManager.instance.GetActiveZone().GetActiveRoom().transform.position, wakeUpFactor));

            // Mathf.Lerp clamps its fraction and the cast truncates, so the index stays in range
            // and the last frame appears only at 1; with 13 frames, factor 0.5 gives Lerp(0, 12,
            // 0.5) = frame 6.
            frameData = (int)Mathf.Lerp(0, wakeUpFrames.Length - 1, wakeUpFactor);
            theRenderer.sprite = wakeUpFrames[frameData];

            // The sound plays once on arriving at one of the listed frames; other frames leave
            // previousFrameData unchanged.
            if(frameData != previousFrameData)
            {
                if (frameData == 5 || frameData == 7 || frameData == 9 || frameData == 11)
                {
                    previousFrameData = frameData;
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Player/BedSheets", transform.position);
                }
            }
        }
    }

    void AllowDecay()
    {
        canDecay = true;
    }

    /// <summary>
    /// Setting wokenUp first stops UpdateNPC from processing input. The UI is hidden while the
    /// get-out-of-bed animation runs for 1.75 s. Only then does the medication decrease start, the
    /// player is placed and given control back, and the UI fades in over 0.5 s.
    /// </summary>
    IEnumerator WakeUp()
    {
        wokenUp = true;
        GameCamera.instance.FreeCam = false;
        GameCamera.instance.SetCameraZoom(GameCamera.instance.RestSize);
		QuestManager.instance.CompleteQuest("Wake Up");
		MainUiRoot.instance.SetAlpha(0);
        theAnimator.enabled = true;
        theAnimator.SetTrigger("GetOutOfBed");
        yield return new WaitForSeconds(1.75f);
        StartCoroutine(PersistantStatsManager.instance.ReduceMedicationOverTime(PersistantStatsManager.instance.secondsPerMedsDecrease, 1));
        theAnimator.Play("EmptyBed");
        Player.instance.transform.position = theTransform.position + new Vector3(-0.06f, -0.5f, 0);
        Player.instance.ForceFacing(new Vector2(-1, 0));
        Player.instance.ShowPlayerAndRestoreControl();

        // The dialog variant depends on the wrongSideOfBed stat; both pass CommitToFitness as the
        // dialog callback.
        if (!PersistantStatsManager.instance.theStats.wrongSideOfBed)
		{
			DialogManager.instance.DisplayDialog("morningExcercise", new Actor[] { Player.instance }, false, CommitToFitness);
		}
		else
		{
			DialogManager.instance.DisplayDialog("morningExcercise2", new Actor[] { Player.instance }, false, CommitToFitness);
		}
        StartCoroutine(DialoguePlayerTip());
        currItem.SetActive(true);
        MainUiRoot.instance.TweenAlpha(1, 0.5f);

    }


    public override void DetatchFromPlayer()
    {
        base.DetatchFromPlayer();
    }

    void CommitToFitness()
	{
		QuestManager.instance.ActivateQuest("Morning Excercise");
	}


    /// <summary>
    /// Shows the wake-up tip after 0.5 s and removes a tip 2 s later.
    /// </summary>
    IEnumerator WakePlayerTip()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerTipsList.instance.AddPlayerTip("Tap Spacebar to wake up");
        yield return new WaitForSeconds(2f);
        PlayerTipsList.instance.RemoveOldPlayerTip();
    }

    /// <summary>
    /// Shows the text-speed tip after 0.5 s and, 2.5 s later, passes the close-textbox tip to
    /// AddNewRemoveOldPlayerTip.
    /// </summary>
    IEnumerator DialoguePlayerTip()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerTipsList.instance.AddPlayerTip("Hold down E to speed up text");
        yield return new WaitForSeconds(2.5f);
        PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Press E to close completed textbox");
    }

}
