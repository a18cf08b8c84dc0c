/*
 * Toggles the hallway light between on (shadow 1, blend 0) and off (shadow 0, blend 0.5). Each
 * state sets the HallwayShadowStatic shadow and the lighting blend. RoomAwake applies the current
 * state, InteractWith flips it, and the flag is saved through lightSwitchLoadPackage.
 */
using UnityEngine;

public class NightLight : Furniture
{
    [System.Serializable]
    public class lightSwitchLoadPackage : FurnitureLoadPackage
    {
        public bool lightSwitch;

        public lightSwitchLoadPackage(bool lightSwitchState) {
            lightSwitch = lightSwitchState;
        }
    }

    public CustomLightingManager theCustomLightingManager;
    /// <summary>
    /// True means on; the light starts on, and a load replaces this with the saved value.
    /// </summary>
    private bool lightSwitch = true;

    public override void RoomAwake()
    {
        base.RoomAwake();
        //light is always on until edited
        if (lightSwitch)
        {
            // GameObject.Find runs on every call, and a missing HallwayShadowStatic object throws
            // here.
            GameObject.Find("HallwayShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            theCustomLightingManager.blendFactor = 0.0f;

        }
        
        else
        {
            GameObject.Find("HallwayShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            theCustomLightingManager.blendFactor = 0.5f;
        }

    }

    public override void InteractWith()
    {
        base.InteractWith();

        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/LightSwitch", transform.position);

        if (lightSwitch)
        {
            GameObject.Find("HallwayShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            theCustomLightingManager.blendFactor = 0.5f;
            lightSwitch = false;

        }
        else
        {
            GameObject.Find("HallwayShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            theCustomLightingManager.blendFactor = 0.0f;
            lightSwitch = true;
        }
    }
    public override FurnitureLoadPackage GetLoadPackage()
    {
        return new lightSwitchLoadPackage(lightSwitch);
    }

    /// <summary>
    /// Only stores the flag; the shadow and blend change when RoomAwake next runs.
    /// </summary>
    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);
        lightSwitch = ((lightSwitchLoadPackage)package).lightSwitch;
    }
}
