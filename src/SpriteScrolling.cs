/*
 * Scrolls the object each frame by the scroll speeds, with X negated so a positive speed moves it
 * left, and snaps each axis back to originalStartPosition once its absolute local position reaches
 * the tile size. This gives a looping tile. As a UniqueSaveable it saves the live X and Y.
 * LoadPackageData only sets currentPosition, which the transform takes on in Start, and each
 * Update overwrites currentPosition with the live position.
 */
using UnityEngine;

public class SpriteScrolling : UniqueSaveable
{
	public float scrollSpeedX;
	public float scrollSpeedY;

	public float tileSizeX;
	public float tileSizeY;

	public Vector3 originalStartPosition;
	public Vector3 currentPosition;

	void Start ()
	{
		transform.localPosition = currentPosition;
	}

	void Update ()
	{
		currentPosition = transform.localPosition;

		// Translate moves along local axes, scaled to units per second.
		transform.Translate(new Vector3(scrollSpeedX * -1f, scrollSpeedY, 0f) * Time.deltaTime);

		// For example, with tileSizeX 10, a start X of 0 and speed 2, X reaches -10 after about 5
		// seconds; its absolute value 10 is at least 10, so it jumps back to 0.
		if (Mathf.Abs(transform.localPosition.x) >= tileSizeX)
		{
			// Z is forced to 0 on every wrap.
			transform.localPosition = new Vector3(originalStartPosition.x, transform.localPosition.y, 0f);
		}	

		if (Mathf.Abs(transform.localPosition.y) >= tileSizeY)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, originalStartPosition.y, 0f);
		}	
	}

	public override UniqueSaveableLoadPackage GetLoadPackage()
	{
		float currentPositionXState;
		float currentPositionYState;

		currentPositionXState = transform.localPosition.x;
		currentPositionYState = transform.localPosition.y;

		// The save reads the live transform rather than currentPosition, which holds the
		// start-of-frame position.
		return new SpriteScrollingLoadPackage(currentPositionXState, currentPositionYState);
	}

	public override void LoadPackageData(UniqueSaveableLoadPackage package)
	{
		base.LoadPackageData(package);

		// The package must be a SpriteScrollingLoadPackage, since the direct cast throws
		// otherwise.
		float currentPositionXState = ((SpriteScrollingLoadPackage)package).currentPositionX;
		float currentPositionYState = ((SpriteScrollingLoadPackage)package).currentPositionY;

		currentPosition = new Vector3(currentPositionXState, currentPositionYState, 0f);
	}

	[System.Serializable]
	public class SpriteScrollingLoadPackage : UniqueSaveableLoadPackage
	{
		public float currentPositionX;
		public float currentPositionY;

		public SpriteScrollingLoadPackage (float currentPositionXState, float currentPositionYState)
		{
			currentPositionX = currentPositionXState;
			currentPositionY = currentPositionYState;
		}
	}
}
