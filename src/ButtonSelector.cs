/*
 * Drives menu selection from keyboard or gamepad. Awake gathers every descendant whose name
 * contains "Button" and highlights the one at index by enabling its FlashButton and disabling all
 * the others. Each frame, down or right steps forward and up or left steps back, with both
 * directions wrapping. An action key then starts the "FakeClick" coroutine on the selected
 * object's Button. Each collected object is expected to carry a FlashButton, and the selected one
 * a Button.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonSelector : MonoBehaviour
{
	/// <summary>
	/// Filled in depth-first order, so that order sets the navigation order.
	/// </summary>
	private List<GameObject> buttonBank = new List<GameObject>();

	/// <summary>
	/// Starts at 0, so the first button found is highlighted first.
	/// </summary>
	private int index;

	private bool axisOnce;

	private void Awake()
	{
		GetAllButtons(ref buttonBank, base.transform);
		axisOnce = false;
		foreach (GameObject button in buttonBank)
		{
			// IndexOf finds the first match. Duplicates are kept out of the list, so this equals
			// the loop position.
			if (buttonBank.IndexOf(button) == index)
			{
				button.GetComponent<FlashButton>().enabled = true;
			}
			else
			{
				button.GetComponent<FlashButton>().enabled = false;
			}
		}
	}

	private void Update()
	{
		// Down or right selects the next button and wraps from the last to the first. Digital
		// presses act on the frame they go down. Analog input acts past 0.8 while axisOnce is
		// false; it clears once both axes are back inside 0.8.
		if (axisOnce && Input.GetAxis("HORIZONTAL") >= -0.8f && Input.GetAxis("HORIZONTAL") <= 0.8f && Input.GetAxis("VERTICAL") >= -0.8f && Input.GetAxis("VERTICAL") <= 0.8f)
		{
			axisOnce = false;
		}
		if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0f) || (Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") > 0f) || (Input.GetAxis("VERTICAL") < -0.8f && !axisOnce) || (Input.GetAxis("HORIZONTAL") > 0.8f && !axisOnce))
		{
			axisOnce = true;
			index++;
			// With 3 buttons, index 2 becomes 3 and wraps to 0.
			if (index >= buttonBank.Count)
			{
				index = 0;
			}
			foreach (GameObject button in buttonBank)
			{
				if (buttonBank.IndexOf(button) == index)
				{
					button.GetComponent<FlashButton>().enabled = true;
				}
				else
				{
					button.GetComponent<FlashButton>().enabled = false;
				}
			}
		}
		if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0f) || (Input.GetButtonDown("HORIZONTAL") && Input.GetAxisRaw("HORIZONTAL") < 0f) || (Input.GetAxis("VERTICAL") > 0.8f && !axisOnce) || (Input.GetAxis("HORIZONTAL") < -0.8f && !axisOnce))
		{
			axisOnce = true;
			index--;
			// Index 0 becomes -1 and wraps to Count - 1. With an empty bank it stays at -1, so no
			// button matches.
			if (index <= -1)
			{
				index = buttonBank.Count - 1;
			}
			foreach (GameObject button in buttonBank)
			{
				if (buttonBank.IndexOf(button) == index)
				{
					button.GetComponent<FlashButton>().enabled = true;
				}
				else
				{
					button.GetComponent<FlashButton>().enabled = false;
				}
			}
		}
		// Only Jump/Action, Interact or Return confirm the selection.
		if (!Input.GetButtonDown("JUMP/ACTION") && !Input.GetButtonDown("INTERACT") && !Input.GetKeyDown(KeyCode.Return))
		{
			return;
		}
		foreach (GameObject button in buttonBank)
		{
			if (buttonBank.IndexOf(button) == index)
			{
				button.GetComponent<Button>().StartCoroutine("FakeClick");
			}
		}
	}

	private void GetAllButtons(ref List<GameObject> collection, Transform parentTransform)
	{
		foreach (Transform child in parentTransform)
		{
			// Matches a case-sensitive substring, and the recursion below also searches inside
			// buttons that were already matched.
			if (child.name.Contains("Button") && !collection.Contains(child.gameObject))
			{
				collection.Add(child.gameObject);
			}
			if (child.childCount > 0)
			{
				GetAllButtons(ref collection, child);
			}
		}
	}
}
