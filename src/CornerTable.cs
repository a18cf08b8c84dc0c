/*
 * Interacting with the corner table shows the player a fixed "pawnedBowl" dialog.
 */
using UnityEngine;

public class CornerTable : Furniture
{

    public override void InteractWith()
    {
        base.InteractWith();
        DialogManager.instance.DisplayDialog("pawnedBowl", new Actor[]{Player.instance},false,null,true);
    }
}
