/*
 * Shows one minigame caption and a percentage stat on a fading panel. Init caches the panel and
 * the two labels by child name. The other methods set the text, tween the panel alpha through
 * DOTween, and run UpdateStat to copy realTimeStat into the stat label. realTimeStat is shared:
 * SetStatInfo tweens it while UpdateStat reads it each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MiniGameInfoList : MonoBehaviour {

    public static MiniGameInfoList instance;

    protected UIPanel thePanel;
    protected UILabel miniGameInfoLabel;
    Transform miniGameTrans;
    protected UILabel miniGameStatLabel;

    float realTimeStat;

    public void Init()
    {
        instance = this;
        thePanel = gameObject.GetComponent<UIPanel>();
        foreach (Transform child in this.GetComponentsInChildren<Transform>())
        {
            if (child.name == "MinigameInfoLabel")
            {
                miniGameTrans = child;
                miniGameInfoLabel = child.GetComponentInChildren<UILabel>();
            }
            else if (child.name == "MinigameInfoStatLabel")
            {
                miniGameStatLabel = child.GetComponentInChildren<UILabel>();
            }
        }
    }

    public void NewMinigameInfo(string textToAdd, float statToAdd)
    {
        miniGameInfoLabel.text = textToAdd;
        // Places the caption at x equal to the text length plus 4; for example, "Lap" gives x = 7.
        miniGameTrans.localPosition = new Vector3(textToAdd.Length + 4, 0);

        realTimeStat = statToAdd;
        // With time 0 the loop makes one pass, since 0 <= 0, so the stat is written once.
        StartCoroutine(UpdateStat(0));

        thePanel.alpha = 0;
        DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 1, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
    }

    public void SetStatInfo(float statToAdd, float oldStat)
    {
        realTimeStat = oldStat;
        // Counts realTimeStat from oldStat to statToAdd over 1 second. UpdateStat runs for 1.1
        // seconds, so the label also picks up the final value after the tween ends.
        DG.Tweening.DOTween.To(() => realTimeStat, x => realTimeStat = x, statToAdd, 1);
        StartCoroutine(UpdateStat(1.1f));
    }

    public void AddNewRemoveOldMiniGameInfo(string newText, float statToAdd)
    {
        StartCoroutine(RemoveCurrentAddNewMiniGameInfo(newText, statToAdd));
    }
    IEnumerator RemoveCurrentAddNewMiniGameInfo(string newText, float statToAdd)
    {
        // Fades out over 0.5 seconds before replacing the caption. If Init found no caption label,
        // the fade is skipped and NewMinigameInfo runs at once.
        if (miniGameInfoLabel != null)
        {
            DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 0, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
            yield return new WaitForSeconds(0.5f);
            miniGameInfoLabel.text = null;
        }

        NewMinigameInfo(newText, statToAdd);
    }

    public void RemoveOldMiniGameInfo(float delayTime)
    {
        StartCoroutine(RemoveMiniGameInfo(delayTime));
    }
    IEnumerator RemoveMiniGameInfo(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 0, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
        yield return new WaitForSeconds(0.5f);
        if (miniGameInfoLabel != null)
        {
            miniGameInfoLabel.text = null;
            miniGameStatLabel.text = null;
        }
    }

    public void InstantRemoveMiniGameInfo()
    {
        if (miniGameInfoLabel != null)
        {
            miniGameInfoLabel.text = null;
            miniGameStatLabel.text = null;
        }
    }

    IEnumerator UpdateStat(float time)
    {
        float timer = 0f;
        while (timer <= time)
        {
            // "f0" rounds to a whole number; for example, 42.6 becomes "43%".
            miniGameStatLabel.text = realTimeStat.ToString("f0") + "%";
            timer += Time.deltaTime;
            yield return null;
        }
    }
}
