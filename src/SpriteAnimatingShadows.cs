/*
 * Drives the scroll speeds of a SpriteScrolling component, or of a SpriteScrollingCinematic when
 * there is none, with a slow sine. Each axis rate is sin(time × 0.01 + phase) × range, so with the
 * defaults the speed swings within ±0.08 over about 628 seconds. Objects whose name contains
 * "BackgroundClouds" get half the X speed.
 */
using UnityEngine;

public class SpriteAnimatingShadows : MonoBehaviour 
{
	protected SpriteScrolling scrollingScript;
	protected SpriteScrollingCinematic scrollingScriptCin;
	public float xOscRange = 0.08f;
	public float xOscPhase = 0.04f;

	public float yOscRange = 0.08f;
	public float yOscPhase = 0.04f;

	protected Vector2 uvOffset = Vector2.zero;

	public Vector2 uvAnimationRate = new Vector2( 0.3f, 0.3f );

	protected void Start ()
	{
		// The cinematic variant is looked up only when no SpriteScrolling is found.
		scrollingScript = GetComponent<SpriteScrolling>();
		if (scrollingScript == null)
		{
			scrollingScriptCin = GetComponent<SpriteScrollingCinematic>();
		}
	}

	protected void Update ()
	{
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

		// The exact name "BackgroundClouds" writes to the cinematic script. Names that contain it
		// with extra text use SpriteScrolling at half speed, and all others use full speed.
		if (gameObject.name == "BackgroundClouds")
		{
			scrollingScriptCin.scrollSpeedX = uvAnimationRate.x * 0.5f;
		}
		else if (scrollingScript != null && !gameObject.name.Contains("BackgroundClouds") )
		{
			scrollingScript.scrollSpeedX = uvAnimationRate.x;
		}
		else if (scrollingScript != null && gameObject.name.Contains("BackgroundClouds"))
		{
			scrollingScript.scrollSpeedX = uvAnimationRate.x * 0.5f;
		}

		// The Y speed is always the full rate.
		if (scrollingScript != null)
		{
			scrollingScript.scrollSpeedY = uvAnimationRate.y;
		}
		else
		{
			scrollingScriptCin.scrollSpeedY = uvAnimationRate.y;
		}
	}
}
