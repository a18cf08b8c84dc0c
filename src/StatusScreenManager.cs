/*
 * Runs the in-game status menu, which has an options page and a quit prompt page. Init must be
 * called before anything else: it sets the shared instance, finds the container and both pages by
 * name, and hides everything. OpenMenu shows the container, pauses day-night time and starts on
 * the options page, and Escape or CloseMenu reverses this. SwitchToPage zooms the chosen page in
 * with a DOTween scale tween.
 */
using UnityEngine;
using DG.Tweening;

public class StatusScreenManager : MonoBehaviour {
  public static StatusScreenManager instance;

  bool menuIsOpen;
  GameObject statusContainer;
  GameObject page_Options;
  GameObject page_Quit;

  public enum menuPage {
    PAGE_OPTIONS,
    PAGE_QUIT
  }

  Vector3 vectorOne = new Vector3(1f, 1f, 1f);
  /// <summary>
  /// Near-zero start scale for the page zoom-in.
  /// </summary>
  Vector3 vectorZero = new Vector3(0.001f, 0.001f, 0.001f);

  Tweener pageAnimateTween;

  public void Init () {
    instance = this;
    foreach(Transform t in gameObject.GetComponentsInChildren<Transform>()) {
      if (t.name == "Container") {
        statusContainer = t.gameObject;
      } else if (t.name == "Page - Options") {
        page_Options = t.gameObject;
      } else if (t.name == "Page - Quit Prompt") {
        page_Quit = t.gameObject;
      }
    }

    statusContainer.SetActive(false);
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Update only runs while this object is active, which OpenMenu and CloseMenu toggle. Closing
  /// with Escape also resumes medication loss and player control, which CloseMenu alone does not
  /// do.
  /// </summary>
  public void Update () {
    if (menuIsOpen && Input.GetKeyDown(KeyCode.Escape)) {
      CloseMenu();
      PersistantStatsManager.instance.isMedsDecreasing = true;
      Player.instance.PlayerControlled = true;
    }
  }

  public void OpenMenu () {
    menuIsOpen = true;
    SwitchToPage(menuPage.PAGE_OPTIONS);
    statusContainer.SetActive(true);

    DayNightManager.instance.SetIsTimeProgressing(false);

    gameObject.SetActive(true);
  }

  public void CloseMenu () {
    menuIsOpen = false;

    statusContainer.SetActive(false);

    DayNightManager.instance.SetIsTimeProgressing(true);

    gameObject.SetActive(false);
  }

  public bool isMenuOpen () {
    return menuIsOpen;
  }

  public void SwitchToPage (menuPage page) {
    // A request that arrives while the 0.5 second zoom is still running is dropped, so quick
    // repeated clicks do nothing.
    if (pageAnimateTween != null && pageAnimateTween.IsActive()) {
      return;
    }
    // Both pages are hidden and reset to full scale, so only the chosen page is visible
    // afterwards.
    page_Options.SetActive(false);
    page_Options.transform.localScale = vectorOne;

    page_Quit.SetActive(false);
    page_Quit.transform.localScale = vectorOne;

    switch (page) {
    case menuPage.PAGE_OPTIONS:
      {
        page_Options.transform.localScale = vectorZero;
        page_Options.SetActive(true);
        pageAnimateTween = page_Options.transform.DOScale(vectorOne, 0.5f);
        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/MenuZoom");
      }
      break;
    case menuPage.PAGE_QUIT:
      {
        page_Quit.transform.localScale = vectorZero;
        page_Quit.SetActive(true);
        pageAnimateTween = page_Quit.transform.DOScale(vectorOne, 0.5f);
        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/MenuZoom");
      }
      break;
    }
  }
}
