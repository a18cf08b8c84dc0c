/*
 * Shows a singleton question box near the player with up to five selectable answers, each tied to
 * a callback. DisplayChoice fills the labels, sizes the box and takes control from the player.
 * Update then reads input each frame to move a highlight or confirm. ConfirmChoice hides the box,
 * optionally returns control and runs the chosen callback. Init must run first, since it finds the
 * child widgets by name and starts the box hidden.
 */
using UnityEngine;

public class ChoiceBox : MonoBehaviour
{
	public static ChoiceBox instance;
	
	#region VARIABLES
	/// <summary>
	/// Parameterless action run when its option is confirmed; when it is null, confirming only
	/// closes the box.
	/// </summary>
	public delegate void ChoiceCallback();
	
	public struct ChoiceOption
	{
		public ChoiceCallback callback;
		public string choiceText;
		
		public ChoiceOption(string theText, ChoiceCallback theCallback)
		{
			choiceText = theText;
			callback = theCallback;
		}
	}
	
	private Transform			theTransform;
	
	private UI2DSprite			boxSprite;
	private UILabel			choiceText;
	private UI2DSprite			hilightSprite;
	/// <summary>
	/// Fixed at five slots; Init fills each one from the children named Choice0 to Choice4.
	/// </summary>
	private UILabel[]			choiceLabels = new UILabel[5];
	
	private ChoiceOption[]	activeOptions;
	private int				selectedChoice;
	/// <summary>
	/// Edge flag for analog input: it is set once both axes are back inside ±0.8 and cleared
	/// whenever a stick push moves the selection, so holding the stick moves one step rather than
	/// one step per frame.
	/// </summary>
	private bool				axisOnce;
	
	private bool				isBeingDisplayed;
	public bool IsBeingDisplayed { get { return isBeingDisplayed; } }
	
	private bool				returnPlayerControl;
	
	#endregion
	
	#region INITIALISATION
	
	// Use this for initialization
	public void Init () 
	{
		instance = this;
		theTransform = transform;
		
		boxSprite = theTransform.Find("Box").gameObject.GetComponent<UI2DSprite>();
		choiceText = theTransform.Find("ChoiceText").gameObject.GetComponent<UILabel>();
		hilightSprite = theTransform.Find("HilightSprite").gameObject.GetComponent<UI2DSprite>();
		
		choiceLabels[0] = theTransform.Find("Choice0").gameObject.GetComponent<UILabel>();
		choiceLabels[1] = theTransform.Find("Choice1").gameObject.GetComponent<UILabel>();
		choiceLabels[2] = theTransform.Find("Choice2").gameObject.GetComponent<UILabel>();
		choiceLabels[3] = theTransform.Find("Choice3").gameObject.GetComponent<UILabel>();
		choiceLabels[4] = theTransform.Find("Choice4").gameObject.GetComponent<UILabel>();
		
		gameObject.SetActive(false);
	}
	#endregion
	
	#region PUBLIC METHODS
	public void DisplayChoice (string questionText, ChoiceOption[] options, bool restorePlayerControl)
	{
		gameObject.SetActive(true);
		isBeingDisplayed = true;
		// Projects the player's world position through the game camera into screen space and back
		// through the UI camera, so the box appears over the player; the next line zeroes the
		// local z.
		theTransform.position = MainUiCamera.instance.GetCamera().ScreenToWorldPoint(GameCamera.instance.GetCamera().WorldToScreenPoint(Player.instance.WorldPosition));
		theTransform.localPosition = new Vector3(theTransform.localPosition.x, theTransform.localPosition.y, 0f);
		returnPlayerControl = restorePlayerControl;
		Player.instance.PlayerControlled = false;
		activeOptions = options;
		
		choiceText.text = questionText;
		choiceText.CalculateBounds();
		selectedChoice = 0;
		// The running height starts below the question text, and each enabled label is placed at
		// minus the current total before adding its own height. For example, a question 20 high
		// and two answers 12 high each give y values of -20 and -32, a total of 44 and a box
		// height of 46.
		float height = choiceText.height;
		
		for (int c = 0; c < choiceLabels.Length; c++)
		{
			// Labels past the option count are disabled, so text left over from an earlier, longer
			// choice is not shown.
			choiceLabels[c].enabled = (c < activeOptions.Length);
			
			if (choiceLabels[c].enabled)
			{
				choiceLabels[c].text = activeOptions[c].choiceText;
				choiceLabels[c].CalculateBounds();
				choiceLabels[c].transform.localPosition = new Vector3(0, -height, 0);
				height += choiceLabels[c].height;
			}
		}
		
		boxSprite.height = (int) height + 2;
		
		hilightSprite.height = choiceLabels[selectedChoice].height;
		hilightSprite.transform.localPosition = choiceLabels[selectedChoice].transform.localPosition;
	}
	#endregion
	
	// Update is called once per frame
	void Update () 
	{
		// Input is ignored while the player is dead; the check further down hides the box in that
		// case.
		if (isBeingDisplayed && (Player.instance.GetPlayerState() != Player.PlayerState.Dead))
		{
			if (!axisOnce && Input.GetAxis("HORIZONTAL") >= -0.8f && Input.GetAxis("HORIZONTAL") <= 0.8f && Input.GetAxis("VERTICAL") >= -0.8f && Input.GetAxis("VERTICAL") <= 0.8f )
			{
				axisOnce = true;
			}
			
			// Confirm is tested first, so it wins over movement in the same frame.
			if (Input.GetButtonDown("INTERACT") || Input.GetButtonDown("JUMP/ACTION"))
			{
				ConfirmChoice();
			}
			
			else if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") > 0) || (Input.GetAxis("VERTICAL") > 0.8f && axisOnce == true))
			{
				axisOnce = false;
				// Positive vertical input is up and moves toward the first option; either a button
				// press or a re-armed stick push past 0.8 triggers it.
				ChangeSelection(-1);
			}
			
			else if ((Input.GetButtonDown("VERTICAL") && Input.GetAxisRaw("VERTICAL") < 0) || (Input.GetAxis("VERTICAL") < -0.8f && axisOnce == true))
			{
				axisOnce = false;
				// Negative vertical input is down and moves toward the last option.
				ChangeSelection(1);
			}
		}
		
		if (isBeingDisplayed && Player.instance.GetPlayerState() == Player.PlayerState.Dead)
		{
			Hide ();
		}
	}
	
	private void ConfirmChoice()
	{
		if (returnPlayerControl)
		{
			Player.instance.PlayerControlled = true;
		}
		
		// Hidden before the callback, so a callback may show a follow-up choice.
		Hide ();
		
		// Hide leaves selectedChoice unchanged, so the option read here is still the confirmed
		// one.
		if (activeOptions[selectedChoice].callback != null)
		{
			activeOptions[selectedChoice].callback();
		}
	}
	
	private void Hide ()
	{
		isBeingDisplayed = false;
		gameObject.SetActive(false);
	}
	
	private void ChangeSelection(int delta)
	{
		// Wraps at both ends: -1 from index 0 goes to the last option, and with three options, 2
		// plus 1 gives 0.
		selectedChoice += delta;
		
		if (selectedChoice < 0)
		{
			selectedChoice = activeOptions.Length-1;
		}
		else if (selectedChoice >= activeOptions.Length)
		{
			selectedChoice = 0;
		}
		
		hilightSprite.height = choiceLabels[selectedChoice].height;
		hilightSprite.transform.localPosition = choiceLabels[selectedChoice].transform.localPosition;
	}
}
