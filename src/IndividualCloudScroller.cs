using UnityEngine;

/// <summary>
/// Moves one cloud sprite left each frame and wraps it back by twice the coverage, rerolling its
/// look on every wrap.
/// </summary>
public class IndividualCloudScroller : MonoBehaviour {

	/// <summary>
	/// Half the width of the scroll band in local units; a cloud wraps once x reaches -coverage.
	/// </summary>
	public float coverage = 64.0f;
	public float cloudScrollSpeed = 25.0f;
	public float offset; //which point in the path this segment belongs, so we know where to put it 
	public int randomseed; //so that we can repeat the clouds throughout the game 

	string cloudType; //keeps track of what kind of cloud the child is, since this has both types as a child
	int visible; //figures out whether or not the cloud is rendered 
	int flip; //figures out whether the cloud is flipped or not, since there are two directions that it can face 
	float size; //keeps track of a size multiplier 

	#region Initialization Uhhh...

	/// <summary>
	/// Must run before the first wrap, since cloudType stays null otherwise and CloudDesign then
	/// does nothing.
	/// </summary>
	public void Init () {

		//finds out what type of cloud it is, then calls cloud design 
		if (GetComponent<SpriteRenderer> ().sprite.name.StartsWith ("Big")) {

			cloudType = "Big";
		} else if (GetComponent<SpriteRenderer> ().sprite.name.StartsWith ("Small")) {

			cloudType = "Small";
		}

		//seeds the random values 
		Random.InitState (randomseed);

		CloudDesign (true);
	}

	#endregion 

	#region Cloud Management

	/// <summary>
	/// Update runs whether or not Init was called; without Init the cloud scrolls at the inspector
	/// speed and is never redesigned.
	/// </summary>
	void Update () {
	
		//moves the cloud to the left 
		transform.localPosition += new Vector3(-cloudScrollSpeed * Time.deltaTime, 0, 0);

		//if the cloud falls off the screen, call the part that figures out how to change the size, visibility, speed,
		// and location of the cloud 
		if (transform.localPosition.x <= -coverage) {
			
			// Only the x position wraps; y is rerolled and x keeps the overshoot past -coverage.
			CloudDesign (false);
		}
	}

	/// <summary>
	/// The sprite name must start with "Big" or "Small"; any other name leaves size, speed and
	/// position untouched.
	/// </summary>
	void CloudDesign(bool firstTime) {

		//if it is a bid cloud... 
		if (cloudType == "Big") {

			//determines visibility, and flips if necessary 
			visible = Random.Range (1, 5);

			// Integer Range excludes the top value, so visible is 1 to 4 and a cloud is hidden one
			// time in four.
			if (visible == 1) {
			
				GetComponent<SpriteRenderer> ().enabled = false;
			} else {
			
				GetComponent<SpriteRenderer> ().enabled = true; 
			}

			// Integer Range gives 1 or 2, so an even chance of facing either way.
			flip = Random.Range (1, 3);

			if (flip == 1) {

				transform.localScale = new Vector3 (-1, transform.localScale.y, transform.localScale.z);
			} else {

				transform.localScale = new Vector3 (1, transform.localScale.y, transform.localScale.z);
			}

			//figures out the size 
			size = Random.Range (1, 3);
			// Integer Range(1, 3) yields 1 or 2, so big clouds are only ever normal or double
			// size; x keeps the flip sign, e.g. -1 * 2 = -2.
			transform.localScale = new Vector3 (transform.localScale.x * size, size, transform.localScale.z);

			//figures out where to place it 
			if (firstTime) {

				// The first layout spreads clouds along the path by offset; later ones keep the
				// current x so the wrap below decides it.
				transform.position = new Vector3 (offset, Random.Range (-16f, 16f), transform.position.z);
			} else {

				transform.position = new Vector3 (transform.position.x, Random.Range (-16f, 16f), transform.position.z);
			}

			//how fast to scroll it 
			cloudScrollSpeed = Random.Range (10f, 15f);

			//if its a small cloud... 
		} else if (cloudType == "Small") {

			//determines visibility, and flips if necessary 
			visible = Random.Range (1, 5);

			if (visible == 1) {

				GetComponent<SpriteRenderer> ().enabled = false;
			} else {

				GetComponent<SpriteRenderer> ().enabled = true; 
			}

			flip = Random.Range (1, 3);

			if (flip == 1) {

				transform.localScale = new Vector3 (-1, transform.localScale.y, transform.localScale.z);
			} else {

				transform.localScale = new Vector3 (1, transform.localScale.y, transform.localScale.z);
			}

			//figures out the size 
			size = Random.Range (.5f, 1f);
			// Float Range here, so small clouds take any size from 0.5 to 1.
			transform.localScale = new Vector3 (transform.localScale.x * size, size, transform.localScale.z);

			//figures out where to place it 
			if (firstTime) {

				transform.position = new Vector3 (offset, Random.Range (-16f, 16f), transform.position.z);
			} else {

				transform.position = new Vector3 (transform.position.x, Random.Range (-16f, 16f), transform.position.z);
			}

			//how fast to scroll it 
			cloudScrollSpeed = Random.Range (5f, 10f);
		}

		//sends it back to the right if it falls off the left 
		if (!firstTime) {
		
			// With coverage 64 a cloud at x = -64 lands at 64, the right edge of the band.
			transform.localPosition += new Vector3(coverage * 2, 0, 0);
		}
	}

	#endregion 
}
