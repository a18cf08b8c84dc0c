/*
 * Keeps this object drawn just behind a target by setting its sorting order to the target's order
 * minus distBehind each LateUpdate. Either side may be a plain SpriteRenderer or a
 * SpriteDeformerAnimation, whose meshRender is used. A Behind target takes priority over
 * BehindSpriteDeformer.
 */
using Medvedya.SpriteDeformerTools;
using UnityEngine;

public class SitBehind : MonoBehaviour
{
    SpriteRenderer theRenderer;
    SpriteDeformerAnimation theDeformerRenderer;

    public SpriteRenderer Behind;
    public SpriteDeformerAnimation BehindSpriteDeformer;
    /// <summary>
    /// With a target order of 70 and distBehind 1, this object gets 69.
    /// </summary>
    public int distBehind = 1;

    private void Awake()
    {
        // A SpriteRenderer is preferred if both components exist; with neither, LateUpdate does
        // nothing.
        if(gameObject.GetComponent<SpriteRenderer>() != null)
        {
            theRenderer = gameObject.GetComponent<SpriteRenderer>();
        }
        else if(gameObject.GetComponent<SpriteDeformerAnimation>() != null)
        {
            theDeformerRenderer = gameObject.GetComponent<SpriteDeformerAnimation>();
        }
    }

    private void LateUpdate()
    {
        if (theRenderer != null)
        {
            if(Behind != null)
            {
                theRenderer.sortingOrder = Behind.sortingOrder - distBehind;
            }
            else if(BehindSpriteDeformer != null)
            {
                theRenderer.sortingOrder = BehindSpriteDeformer.meshRender.sortingOrder - distBehind;
            }
        }
        else if (theDeformerRenderer != null)
        {
            if (Behind != null)
            {
                theDeformerRenderer.meshRender.sortingOrder = Behind.sortingOrder - distBehind;
            }
            else if (BehindSpriteDeformer != null)
            {
                theDeformerRenderer.meshRender.sortingOrder = BehindSpriteDeformer.meshRender.sortingOrder - distBehind;
            }
        }
    }
}
