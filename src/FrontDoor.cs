/*
 * Shows a door dialog that includes Dad when he is out of bed, and a player-only dialog when he is
 * in bed.
 */
using UnityEngine;

public class FrontDoor : Furniture 
{
    public override void InteractWith()
    {
        base.InteractWith();
        if(!Dad.instance.inBed)
        {
            DialogManager.instance.DisplayDialog("frontDoorDad", new Actor[]{Player.instance,Dad.instance},false,null,true);
        }
        else
        {
            DialogManager.instance.DisplayDialog("frontDoorNoDad", new Actor[]{Player.instance},false,null,true);
        }
    }
}
