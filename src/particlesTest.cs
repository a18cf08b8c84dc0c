using UnityEngine;

public class particlesTest : MonoBehaviour {
	public bool happytest;

	// Update is called once per frame
	void Update () {
		// Hides the particle renderer once per tick of the flag, then clears the flag so it runs
		// only once.
		if(happytest)
		{
			GetComponent<ParticleSystemRenderer>().enabled = false;
			happytest = !happytest;
		}
	}
}
