/*
 * Tree furniture that caches its SitBehind component in Init, so SetSitBehindEnabled can switch
 * it.
 */
using UnityEngine;

public class TreehouseTree : Furniture
{

    SitBehind sitBehindScript;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        sitBehindScript = gameObject.GetComponent<SitBehind>();
    }

    public void SetSitBehindEnabled(bool newState)
    {
        sitBehindScript.enabled = newState;
    }
}
