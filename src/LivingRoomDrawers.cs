/*
 * Drawers that open when used and close by themselves one second after the last use, with an open
 * sound once per opening and a close sound on each timed close.
 */
using UnityEngine;

public class LivingRoomDrawers : MultiStateFurniture
{
    /// <summary>
    /// Set after the open sound and cleared in ReturnToClosed, so the open sound plays once per
    /// opening.
    /// </summary>
    private bool soundStop = false;
    public Transform soundSoundSource;

    public override void Init(Room theParent)
    {
        base.Init(theParent);

        GoToState(0);
    }

    public override void InteractWith()
    {
        base.InteractWith();

        //Sound
        if (!soundStop)
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }

        //Close it after some time
        CancelInvoke("ReturnToClosed");
        // Any pending close is cancelled first, so repeated uses push the close back rather than
        // queueing several closes.
        Invoke("ReturnToClosed", 1.0f);

        //Open
        GoToState(1);
    }

    /// <summary>
    /// Invoked by name from InteractWith, so renaming this method breaks the timed close.
    /// </summary>
    private void ReturnToClosed()
    {
        GoToState(0);

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
        soundStop = false;
    }
}
