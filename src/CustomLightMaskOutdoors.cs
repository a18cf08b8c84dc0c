/*
 * On Awake, gives this object's sprite material to the current lighting manager. It uses the
 * second list if secondMaterial is set, otherwise the sky list if skyMaterial is set, otherwise
 * the main list. The base manager ignores sky materials, and CustomLightingManager.instance must
 * already be set.
 */
using UnityEngine;

public class CustomLightMaskOutdoors : MonoBehaviour
{
	private SpriteRenderer sRenderer;
	public bool secondMaterial;
	public bool skyMaterial;
	
	private void Awake()
	{
		sRenderer = GetComponent<SpriteRenderer>();
		
		if (sRenderer != null)
		{
			if (secondMaterial)
			{
				CustomLightingManager.instance.AddSecondCustomMaterialToList (sRenderer.material);
			}
			else if (skyMaterial)
			{
				CustomLightingManager.instance.AddSkyrMaterialToList (sRenderer.material);
			}
			else
			{
				CustomLightingManager.instance.AddCustomMaterialToList (sRenderer.material);
			}
		}
	}
}
