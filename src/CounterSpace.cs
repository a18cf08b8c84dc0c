/*
 * Interacting shows the "coldCoffee" dialog, with the player and Mom as actors.
 */
using UnityEngine;

public class CounterSpace : Furniture
{
    public override void InteractWith()
    {
        base.InteractWith();
        DialogManager.instance.DisplayDialog("coldCoffee", new Actor[]{Player.instance,Mom.instance},false,null,true);
    }
}
