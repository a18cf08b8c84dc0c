/*
 * Vanity that opens briefly when used and gives the player one Batteries item, then only opens
 * afterwards. The remaining count is saved alongside the multi-state furniture state.
 */
using UnityEngine;

public class ParentsVanity : MultiStateFurniture
{
    private bool soundStop = false;
    public Transform soundSoundSource;

    /// <summary>
    /// One item to give. It drops only when the inventory accepts the batteries.
    /// </summary>
    private int itemCount = 1;

    [System.Serializable]
    public class ParentsVanityLoadPackage : MultiStateFurniture.MultiStateFurnitureLoadPackage
    {
        public int itemCount;

        public ParentsVanityLoadPackage(int theState, int itemCountState) : base(theState)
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
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }

        //Close it after some time
        CancelInvoke("ReturnToClosed");
        // Re-arming the timer on each use keeps the vanity open until one second after the last
        // use.
        Invoke("ReturnToClosed", 1.0f);

        //Only give one item
        if (itemCount > 0)
        {
            Batteries addBatteries = new Batteries();
            // If AddItem returns false, the count stays at 1 and a later use tries again.
            if (InventoryManager.instance.AddItem(addBatteries, 1, true))
                itemCount--;
        }
        else
        {
            // Pulls any value below zero back to 0.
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
        return new ParentsVanityLoadPackage(currState, itemCount);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        // Only the item count is read here; the rest of the package goes to the base loader.
        itemCount = ((ParentsVanityLoadPackage)package).itemCount;
    }
}
