using UnityEngine;

/// <summary>
/// Lamp that switches the parents' room shadow and light blend. It gives karma once, for lights out
/// with Bro in the crib and Dad in bed.
/// </summary>
public class ParentsBedsideLockerRight : Furniture
{
    public bool lightSwitch = true;

    public CustomLightingManager theCustomLightingManager;

    public Transform soundSoundSource;

    private bool gotKarma = false;

    [System.Serializable]
    public class lampSwitchLoadPackage : FurnitureLoadPackage //need our own class because saving outside of 0 is bad serializabled
    {
        public bool lightSwitch;
        public bool gotKarma;

        public lampSwitchLoadPackage(bool lightSwitchState, bool gotKarmaState)
        {
            lightSwitch = lightSwitchState;
            gotKarma = gotKarmaState;
        }
    }

    /// <summary>
    /// Start applies the loaded switch state: on gives shadow 1 and blend 0, off gives shadow 0 and
    /// blend 0.5.
    /// </summary>
    void Start()
    {
        if(lightSwitch)
        {
            GameObject parentsRoomShadow = GameObject.Find("ParentsRoomShadowStatic");
            parentsRoomShadow.GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            //the code here here will be the one to change the alpha for the lamp (in Start())
            theCustomLightingManager.blendFactor = 0f;
        }
        else
        {
            GameObject parentsRoomShadow = GameObject.Find("ParentsRoomShadowStatic");
            parentsRoomShadow.GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            //the code here here will be the one to change the alpha for the lamp (in Start())
            theCustomLightingManager.blendFactor = 0.5f;
        }

    }

    public override void InteractWith()
    {
        base.InteractWith();

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/LightSwitch", soundSoundSource.position);
        if (lightSwitch)
        {
            GameObject parentsRoomShadow = GameObject.Find("ParentsRoomShadowStatic");
            parentsRoomShadow.GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            //the code here here will be the one to change the alpha for the lamp (in InteractingWith())
            theCustomLightingManager.blendFactor = 0.5f;
            lightSwitch = false;
        }
        else
        {
            GameObject parentsRoomShadow = GameObject.Find("ParentsRoomShadowStatic");
            parentsRoomShadow.GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            //the code here here will be the one to change the alpha for the lamp (in InteractingWith())
            theCustomLightingManager.blendFactor = 0f;
            lightSwitch = true;
            // gotKarma is saved, so the karma is given at most once even across loads.
            if(BabyBro.instance.IsInCrib && Dad.instance.inBed && !gotKarma)
            {
                PersistantStatsManager.instance.AddKarma(1);
                TextMessages.instance.TextAnimation("+1 Karma \"Lights Out\"");
                gotKarma = true;
            }
        }



    }

    public override FurnitureLoadPackage GetLoadPackage()
    {
        return new lampSwitchLoadPackage(lightSwitch, gotKarma);
    }

    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);

        //Slight fix, we need to restore to previous
        lightSwitch = ((lampSwitchLoadPackage)package).lightSwitch;
        gotKarma = ((lampSwitchLoadPackage)package).gotKarma;
    }
}
