/*
 * Switches the bedroom lighting between two setups. When lightSwitch is true, the three bedroom
 * shadow objects use variant 1 and the lighting blend is 0; when it is false, they use variant 0
 * and the blend is 0.5. InteractWith plays a switch sound, applies the opposite setup and flips
 * the flag. RoomAwake reapplies the setup for the current flag, and the flag is saved and restored
 * through PlayerLampLoadPackage.
 */
using UnityEngine;

public class PlayerLamp : Furniture
{
    public CustomLightingManager theCustomLightingManager;
    bool lightSwitch = true;
    public Transform soundSoundSource;


	public override void RoomAwake()
	{
		base.RoomAwake();
		if (lightSwitch)
        {
            // Each shadow object is looked up by name on every call, so all three must exist in
            // the scene with a SwitchRoomShadow component.
            GameObject.Find("PlayerBedroomShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            GameObject.Find("PlayerBedroomShadowMoveable").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            GameObject.Find("PlayerBedroomCastShadows").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
            theCustomLightingManager.blendFactor = 0;
        }
        else
        {
            GameObject.Find("PlayerBedroomShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            GameObject.Find("PlayerBedroomShadowMoveable").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            GameObject.Find("PlayerBedroomCastShadows").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
            theCustomLightingManager.blendFactor = 0.5f;
        }
    }

    public override void InteractWith()
	{
		base.InteractWith();
        // The sound plays at soundSoundSource rather than at the lamp itself.
        FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/LightSwitch", soundSoundSource.position);
		if (lightSwitch)
		{
			GameObject.Find("PlayerBedroomShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
			GameObject.Find("PlayerBedroomShadowMoveable").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
			GameObject.Find("PlayerBedroomCastShadows").GetComponent<SwitchRoomShadow>().ShadowNumber = 0;
			theCustomLightingManager.blendFactor = 0.5f;
			lightSwitch = false;
        }
        else
		{
			GameObject.Find("PlayerBedroomShadowStatic").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
			GameObject.Find("PlayerBedroomShadowMoveable").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
			GameObject.Find("PlayerBedroomCastShadows").GetComponent<SwitchRoomShadow>().ShadowNumber = 1;
			theCustomLightingManager.blendFactor = 0f;
			lightSwitch = true;
		}
    }
    public override FurnitureLoadPackage GetLoadPackage()
    {
        return new PlayerLampLoadPackage(lightSwitch);
    }

    /// <summary>
    /// The package must be a PlayerLampLoadPackage or the cast throws; the restored flag is only
    /// applied on the next RoomAwake or InteractWith.
    /// </summary>
    public override void LoadPackageData(FurnitureLoadPackage package)
    {
        base.LoadPackageData(package);
        lightSwitch = ((PlayerLampLoadPackage)package).lightSwitch;
    }

    [System.Serializable]
    public class PlayerLampLoadPackage : FurnitureLoadPackage
    {
        public bool lightSwitch;

        public PlayerLampLoadPackage(bool lightSwitchState)
        {
            lightSwitch = lightSwitchState;
        }
    }
}
