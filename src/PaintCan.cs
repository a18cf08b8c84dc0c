/*
 * After the base interaction, shows the paintCan dialog to the player.
 */
using UnityEngine;

public class PaintCan : MoveableFurniture
{
    public override void InteractWith()
    {
        base.InteractWith();
        DialogManager.instance.DisplayDialog("paintCan", new Actor[] { Player.instance }, false, null);
    }
}
