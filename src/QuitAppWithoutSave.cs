/*
 * Button that sinks onto its shadow while pressed and quits the application on click or FakeClick,
 * without saving first.
 */
using UnityEngine;

public class QuitAppWithoutSave : Button {

    UI2DSprite theSprite;
    UI2DSprite theShadow;
    UILabel theLabel;

    Vector3 unPressPos;
    Vector3 pressPos;

    void Start()
    {
        // A child whose name contains "Button" makes this object's own sprite theSprite. The child
        // named "shadow" gives the pressed position.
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
        // Application.Quit is ignored when running inside the Unity editor.
        Application.Quit();
    }
    public override void FakeClick()
    {
        Application.Quit();
    }
}
