/*
 * While the view quest is in progress, plays the cinematic, then restarts the treehouse camera
 * sway and completes the quest. A second later it shows a dialog with GiveWarnQuest as its
 * callback. Otherwise it shows the noTimeForView dialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Window furniture that plays the neighbourhood cinematic and then advances quests as needed.
///</summary>
public class TreehouseWindow : Furniture {



    public override void InteractWith()
    {
        base.InteractWith();
        if (QuestManager.instance.GetQuestByName("Going To Miss That View").CurrState == QuestState.InProgress)
        {
            GamePanel.instance.PlayCinematic("NeighbourhoodCinematic", WhatDidIJustSee);
            
        }
        else
        {
            DialogManager.instance.DisplayDialog("noTimeForView", new Actor[] { Player.instance }, false, null, true);
        }
    }

    private void WhatDidIJustSee()
    {
        // Only a parent of exactly type Treehouse restarts the sway; a subclass would not match.
        if (parentRoom.GetType() == typeof(Treehouse))
        {
            (parentRoom as Treehouse).RotateCamAfterCin();
           
        }
        QuestManager.instance.CompleteQuest("Going To Miss That View");

        

        StartCoroutine(DelayWarnMomText());
    }

    IEnumerator DelayWarnMomText() 
    {
        //waiting is used to let the fading of slides to finish
        yield return new WaitForSeconds(1f);
        DialogManager.instance.DisplayDialog("shouldWarnMom", new Actor[] { Player.instance }, false, GiveWarnQuest, true);
    }

    void GiveWarnQuest()
    {
        // Activates the follow-up quest and sets isMedsDecreasing, as ControlsScreen does on
        // close.
        QuestManager.instance.ActivateQuest("Warn Mom");
        PersistantStatsManager.instance.isMedsDecreasing = true;
    }
}
