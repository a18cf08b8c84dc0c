/*
 * Door that also sets the player's Climb animator flag when used.
 */
using UnityEngine;

public class TreehouseDoor : Door {

    public override void InteractWith()
    {
        base.InteractWith();
        Player.instance.theAnimator.SetBool("Climb", true);
    }


}
