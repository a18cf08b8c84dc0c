/*
 * Screen that opens with the same 0.5-second zoom from 0.001 scale as QuestScreen and pauses
 * day-night time while open. Unlike QuestScreen it reads no keys, so only a CloseMenu call hides
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class QuitGameScreen : MonoBehaviour
{

    public static QuitGameScreen instance;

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
        // Hidden right after Init, so it stays out of view until OpenMenu is called.
        gameObject.SetActive(false);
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
