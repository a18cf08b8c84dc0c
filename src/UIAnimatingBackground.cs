/*
 * Scrolls the main texture offset of a SpriteRenderer's material each frame at a slowly
 * oscillating rate. The rate on each axis is sin(time × 0.01 + phase) × range, so with the
 * defaults it stays within ±0.08 over a period of about 628 seconds. Start can also move the
 * object to the world origin. Without a SpriteRenderer, Update does nothing.
 */
using UnityEngine;

public class UIAnimatingBackground : MonoBehaviour 
{

	protected Material textureToAnimate;
	protected SpriteRenderer backgroundMeshRenderer;

	public float xOscRange = 0.08f;
	public float xOscPhase = 0.04f;

	public float yOscRange = 0.08f;
	public float yOscPhase = 0.04f;

	protected Vector2 uvOffset = Vector2.zero;

	public Vector2 uvAnimationRate = new Vector2( 0.3f, 0.3f );
	public string textureName = "_MainTex";

	[SerializeField] protected bool resetPositionToZero = true;

	protected void Start ()
	{
		backgroundMeshRenderer = GetComponent<SpriteRenderer>();
		if(backgroundMeshRenderer != null)
		{
			if(resetPositionToZero)
			{
				backgroundMeshRenderer.transform.position = Vector3.zero;
			}
			// Reading .material gives this renderer its own material instance, so other sprites
			// sharing the asset don't scroll.
			textureToAnimate = backgroundMeshRenderer.material;
		}
	}

	protected void Update ()
	{
		if(textureToAnimate != null)
		{
			// An offset reaching 1 resets to 0, which looks the same on a repeating texture.
			if (uvOffset.x >= 1)
			{
				uvOffset.x = 0f;
			}

			if (uvOffset.y >= 1)
			{
				uvOffset.y = 0f;
			}

			uvAnimationRate.x = Mathf.Sin(Time.time * 0.01f + xOscPhase) * xOscRange;
			uvAnimationRate.y = Mathf.Sin(Time.time * 0.01f + yOscPhase) * yOscRange;
			uvOffset += (uvAnimationRate * Time.deltaTime);

			textureToAnimate.mainTextureOffset = uvOffset;
		}
	}
}
