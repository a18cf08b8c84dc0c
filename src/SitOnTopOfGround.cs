/*
 * Each LateUpdate, sets this sprite's sorting order one above the SpriteRenderer on the object
 * named sitOnTopOfName.
 */
using UnityEngine;

public class SitOnTopOfGround : MonoBehaviour
{
    SpriteRenderer theRenderer;
    SpriteRenderer onTopOf;

    public string sitOnTopOfName;

    private void Awake()
    {
        theRenderer = gameObject.GetComponent<SpriteRenderer>();
        // The lookup runs once in Awake, so a matching object created later is not picked up.
        GameObject theGround = GameObject.Find(sitOnTopOfName);
        if(theGround != null)
        {
            onTopOf = theGround.GetComponent<SpriteRenderer>();
        }
        
    }

    private void LateUpdate()
    {
        theRenderer.sortingOrder = onTopOf.sortingOrder + 1;
    }
}
