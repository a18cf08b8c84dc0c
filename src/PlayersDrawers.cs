/*
 * Opens the drawer on interaction and hands out a ThermalVest until the inventory accepts one.
 * Each interaction restarts a one-second timer that closes the drawer with a sound. The drawer
 * state and the vest flag are saved through PlayersDrawersLoadPackage.
 */
using UnityEngine;

public class PlayersDrawers : MultiStateFurniture
{
    public Transform soundSoundSource;
    /// <summary>
    /// Set while the drawer is open, so repeated interactions do not replay the opening sound until
    /// ReturnToClosed clears it.
    /// </summary>
    bool soundStop = false;
    bool dontHave = true;

    public override void Init(Room theParent)
    {
        base.Init(theParent);
        GoToState(0);
    }

    public override void InteractWith()
    {
        base.InteractWith();

        if (!soundStop)
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }
        // Restarting the invoke means the drawer closes one second after the latest interaction,
        // not the first.
        CancelInvoke("ReturnToClosed");
        Invoke("ReturnToClosed", 1);

        if (dontHave)
        {
            ThermalVest addedItem = new ThermalVest();
            // dontHave is only cleared when AddItem returns true, so a refused vest is offered
            // again on the next interaction.
            if (InventoryManager.instance.AddItem(addedItem, 1))
                dontHave = false;
        }

        GoToState(1);
    }
    void ReturnToClosed()
    {
        GoToState(0);
        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", soundSoundSource.position);
        soundStop = false;
    }



    public override FurnitureLoadPackage GetLoadPackage()
    {
        // Saves both the open/closed state and whether the vest is still available.
        return new PlayersDrawersLoadPackage(currState, dontHave);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);
        dontHave = ((PlayersDrawersLoadPackage)package).dontHave2;
    }

    [System.Serializable]
    public class PlayersDrawersLoadPackage : MultiStateFurnitureLoadPackage
    {
        public bool dontHave2;
        public PlayersDrawersLoadPackage(int theState, bool dontHaveState) : base(theState)
        {
            dontHave2 = dontHaveState;
        }

    }
}
