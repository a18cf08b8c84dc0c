/*
 * Adds a third, sky list to the base lighting manager. Each LateUpdate tints the main, second and
 * sky materials from their own gradients at the same day position, each lerped toward blendColor
 * by blendFactor. The override of AddSkyrMaterialToList is what fills the sky list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomLightingManagerOutdoors : CustomLightingManager
{
	public Gradient skyGradient;

	List<Material> skyMasks = new List<Material>();
	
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
			mat.color = Color32.Lerp(customGradient.Evaluate( newDaYPercent ), blendColor, blendFactor);
		}
		
		foreach (var mat in customMasksTwo)
		{
			mat.color = Color32.Lerp(customGradientTwo.Evaluate( newDaYPercent ), blendColor, blendFactor);
		}
		
		foreach (var mat in skyMasks)
		{
			mat.color = Color32.Lerp(skyGradient.Evaluate( newDaYPercent ), blendColor, blendFactor);
		}
	}
	
	public override void AddSkyrMaterialToList( Material mat )
	{
		skyMasks.Add(mat);
	}
}
