/*
 * Runs the tutorial tips for the opening quests by polling three quests each frame, with each once
 * flag letting its step fire a single time. It shows the run, interact and inventory tips through
 * PlayerTipsList and completes the trainers objective and quest. It removes itself once both the
 * exercise and trainers quests are complete.
 */
using UnityEngine;
using System.Collections;

public class PlayerTips : MonoBehaviour {

    public static PlayerTips instance;

    bool once1;
    bool once2;
    bool once3;
    bool once4;

    Quest excerciseQuest;
    Quest wakeUpQuest;
    Quest getTrainersQuest;

    /// <summary>
    /// Quests are looked up by name here, so QuestManager must already be set up. Update uses these
    /// quests without null checks.
    /// </summary>
    public void Start()
    {
        excerciseQuest = QuestManager.instance.GetQuestByName("Morning Excercise");
        wakeUpQuest = QuestManager.instance.GetQuestByName("Wake Up");
        getTrainersQuest = QuestManager.instance.GetQuestByName("Tying The Knot");
    }

    void Update () {
        if (!once1 && wakeUpQuest.CurrState == QuestState.Complete && excerciseQuest.CurrState == QuestState.InProgress && !excerciseQuest.IsObjectiveComplete("Run"))
        {
            PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Hold LEFT SHIFT to run");
            once1 = true;
        }
        if(!once2 && getTrainersQuest.CurrState == QuestState.InProgress && !getTrainersQuest.IsObjectiveComplete("GetTrainers"))
        {
            StartCoroutine(DelayGetTrainersText());
            once2 = true;
        }
        // Clears the interact tip at once, then shows the inventory tip 0.75 seconds later.
        if(!once3 && getTrainersQuest.CurrState == QuestState.InProgress && getTrainersQuest.IsObjectiveComplete("GetTrainers"))
        {
            PlayerTipsList.instance.InstantRemoveOldPlayerTip();
            QuestManager.instance.CompleteObjective("Tying The Knot", "GetTrainers");
            StartCoroutine(DelayOpenMenuText());
            once3 = true;
        }
        if(!once4 && excerciseQuest.CurrState == QuestState.Complete && Player.instance.reskinAnimation.spriteSheetName == "TrainersOn")
        {
            QuestManager.instance.CompleteQuest("Tying The Knot");
            once4 = true;
        }

        // Destroy(this) removes only this component, ending the checks; the GameObject stays.
        if (excerciseQuest.CurrState == QuestState.Complete && getTrainersQuest.CurrState == QuestState.Complete)
        {
            Destroy(this);
        }
    }

    IEnumerator DelayGetTrainersText()
    {
        yield return new WaitForSeconds(0.75f);
        PlayerTipsList.instance.AddPlayerTip("Press E to interact with world");
    }
    IEnumerator DelayOpenMenuText()
    {
        yield return new WaitForSeconds(0.75f);
        PlayerTipsList.instance.AddNewRemoveOldPlayerTip("Press TAB to open item inventory");
    }
}
