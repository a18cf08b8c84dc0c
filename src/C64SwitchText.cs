/*
 * Shows a sequence of text lines on a UILabel, one step every six seconds, and loads the "Main"
 * scene after the last line or as soon as any key is held. Certain step indices also toggle the
 * scene's images. Step 9 blanks the label, swaps the computer images for Images[3] and holds for
 * an extra 18 seconds. Step 3 starts theme music. The didFunction flag makes sure only one
 * SwitchText coroutine runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class C64SwitchText : MonoBehaviour 
{
	public GameObject[] Images;
	public string[] Text;
	UILabel myLabel;

	int index;
	/// <summary>
	/// Starts true so the first Update launches the first step at once; it is false while a step is
	/// waiting.
	/// </summary>
	bool didFunction = true;

	void Start () 
	{
		myLabel = GetComponent<UILabel>();
	}

	void Update () 
	{
		if (Input.anyKey)
		{
			SceneManager.LoadScene("Main");
		}

		if (didFunction)
		{
			StartCoroutine(SwitchText());
		}
	}

	IEnumerator SwitchText()
	{
		didFunction = false;

		yield return new WaitForSeconds(6f);

		if (index <= Text.Length - 1)
		{
			// Step 9 shows no text. With its extra wait, this step lasts 24 seconds in total, and
			// it needs Text to hold at least ten entries and Images at least four.
			if (index != 9)
			{
				myLabel.text = Text[index];
			}
			else if (index == 9)
			{
				myLabel.text = string.Empty;
				Images[0].SetActive(false); //computer screen
				Images[1].SetActive(false); //computer monitor
				Images[2].SetActive(false); //computer keyboard

				Images[3].SetActive(true); //empty room
				yield return new WaitForSeconds(18f);
			}

			if (index == 0)
			{
				Images[0].SetActive(true); //computer screen
				Images[1].SetActive(true); //computer monitor
			}

			if (index == 3)
			{
				// Runs as a separate coroutine, so the music starts one second after the fourth
				// line without delaying the text sequence.
				StartCoroutine(PlayTheme());
			}

			// Brings back the three computer images hidden at step 9; Images[3] is left active.
			if (index == 10)
			{
				Images[2].SetActive(true); //computer keyboard
				Images[0].SetActive(true); //computer screen
				Images[1].SetActive(true); //computer monitor
			}

			if (index == 14)
			{
				Images[0].SetActive(false); //computer screen
				Images[1].SetActive(false); //computer monitor
			}

			// The index only advances in the in-range branch; once it passes the last entry, the
			// next step loads the scene.
			index++;
		}
		else
		{
			Images[0].SetActive(false); //computer screen
			Images[1].SetActive(false); //computer monitor
			SceneManager.LoadScene("Main");
		}

		didFunction = true;
	}

	IEnumerator PlayTheme()
	{
		yield return new WaitForSeconds(1f);
		MusicSelector.instance.PlayTrack(1, false);
	}
}
