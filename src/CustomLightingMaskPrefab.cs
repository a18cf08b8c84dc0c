/*
 * Registers this object's sprite material only when Init is called, not on Awake. It caches
 * whichever lighting manager instance is current at that call and chooses the list by
 * secondMaterial.
 */
using UnityEngine;

public class CustomLightingMaskPrefab : MonoBehaviour 
{
	private SpriteRenderer sRenderer;
	public bool secondMaterial;
	
	CustomLightingManager theLightingManager;

	public void Init()
	{
		theLightingManager = CustomLightingManager.instance;

		sRenderer = GetComponent<SpriteRenderer>();
		
		if (sRenderer != null)
		{
			if ( !secondMaterial )
			{
				theLightingManager.AddCustomMaterialToList (sRenderer.material);
			}
			else
			{
				theLightingManager.AddSecondCustomMaterialToList (sRenderer.material);
			}
		}
	}
}
