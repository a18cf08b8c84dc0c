using UnityEngine;

/// <summary>
/// Toy box that can be dragged over the teddy and hide it.
/// </summary>
public class ToyBox : DragableFurniture
{
    private HiddenUnderItem theTeddy;

    public override void RoomActivate()
    {
        base.RoomActivate();
        GameObject theItem = GameObject.Find("Teddy");

        //Get hidden item
        if (theItem != null)
        {
            theTeddy = theItem.GetComponent<HiddenUnderItem>();
        }
    }

    //Used to stop pull the teddy if we are going to pull it in the toy box
    public override void DetatchFromPlayer()
    {
        base.DetatchFromPlayer();

        GameObject theItem = GameObject.Find("Teddy");

        // The teddy is looked up again by name, as it may not have been found in RoomActivate.
        if (theItem != null)
        {
            theTeddy = theItem.GetComponent<HiddenUnderItem>();
            theTeddy.SetColliderEnabled(!this.theCollider.OverlapPoint(theTeddy.GetColliderCenterWorldPosition()));
        }
    }
}
