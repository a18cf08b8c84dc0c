/*
 * Button that sinks onto its shadow while pressed and, on click or FakeClick, switches the status
 * screen to the options page.
 */
using UnityEngine;

public class BackButton : Button
{

    UI2DSprite theSprite;
    UI2DSprite theShadow;
    UILabel theLabel;

    Vector3 unPressPos;
    Vector3 pressPos;

    void Start()
    {
        // A child whose name contains "Button" makes this object's own sprite theSprite. The child
        // named "shadow" gives the pressed position that Start stores.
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
        StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_OPTIONS);
    }
    /// <summary>
    /// Override of the base Button method that does what a real click does.
    /// </summary>
    public override void FakeClick()
    {
        StatusScreenManager.instance.SwitchToPage(StatusScreenManager.menuPage.PAGE_OPTIONS);
    }
}
