/*
 * Lets the player switch off the living-room TV once Dad is in bed. Doing so darkens the room
 * through its shadows and lighting, stops the TV sound and awards karma. TVoff is the only saved
 * state: Start reapplies the off look, and InteractWith goes through a dialog to a yes/no choice
 * whose callbacks either turn the TV off or just hand control back.
 */
using UnityEngine;

public class TV : Furniture
{
    //Bool
    public bool TVoff = false;
    /// <summary>
    /// Setting its quickSwitchTint flag switches the room's tint when the TV goes off.
    /// </summary>
    public CustomLightingManagerKitchenLiving theCustomLightingManager;
    private FMODUnity.StudioEventEmitter stopStartSounds;

    /// <summary>
    /// Each shadow gets ShadowNumber 1 while the TV is off.
    /// </summary>
    public SwitchRoomShadow[] livingRoomShadows;

    //Loading things
    [System.Serializable]
    public class TVLoadPackage : FurnitureLoadPackage
    {
        public bool TVoff;

        public TVLoadPackage(bool TVState)
        {
            TVoff = TVState;
        }
    }

    // Use this for initialization
    void Start()
    {
        //Load status, dev note: must be in Start() to load after data is loaded!
        if (TVoff)
        {
            // Loading does the same visual steps as AcceptHelpQuest, but without karma or the
            // inventory flag.
            foreach (SwitchRoomShadow shadow in livingRoomShadows)
            {
                shadow.ShadowNumber = 1;
            }
            theCustomLightingManager.quickSwitchTint = true;
            // Looks up the emitter by the object name "TVSound" each time, so that object must
            // exist in the scene.
            stopStartSounds = GameObject.Find("TVSound").GetComponent<FMODUnity.StudioEventEmitter>();
            stopStartSounds.Stop();
        }
    }

    public override void InteractWith()
    {
        base.InteractWith();

        //CAN ONLY TURN OFF TV IF DAD IS IN BED
        if (!TVoff && !Dad.instance.inBed)
        {
            // Refuses while Dad is still up.
            DialogManager.instance.DisplayDialog("dadTV", new Actor[] { Player.instance }, true, null, false);
        }
        //Can turn off TV
        else if (!TVoff && Dad.instance.inBed)
        {
            // TvOffChoice runs as the callback when this dialog ends, which opens the yes/no box.
            DialogManager.instance.DisplayDialog("badNews", new Actor[] { Player.instance }, false, TvOffChoice, false);
        }
        //TV is off already
        else if (TVoff)
        {
            DialogManager.instance.DisplayDialog("TVoff", new Actor[] { Player.instance }, false, null, true);
        }

    }

    //Turns off the TV (yes no box)
    void TvOffChoice()
    {
        // Both options lead to a callback that sets PlayerControlled back to true.
        ChoiceBox.instance.DisplayChoice("Turn off TV?", new ChoiceBox.ChoiceOption[] { new ChoiceBox.ChoiceOption("Yes", AcceptHelpQuest), new
                                ChoiceBox.ChoiceOption("No", DontAccept) }, false);
    }

    //If TVoffChoice is yes
    void AcceptHelpQuest()
    {
        TVoff = true;
        // Also records the TV being off on the InventoryManager, which Start doesn't do when it
        // reapplies the off state.
        InventoryManager.instance.dadTVoff = true;
        foreach (SwitchRoomShadow shadow in livingRoomShadows)
        {
            shadow.ShadowNumber = 1;
        }
        theCustomLightingManager.quickSwitchTint = true;
        stopStartSounds = GameObject.Find("TVSound").GetComponent<FMODUnity.StudioEventEmitter>();
        stopStartSounds.Stop();
        Player.instance.PlayerControlled = true;
        // Karma is only granted here; the TV can't be turned back on, so this path runs once per
        // saved state.
        PersistantStatsManager.instance.AddKarma(1);
        TextMessages.instance.TextAnimation("+1 Karma \"Peace At Last\"");
    }

    //If TVoffChoice is no
    void DontAccept()
    {
        // Choosing "No" only gives control back; the TV stays on and can be offered again.
        Player.instance.PlayerControlled = true;
    }

    public override FurnitureLoadPackage GetLoadPackage()
    {
        return new TVLoadPackage(TVoff);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        TVoff = ((TVLoadPackage)package).TVoff;
    }
}
