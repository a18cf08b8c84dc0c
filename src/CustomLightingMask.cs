/*
 * On Awake, registers this object's sprite material with the current lighting manager, in the
 * second list if secondMaterial is set and otherwise the main list.
 */
using UnityEngine;

public class CustomLightingMask : MonoBehaviour
{
	private SpriteRenderer sRenderer;
	public bool secondMaterial;
	
	private void Awake()
	{
		sRenderer = GetComponent<SpriteRenderer>();
		
		if (sRenderer != null)
		{
			if ( !secondMaterial )
			{
				CustomLightingManager.instance.AddCustomMaterialToList (sRenderer.material);
			}
			else
			{
				CustomLightingManager.instance.AddSecondCustomMaterialToList (sRenderer.material);
			}
		}
	}
}
