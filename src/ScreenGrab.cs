/*
 * A single instance, with later copies destroying their GameObject in Awake. Pressing P saves a
 * screenshot to a fixed folder, numbered 0, 1, 2 and so on within a session.
 */
using UnityEngine;

public class ScreenGrab : MonoBehaviour 
{
	int grabcounter;

	static ScreenGrab Instance;
	public static ScreenGrab instance {	get { return Instance; } }

	void Awake () 
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
			return;
		}
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			// The final argument 1 captures at normal resolution.
			Application.CaptureScreenshot("/Users/fensalin/Desktop/Screenshots/Screenshot" + grabcounter + ".png", 1);
			grabcounter ++;
		}
	}
}
