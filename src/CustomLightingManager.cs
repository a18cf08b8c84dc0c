/*
 * Each LateUpdate, reads the day fraction from DayNightManager and maps it into the current
 * sub-cycle. Every material in both lists is then set to its gradient's colour at that point,
 * lerped toward blendColor by blendFactor. Mask components register materials through the Add
 * methods, so Init or OnEnable must set the static instance before they do.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomLightingManager : MonoBehaviour
{
	public static CustomLightingManager instance;
	
	public float blendFactor;
	public int dayNightCycles = 1;
	public Color32 blendColor = Color.white;
	
	public Gradient customGradient;
	public Gradient customGradientTwo;
	
	protected List<Material> customMasks = new List<Material>();
	protected List<Material> customMasksTwo = new List<Material>();
	
	public virtual void Init()
	{
		instance = this;
	}
	
	private void OnEnable()
	{
		instance = this;
	}
	
	private void LateUpdate()
	{
		LightingUpdate();
	}
	
	public virtual void LightingUpdate()
	{
		float timePercent = DayNightManager.instance.GetTimeOfDay ();
		
		// With dayNightCycles 2 and time 0.7, the duration is 0.5 and the remainder passed to
		// Remap over 0 to 0.5 is 0.2.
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
	}
	
	public void AddCustomMaterialToList( Material mat )
	{
		customMasks.Add(mat);
	}
	
	public void AddSecondCustomMaterialToList( Material mat )
	{
		customMasksTwo.Add(mat);
	}
	
	/// <summary>
	/// Sky materials are dropped here. The outdoors subclass overrides this to keep them.
	/// </summary>
	public virtual void AddSkyrMaterialToList( Material mat )
	{
		
	}
}
