/*
 * Loops the same scrolling and tile wrap as SpriteScrolling but without saving. Awake sets the
 * world position from currentPosition, and Update records the world position while it wraps on the
 * local position.
 */
using UnityEngine;

public class SpriteScrollingCinematic : MonoBehaviour
{
	public float scrollSpeedX;
	public float scrollSpeedY;

	public float tileSizeX;
	public float tileSizeY;

	public Vector3 originalStartPosition;
	public Vector3 currentPosition;

	void Awake ()
	{
		// This uses world position, not local, and runs in Awake, before any Start.
		transform.position = currentPosition;
	}

	void Update ()
	{
		// currentPosition stores the world position here.
		currentPosition = transform.position;

		transform.Translate(new Vector3(scrollSpeedX * -1f, scrollSpeedY, 0f) * Time.deltaTime);

		if (Mathf.Abs(transform.localPosition.x) >= tileSizeX)
		{
			transform.localPosition = new Vector3(originalStartPosition.x, transform.localPosition.y, 0f);
		}	

		if (Mathf.Abs(transform.localPosition.y) >= tileSizeY)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, originalStartPosition.y, 0f);
		}	
	}
}
