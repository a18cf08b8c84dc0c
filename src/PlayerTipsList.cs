/*
 * Holds at most one tip on screen. Each tip is a new child GameObject named with its text, and its
 * PlayerTipsText component turns that name into a label. Every add first removes the old tip, and
 * the fades act on the whole panel's alpha over 0.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PlayerTipsList : MonoBehaviour {

    public static PlayerTipsList instance;

    protected UIPanel thePanel;
    GameObject playerTip;

    public void Init()
    {
        instance = this;
        thePanel = gameObject.GetComponent<UIPanel>();
    }

    public void AddPlayerTip(string toAdd)
    {
        InstantRemoveOldPlayerTip();
        playerTip = new GameObject(toAdd);
        playerTip.layer = gameObject.layer;
        // Parenting through transform.parent keeps the world transform, so scale and position are
        // reset to sit on the list's origin.
        playerTip.transform.parent = transform;
        playerTip.transform.localScale = Vector3.one;
        playerTip.transform.localPosition = Vector3.zero;
        playerTip.name = toAdd;

        // Adding the component to an active object runs its OnEnable, which builds the label from
        // the name set above.
        playerTip.AddComponent<PlayerTipsText>();

        thePanel.alpha = 0;
        DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 1, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
    }

    public void AddNewRemoveOldPlayerTip(string newText)
    {
        StartCoroutine(RemoveCurrentAddNewPlayerTip(newText));
    }
    IEnumerator RemoveCurrentAddNewPlayerTip(string newText)
    {
        // When no tip exists, the new one appears at once with no fade-out.
        if (playerTip != null)
        {
            DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 0, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
            yield return new WaitForSeconds(0.5f);
            Destroy(playerTip);
        }

        AddPlayerTip(newText);
    }

    public void RemoveOldPlayerTip()
    {
        StartCoroutine(RemovePlayerTip());
    }
    IEnumerator RemovePlayerTip()
    {
        DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 0, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);
        yield return new WaitForSeconds(0.5f);
        if(playerTip != null)
        {
            Destroy(playerTip);
        }
    }

    public void InstantRemoveOldPlayerTip()
    {
        // No fade here; the next AddPlayerTip resets alpha to 0 and fades in.
        if (playerTip != null)
            Destroy(playerTip);
    }

    public void AddTimedPlayerTip(string toAdd, float delay, float duration)
    {
        StartCoroutine(TimedPlayerTip(toAdd, delay, duration));
    }
    IEnumerator TimedPlayerTip(string toAdd, float delay, float duration)
    {
        yield return new WaitForSeconds(delay);

        InstantRemoveOldPlayerTip();
        playerTip = new GameObject(toAdd);
        playerTip.layer = gameObject.layer;
        playerTip.transform.parent = transform;
        playerTip.transform.localScale = Vector3.one;
        playerTip.transform.localPosition = Vector3.zero;
        playerTip.name = toAdd;

        playerTip.AddComponent<PlayerTipsText>();

        thePanel.alpha = 0;
        DG.Tweening.DOTween.To(() => thePanel.alpha, x => thePanel.alpha = x, 1, 0.5f).SetEase(DG.Tweening.Ease.InOutSine);

        // The extra 0.5 seconds covers the fade-in. For example, delay 2 and duration 3 show the
        // tip at 2 s, fully visible at 2.5 s, starting to fade at 5.5 s and gone by 6 s.
        yield return new WaitForSeconds(duration + 0.5f);

        RemoveOldPlayerTip();
    }
}
