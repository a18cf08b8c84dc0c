/*
 * Each use plays the open sound once, shows the open state and closes again after a second. It
 * hands out at most three bananas in total. The remaining count is saved with the state in
 * KitchenSinkLoadPackage.
 */
using UnityEngine;

public class KitchenSink : MultiStateFurniture
{
    [System.Serializable]
    public class KitchenSinkLoadPackage : MultiStateFurnitureLoadPackage
    {
        public int itemCount;

        public KitchenSinkLoadPackage(int theState, int itemCountState) : base(theState) 
        {
            itemCount = itemCountState;
        }
    }


    bool soundStop = false;
    public Transform soundSoundSource;
    /// <summary>
    /// Counts down only when AddItem succeeds, so a refused banana is not lost.
    /// </summary>
    int itemCount = 3;

    public override void Init(Room theParent)
    {
        base.Init(theParent);
        GoToState(0);
    }

    public override void InteractWith()
    {
        base.InteractWith();
        if (soundStop == false)
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
            soundStop = true;
        }
        // Cancelling first means repeated use keeps the sink open until one second after the last
        // use.
        CancelInvoke("ReturnToClosed");
        Invoke("ReturnToClosed", 1.0f);
        if (itemCount > 0)
        {
            Banana banana = new Banana();
            if (InventoryManager.instance.AddItem(banana, 1, true))
                itemCount -= 1;
        }
        else
        {
            itemCount = 0;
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
        return new KitchenSinkLoadPackage(currState, itemCount);
    }

    /// <summary>
    /// The package must be a KitchenSinkLoadPackage, or the cast throws.
    /// </summary>
    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);
        itemCount = ((KitchenSinkLoadPackage)package).itemCount;
    }
}
