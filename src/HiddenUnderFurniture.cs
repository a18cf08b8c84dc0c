/*
 * Furniture sorted one step above the OnTopOf sprite when that is set, otherwise at the usual
 * depth.
 */
using UnityEngine;

public class HiddenUnderFurniture : Furniture
{
    public SpriteRenderer OnTopOf;

    public override void SetSpriteDepth(int spriteDepth)
    {
        if(OnTopOf != null)
        {
            theRenderer.sortingOrder = OnTopOf.sortingOrder + 1;
        }
        else
        {
            base.SetSpriteDepth(spriteDepth);
        }
    }
}
