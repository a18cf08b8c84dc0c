/*
 * Vertical-only menu navigation over the "Button" descendants of this object. The selected button
 * is shown by enabling only its FlashButton. Down steps forward and up steps back, both wrapping,
 * and an analog tilt is latched through axisOnce so that holding the stick moves one step. A
 * confirm key starts the "FakeClick" coroutine on the selected object, but only when it has a
 * Button component.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonSelectorStats : MonoBehaviour
{
	private List<GameObject> buttonBank = new List<GameObject>();

	/// <summary>
	/// Starts at 0, so the first button found in depth-first order is highlighted.
	/// </summary>
	private int index;

	private bool axisOnce;

	private void Awake()
	{
		GetAllButtons(ref buttonBank, base.transform);
		foreach (GameObject button in buttonBank)
		{
			if (buttonBank.IndexOf(button) == index)
			{
				// Every collected object needs a FlashButton, or this line throws.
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
		// Down selects the next button and wraps to the first. An analog tilt past 0.8 counts only
		// while axisOnce is false; it clears once the stick is back inside 0.8.
		if (axisOnce && Input.GetAxis("VERTICAL") >= -0.8f && Input.GetAxis("VERTICAL") <= 0.8f)
		{
			axisOnce = false;
		}
		if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0f) || (Input.GetAxis("VERTICAL") < -0.8f && !axisOnce))
		{
			axisOnce = true;
			index++;
			// With 4 buttons, index 3 becomes 4 and wraps to 0.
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
		if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0f) || (Input.GetAxis("VERTICAL") > 0.8f && !axisOnce))
		{
			axisOnce = true;
			index--;
			if (index <= -1)
			{
				// Index 0 becomes -1 and wraps to the last button. An empty bank leaves it at -1.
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
		if (!Input.GetButtonDown("JUMP/ACTION") && !Input.GetButtonDown("INTERACT") && !Input.GetButtonDown("INTERACT") && !Input.GetKeyDown(KeyCode.Return))
		{
			return;
		}
		foreach (GameObject button in buttonBank)
		{
			// An object matched only by name and lacking a Button does nothing on confirm.
			if (buttonBank.IndexOf(button) == index && button.GetComponent<Button>() != null)
			{
				button.GetComponent<Button>().StartCoroutine("FakeClick");
			}
		}
	}

	private void GetAllButtons(ref List<GameObject> collection, Transform parentTransform)
	{
		foreach (Transform child in parentTransform)
		{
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
