/*
 * Moves this object every frame by (-scrollSpeedX, scrollSpeedY) per second. When an axis's local
 * position reaches that axis's tile size in magnitude, only that axis snaps back to its start
 * value. Init must run first, or the start is the zero vector.
 */
using UnityEngine;

public class CloudScroller : MonoBehaviour {

	public float scrollSpeedX;
	public float scrollSpeedY;
	public float tileSizeX;
	public float tileSizeY;

	Vector3 startPosition;

	public void Init()
	{
		startPosition = transform.localPosition;
	}

	void Update () 
	{
		transform.Translate(new Vector3(scrollSpeedX * -1, scrollSpeedY, 0) * Time.deltaTime);

		if (Mathf.Abs(transform.localPosition.x) >= tileSizeX)
		{
			transform.localPosition = new Vector3(startPosition.x, transform.localPosition.y, 0);
		}
		
		if (Mathf.Abs(transform.localPosition.y) >= tileSizeY)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, startPosition.y, 0);
		}
	}
}
