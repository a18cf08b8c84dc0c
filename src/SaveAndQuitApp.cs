/*
 * Button that sinks onto its shadow while pressed. On click or FakeClick it stops the music
 * tracks, plays the selection sound and calls WorldManager's SaveGame with true.
 */
using UnityEngine;

public class SaveAndQuitApp : Button
{

    UI2DSprite theSprite;
    UI2DSprite theShadow;
    UILabel theLabel;

    Vector3 unPressPos;
    Vector3 pressPos;

    void Start()
    {
        // theSprite is this object's own sprite, set once any child name contains "Button". Start
        // throws if no such child or no "shadow" child exists.
        foreach (Transform child in transform.parent.gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name.Contains("Button"))
            {
                theSprite = transform.GetComponent<UI2DSprite>();
            }
            if (child.name == "shadow")
            {
                theShadow = child.GetComponent<UI2DSprite>();
            }
            else if (child.name == "label")
            {
                theLabel = child.GetComponent<UILabel>();
            }
        }

        unPressPos = theSprite.transform.localPosition;
        pressPos = theShadow.transform.localPosition;
    }
    
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            theSprite.transform.localPosition = pressPos;
        }
        else
        {
            theSprite.transform.localPosition = unPressPos;
        }
    }

    void OnClick()
    {
        // Music stops before the sound plays, so the selection sound plays with no music under it.
        // Both click paths run this same order.
        MusicSelector.instance.StopTracks();
        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3(0f, 0f, 0f));
        WorldManager.instance.SaveGame(true);
    }
    public override void FakeClick()
    {
        MusicSelector.instance.StopTracks();
        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3(0f, 0f, 0f));
        WorldManager.instance.SaveGame(true);
    }
}
