/*
 * Quest menu that zooms open from 0.001 scale to full size over 0.5 seconds and pauses day-night
 * time while open. CloseMenu resumes time and hides the menu at once, without a tween.
 */
using UnityEngine;
using DG.Tweening;

public class QuestScreen : MonoBehaviour {

    public static QuestScreen instance;

    public bool IsMenuOpen
    {
        get
        {
            return isMenuOpen;
        }
    }

    bool isMenuOpen;

    public void Init()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Update runs only while the object is active. Escape also sets isMedsDecreasing and
    /// PlayerControlled back to true, and OpenMenu changes neither of them.
    /// </summary>
    public void Update()
    {
        if (isMenuOpen)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CloseMenu();
                PersistantStatsManager.instance.isMedsDecreasing = true;
                Player.instance.PlayerControlled = true;
            }
        }
    }

    public void OpenMenu()
    {
        Vector3 originalScale = new Vector3(1f, 1f, 1f);
        Vector3 changeScale = new Vector3(.001f, .001f, .001f);
        isMenuOpen = true;

        DayNightManager.instance.SetIsTimeProgressing(false);

        transform.localScale = changeScale;
        gameObject.SetActive(true);
        transform.DOScale(originalScale, 0.5f);
        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/MenuZoom", new Vector3(0f, 0f, 0f));
    }

    public void CloseMenu()
    {
        isMenuOpen = false;

        DayNightManager.instance.SetIsTimeProgressing(true);

        gameObject.SetActive(false);
    }
}
