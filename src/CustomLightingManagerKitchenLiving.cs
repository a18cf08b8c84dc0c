/*
 * A lighting manager variant that sets both lists straight from their gradients with no blend
 * toward blendColor. When quickSwitchTint is set, the second list uses
 * customQuickSwitchGradientTwo instead. Init and OnEnable make this object the shared base
 * instance, so mask components register with it.
 */
using UnityEngine;

public class CustomLightingManagerKitchenLiving : CustomLightingManager
{
	public bool quickSwitchTint;
	public Gradient customQuickSwitchGradientTwo;

	public override void Init()
	{
		CustomLightingManager.instance = this;
	}
	
	private void OnEnable()
	{
		CustomLightingManager.instance = this;
	}
	
	private void LateUpdate()
	{
		LightingUpdate();
	}

	public override void LightingUpdate()
	{
		float timePercent = DayNightManager.instance.GetTimeOfDay ();
		
		float duation = 1.0f /  dayNightCycles;
		float newDaYPercent = ExtensionMethods.Remap( timePercent % duation, 0, duation, 0, 1 );
		
		foreach (var mat in customMasks)
		{
			mat.color = customGradient.Evaluate( newDaYPercent );
		}
		
		foreach (var mat in customMasksTwo)
		{
			if ( !quickSwitchTint )
			{
				mat.color = customGradientTwo.Evaluate( newDaYPercent );
			}
			else if ( quickSwitchTint )
			{
				mat.color = customQuickSwitchGradientTwo.Evaluate( newDaYPercent );
			}
		}
	}
}
