/*
 * Shows the player an art appreciation dialog each time the easel is interacted with.
 */
using UnityEngine;

public class ArtistEasel : Furniture
{    
    public override void InteractWith()
    {
        base.InteractWith();

        DialogManager.instance.DisplayDialog("artAppreciation", new Actor[] { Player.instance }, false, null, true);    
    }

}
