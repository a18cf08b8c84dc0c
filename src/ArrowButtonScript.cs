/*
 * Left or right arrow for one options row, stepping text speed, sound-effects volume or music
 * volume by one, as picked by theScript. Awake finds the row's highlight object. Start caches the
 * sprite positions and finds the matching controller by its scene name. Clicks and keyboard or
 * stick input in Update then call that controller with +1 for a right arrow or -1 for a left one,
 * and play the adjust sound. Update acts only while the highlight's FlashButton is enabled.
 */
using UnityEngine;

public class ArrowButtonScript : MonoBehaviour
{

    /// <summary>
    /// Set once a stick push has stepped the value. Update clears it only when both axes are back
    /// inside ±0.8, so a held stick steps once rather than every frame.
    /// </summary>
    bool axisOnce;

    /// <summary>
    /// True sends +1 and false sends -1; Update ignores input in the other direction.
    /// </summary>
    public bool rightArrow = true;

    UI2DSprite theSprite;
    UI2DSprite theShadow;
    Vector3 unPressPos;
    Vector3 pressPos;

    /// <summary>
    /// Start looks up only the controller that matches theScript; the other two stay null.
    /// </summary>
    TextSpeedControls textScript;
    SFXControls sfxScript;
    MusicControls musicScript;

    public optionsScripts theScript;
    GameObject isflashObj;

    public enum optionsScripts {TEXTSPEED,SFX,MUSIC };

    void Awake()
    {
        // Scans the children of the arrow's grandparent, so the last name containing "Button"
        // wins. Update reads a FlashButton from that object on every matching input, so one must
        // be found.
        foreach (Transform child in transform.parent.parent)
        {
            if (child.name.Contains("Button"))
            {
                isflashObj = child.gameObject;
            }
        }
    }

    void Start()
    {
        // GetComponentsInChildren includes the parent itself. A name containing "Arrow" takes the
        // sprite from this arrow's own object, not from that child. The child named exactly
        // "shadow" supplies the pressed position.
        foreach (Transform child in transform.parent.gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name.Contains("Arrow"))
            {
                theSprite = transform.GetComponent<UI2DSprite>();
            }
            if(child.name == "shadow")
            {
                theShadow = child.GetComponent<UI2DSprite>();
            }
        }

        // The shadow's local position is the pressed spot: OnPress moves the arrow onto it on
        // press and back on release. Both sprites must have been found, or these lines throw.
        unPressPos = theSprite.transform.localPosition;
        pressPos = theShadow.transform.localPosition;

        switch(theScript)
        {
            case ArrowButtonScript.optionsScripts.TEXTSPEED:
            textScript = GameObject.Find("TextSpeedControls").GetComponent<TextSpeedControls>();
                break;
            case ArrowButtonScript.optionsScripts.SFX:
                sfxScript = GameObject.Find("SFXControls").GetComponent<SFXControls>();
                break;
            case ArrowButtonScript.optionsScripts.MUSIC:
                musicScript = GameObject.Find("MusicControls").GetComponent<MusicControls>();
                break;
        }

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

    void Update()
    {
        // Releases the latch only inside the dead zone on both axes. For example, a stick eased
        // back from 0.9 to 0.85 stays latched, while at 0.5 it is freed.
        if (axisOnce && Input.GetAxis("HORIZONTAL") >= -0.8f && Input.GetAxis("HORIZONTAL") <= 0.8f && Input.GetAxis("VERTICAL") >= -0.8f && Input.GetAxis("VERTICAL") <= 0.8f)
        {
            axisOnce = false;
        }

        // && binds tighter than ||, so this reads as (button pressed this frame with a positive
        // raw axis) or (axis above 0.8 while unlatched). The button path ignores axisOnce, so each
        // key press steps once.
        if (Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0f || Input.GetAxis("HORIZONTAL") > 0.8f && !axisOnce)
        {
            // Both arrows see the same input, but only the right arrow acts, and only while the
            // highlight's FlashButton is enabled.
            if (rightArrow && isflashObj.GetComponent<FlashButton>().enabled == true)
            {
                axisOnce = true;
                switch (theScript)
                {
                    case optionsScripts.TEXTSPEED:
                        textScript.ChangeSpeed(1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                    case optionsScripts.SFX:
                        sfxScript.ChangeVolume(1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                    case optionsScripts.MUSIC:
                        musicScript.ChangeVolume(1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                }
            }
        }
        // Mirrors the block above for negative input; only the left arrow acts on it.
        if (Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0f || Input.GetAxis("HORIZONTAL") < -0.8f && !axisOnce)
        {
            if (!rightArrow && isflashObj.GetComponent<FlashButton>().enabled == true)
            {
                axisOnce = true;
                switch (theScript)
                {
                    case optionsScripts.TEXTSPEED:
                        textScript.ChangeSpeed(-1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                    case optionsScripts.SFX:
                        sfxScript.ChangeVolume(-1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                    case optionsScripts.MUSIC:
                        musicScript.ChangeVolume(-1);
                        FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// NGUI click callback. It steps by +1 or -1 from rightArrow without checking FlashButton or
    /// axisOnce, so a mouse click works whatever row is highlighted.
    /// </summary>
    void OnClick()
    {
        switch(theScript)
        {
            case optionsScripts.TEXTSPEED:
                if (rightArrow)
                {
                    textScript.ChangeSpeed(1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                else
                {
                    textScript.ChangeSpeed(-1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                break;
            case optionsScripts.SFX:
                if (rightArrow)
                {
                    sfxScript.ChangeVolume(1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                else
                {
                    sfxScript.ChangeVolume(-1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                break;
            case optionsScripts.MUSIC:
                if (rightArrow)
                {
                    musicScript.ChangeVolume(1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                else
                {
                    musicScript.ChangeVolume(-1);
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionAdjusted", new Vector3(0f, 0f, 0f));
                }
                break;
        }
    }
}
