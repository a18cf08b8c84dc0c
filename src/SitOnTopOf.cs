/*
 * Keeps this object drawn one sorting order above a target each LateUpdate. Either side may be a
 * plain SpriteRenderer or a SpriteDeformerAnimation, whose meshRender is used. An OnTopOf target
 * takes priority over OnTopOfSpriteDeformer, and without a target nothing changes.
 */
using Medvedya.SpriteDeformerTools;
using UnityEngine;

public class SitOnTopOf : MonoBehaviour
{
    SpriteRenderer theRenderer;
    SpriteDeformerAnimation theDeformerRenderer;

    public SpriteRenderer OnTopOf;
    public SpriteDeformerAnimation OnTopOfSpriteDeformer;

    private void Awake()
    {

        // A SpriteRenderer is preferred if both components exist.
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            theRenderer = gameObject.GetComponent<SpriteRenderer>();
        }
        else if (gameObject.GetComponent<SpriteDeformerAnimation>() != null)
        {
            theDeformerRenderer = gameObject.GetComponent<SpriteDeformerAnimation>();
        }
    }

    private void LateUpdate()
    {
        if (OnTopOf != null)
        {
            if (theRenderer != null)
            {
                // Only when both this object and the target are plain sprites, objects named
                // MicroWave or SoftDrinkCan 2 sit two orders up; a target at 70 gives them 72
                // instead of 71.
                if (gameObject.name != "MicroWave" && gameObject.name != "SoftDrinkCan 2")
                {
                    theRenderer.sortingOrder = OnTopOf.sortingOrder + 1;
                }
                else
                {
                    theRenderer.sortingOrder = OnTopOf.sortingOrder + 2;
                }
            }
            else if (theDeformerRenderer != null)
            {
                theDeformerRenderer.meshRender.sortingOrder = OnTopOf.sortingOrder + 1;
            }
        }
        else if (OnTopOfSpriteDeformer != null)
        {
            if (theRenderer != null)
            {
                theRenderer.sortingOrder = OnTopOfSpriteDeformer.meshRender.sortingOrder + 1;
            }
            else if (theDeformerRenderer != null)
            {
                theDeformerRenderer.meshRender.sortingOrder = OnTopOfSpriteDeformer.meshRender.sortingOrder + 1;
            }
        }
    }
}
