/*
 * A bed with several states, shown in state 1 when Dad is in it. It gives a dialog about Dad when
 * used during that time.
 */
using UnityEngine;

public class ParentsBed : MultiStateFurniture
{
    private void Start()
    {
        //Fix on load
        if (Dad.instance.inBed)
        {
            // Runs in Start, after setup, so a Dad who is already in bed shows up in the bed's
            // look.
            GoToState(1);
        }
    }

    public override void InteractWith()
    {
        base.InteractWith();

        //Dad In The Bed
        if (Dad.instance.inBed)
        {
            // When Dad isn't in bed, nothing beyond the base interaction happens.
            DialogManager.instance.DisplayDialog("dadInBed", new Actor[] { Player.instance }, false, null, true);
        }
    }
}
