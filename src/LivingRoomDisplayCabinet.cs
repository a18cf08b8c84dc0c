/*
 * A display cabinet that opens briefly when used and gives the player up to three Poison items,
 * one per successful use. The remaining count is saved with the furniture state. The open and
 * close sounds are paired through the soundStop flag and a one-second timed return to the closed
 * state.
 */
using UnityEngine;

public class LivingRoomDisplayCabinet : MultiStateFurniture
{
    /// <summary>
    /// True between the open sound and the close sound, so repeated uses while open don't replay
    /// the open sound.
    /// </summary>
    private bool soundStop = false;
    public Transform soundSoundSource;

    /// <summary>
    /// Poison items left to hand out. It only drops when the inventory accepts an item.
    /// </summary>
    private int itemCount = 3;

    [System.Serializable]
    public class LivingRoomDisplayCabinetLoadPackage : MultiStateFurniture.MultiStateFurnitureLoadPackage
    {
        public int itemCount;

        public LivingRoomDisplayCabinetLoadPackage(int theState, int itemCountState) : base(theState)
        {
            itemCount = itemCountState;
        }
    }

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
            // Played at the assigned soundSoundSource transform, which must be set in the
            // inspector.
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }

        //Close it after some time
        CancelInvoke("ReturnToClosed");
        // Restarting the timer on every use means rapid uses keep it open, and only one close
        // happens, one second after the last use.
        Invoke("ReturnToClosed", 1.0f);

        // Example: starting at 3, three accepted pickups leave 0, and later uses only open the
        // cabinet.
        if (itemCount > 0)
        {
            Poison addPoison = new Poison();
            if (InventoryManager.instance.AddItem(addPoison, 1, true))
                itemCount--;
        }
        else
        {
            // Clamps any value below zero, such as one from loaded data, back to 0.
            itemCount = 0;
        }

        //Open
        GoToState(1);
    }

    private void ReturnToClosed()
    {
        GoToState(0);

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
        soundStop = false;
    }

    public override FurnitureLoadPackage GetLoadPackage()
    {
        // currState comes from MultiStateFurniture and is saved next to the item count.
        return new LivingRoomDisplayCabinetLoadPackage(currState, itemCount);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        itemCount = ((LivingRoomDisplayCabinetLoadPackage)package).itemCount;
    }
}
