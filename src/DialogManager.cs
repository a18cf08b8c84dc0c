/*
 * Shows speaker-tagged dialog in a box that follows the talking actor on screen. DisplayDialog or
 * DisplayRoamingDialog loads a text file through MakeNewConvo, which splits it into pages sized to
 * the label. FillText then types each page, while Update handles INTERACT, speeds up typing and
 * keeps the box beside the speaker. currentState, indexOfCurrentTextLine and currentConversation
 * are shared by all of these. FinishDialog hides the box at once, but the state only returns to
 * CLOSED 0.125 s later in SetStateClosed, which runs the finish callback and may hand control back
 * to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FMODUnity;
using System;

public class DialogManager : MonoBehaviour
	{
	/// <summary>
	/// One page of a conversation: the actor who says it and its text, already cut to fit the
	/// label. As a struct it is copied on every add and read.
	/// </summary>
	public struct Dialog
	{
		public Actor thePerson;
		public string theText;
	}

	/// <summary>
	/// Called once, from SetStateClosed, after the box has closed.
	/// </summary>
	public delegate void DialogCallBack();

	/// <summary>
	/// WRITING while a page is typed, WAITING once it is fully shown, CLOSED when a new dialog may
	/// start; a closing dialog keeps its previous state for 0.125 s.
	/// </summary>
	private enum dialogStates
	{
		WRITING,
		WAITING,
		CLOSED
	}

	/// <summary>
	/// Turns false as soon as FinishDialog runs, while currentState only reaches CLOSED after the
	/// delay; Update does nothing while it is false.
	/// </summary>
	public bool isDialogBeingShown { get; set; }
	/// <summary>
	/// Update sets it to null only in the frame where its own INTERACT handling finishes the
	/// dialog; after a self-closing finish it keeps the last speaker's name.
	/// </summary>
	public string DialogBeingShownActor { get; set; }
	public string language;

	/// <summary>
	/// File name of the latest display call, compared with squirrelStolen in SetStateClosed. It is
	/// set before the open check, so a refused call still changes it.
	/// </summary>
	string recentText;

	/// <summary>
	/// Emitter on the BabyCrying object, looked up by name each time the Baby starts or stops
	/// talking; it plays while the Baby is silent.
	/// </summary>
	StudioEventEmitter stopStartSounds;
	public static DialogManager instance;

	/// <summary>
	/// Base delay per character, restored when INTERACT is released and when a dialog finishes.
	/// Init overwrites any Inspector value with 0.05.
	/// </summary>
	[SerializeField]
	public float currentTextScrollSpeed;

	/// <summary>
	/// Pages of the open dialog, or null when none is open; Update and FillText index it with
	/// indexOfCurrentTextLine.
	/// </summary>
	List<Dialog> currentConversation;

	/// <summary>
	/// Page being shown. FinishDialog resets it to 0, which the display methods rely on to start at
	/// the first page.
	/// </summary>
	int indexOfCurrentTextLine;

	/// <summary>
	/// True while the shown pages are a thought; it picks the Player's box color and mutes the
	/// Player's voice in FillText.
	/// </summary>
	bool innerMonologue;

	Vector3 boxTopPosition = new Vector3(0.0f, 100.0f, 0.0f);
	Vector3 boxBottomPosition = new Vector3(0.0f, -100.0f, 0.0f);

	UI2DSprite theBox;
	UILabel theText;
	UI2DSprite theArrow;
	/// <summary>
	/// Speaker of the page FillText last started, used to stop the right voice emitter when the
	/// page ends or the dialog finishes.
	/// </summary>
	Actor whosTalking;

	dialogStates currentState = dialogStates.CLOSED;

	/// <summary>
	/// Last open or close scale tween, killed before a new one starts so two never drive the scale
	/// at once.
	/// </summary>
	Tweener dialogBoxTween;

	List<Dialog> theConversation;
	DialogCallBack dialogComplete;

	/// <summary>
	/// Set only by DisplayDialog; the roaming variant keeps whatever the previous DisplayDialog
	/// left.
	/// </summary>
	bool returnPlayerControl;
	/// <summary>
	/// When true, the player's control is neither taken at open nor given back at close.
	/// </summary>
	bool willCloseSelf;

	//Speed is how long it takes per character to write text
	float textScrollSpeed = 0.05f;
	string path = "Dialog/";
	/// <summary>
	/// Ends a speaker's turn in a dialog file; newlines in the file are skipped and do not end one.
	/// </summary>
	char token_newLine = '#';

	/// <summary>
	/// Must run before any display call: it registers the instance and finds the box, label and
	/// arrow among the children by exact name.
	/// </summary>
	public void Init()
	{
		instance = this;
		
		foreach (Transform child in transform.GetComponentsInChildren<Transform>())
		{
			if (child.name == "DialogBox")              
			{
				theBox = child.GetComponent<UI2DSprite>();
			}
			else if (child.name == "DialogText")
			{
				theText = child.GetComponent<UILabel>();
				theText.keepCrispWhenShrunk = UILabel.Crispness.Always;
			}
			else if (child.name == "Arrow")
				theArrow = child.GetComponent<UI2DSprite>();
		}
		currentTextScrollSpeed = textScrollSpeed;
	}

	/// <summary>
	/// Input is ignored while the inventory, status, controls or quest screen is open.
	/// </summary>
	void Update()
	{
		if (isDialogBeingShown)
		{
			switch (currentState)
			{
				case dialogStates.WRITING:
					// Holding INTERACT drops the delay to 0.01 s. At the default 0.05 s a
					// 40-character page takes 2 s; held, it takes 0.4 s.
					if (Input.GetButtonDown("INTERACT") && !InventoryManager.instance.isInvOpen() && !StatusScreenManager.instance.isMenuOpen() && !ControlsScreen.instance.IsMenuOpen && !QuestScreen.instance.IsMenuOpen)
					{
						textScrollSpeed = 0.01f;
					}
					if (Input.GetButtonUp("INTERACT") && !InventoryManager.instance.isInvOpen() && !StatusScreenManager.instance.isMenuOpen() && !ControlsScreen.instance.IsMenuOpen && !QuestScreen.instance.IsMenuOpen)
					{
						textScrollSpeed = currentTextScrollSpeed;
					}
					break;
				case dialogStates.WAITING:
					if (Input.GetButtonDown("INTERACT") && !InventoryManager.instance.isInvOpen() && !StatusScreenManager.instance.isMenuOpen() && !ControlsScreen.instance.IsMenuOpen && !QuestScreen.instance.IsMenuOpen)
					{
						// On the last page INTERACT ends the dialog, otherwise it turns the page.
						// A page turned here is typed with selfClose false, even in a self-closing
						// dialog.
						if (indexOfCurrentTextLine >= currentConversation.Count - 1)
						{
							FinishDialog();
							theArrow.alpha = 0f;
						}
						else
						{
							indexOfCurrentTextLine += 1;
							StartCoroutine(FillText(currentConversation[indexOfCurrentTextLine].theText, false));
						}
						theArrow.alpha = 0f;
					}
					break;
			}

			// When FinishDialog runs from the switch above, the conversation is already null, so
			// the same frame takes the else branch.
			if (currentConversation != null)
			{
				Actor speaker = currentConversation[indexOfCurrentTextLine].thePerson;
				// Places the box at the speaker's screen point: world to screen through the game
				// camera, then screen to world through the UI camera.
				theBox.transform.position = MainUiCamera.instance.GetCamera().ScreenToWorldPoint(GameCamera.instance.GetCamera().WorldToScreenPoint(speaker.transform.position));
				// Then shifts it right by half the speaker's sprite width in pixels plus half the
				// box width, and up by half the box height. For a sprite 2 units wide at 100
				// pixels per unit and a box 300 wide, x grows by 100 + 150 = 250.
				theBox.transform.localPosition = new Vector3(theBox.transform.localPosition.x + speaker.GetSpriteRenderer().bounds.size.x * speaker.GetSpriteRenderer().sprite.pixelsPerUnit * 0.5f + (theBox.width * 0.5f), theBox.transform.localPosition.y + (theBox.height * 0.5f), theBox.transform.localPosition.z);
				DialogBeingShownActor = speaker.name;

				// The speaker named Player gets one box color aloud and another for a thought;
				// every other speaker gets a third, with white text on a black effect.
				if (speaker.name == "Player" && innerMonologue == false)
				{
					theBox.color = new Color32(122, 146, 64, 255);
				}
				else if (speaker.name == "Player" && innerMonologue == true)
				{
					theBox.color = new Color32(98, 75, 55, 255);
				}
				else if (speaker.name != "Player")
				{
					theBox.color = new Color32(99, 184, 255, 255);
					theText.color = Color.white;
					theText.effectColor = Color.black;
				}
			}
		else if (currentConversation == null)
			{
				DialogBeingShownActor = null;
			}
		}
	}

	/// <summary>
	/// Opens a dialog unless one is still open or closing. Without selfClosing the player loses
	/// control and stops running until SetStateClosed, which gives control back only if
	/// restorePlayerControl is true.
	/// </summary>
	public void DisplayDialog(string fileName, Actor[] theActors, bool selfClosing = false, DialogCallBack finishedCallback = null, bool restorePlayerControl = true)
	{
		recentText = fileName;

		if (currentState != dialogStates.CLOSED)
			return;

		willCloseSelf = selfClosing;
		returnPlayerControl = restorePlayerControl;

		if (!willCloseSelf)
		{
			Player.instance.PlayerControlled = false;
			Player.instance.IsRunning = false;
		}

		isDialogBeingShown = true;
		theBox.alpha = 1f;
		theArrow.alpha = 0f;
		currentState = dialogStates.WRITING;
		dialogComplete = finishedCallback;
		
		// The pages are copied into a new list; typing starts at indexOfCurrentTextLine, which is
		// 0 after any FinishDialog.
		currentConversation = new List<Dialog>(MakeNewConvo(fileName, theActors));

		OpenBox();
		StartCoroutine(FillText(currentConversation[indexOfCurrentTextLine].theText, selfClosing));
	}


	/// <summary>
	/// Same flow as DisplayDialog, but without selfClosing it leaves the player in control. It does
	/// not set returnPlayerControl, so SetStateClosed uses the value from the last DisplayDialog.
	/// </summary>
	public void DisplayRoamingDialog(string fileName, Actor[] theActors, bool selfClosing, DialogCallBack finishedCallback)
	{
		recentText = fileName;

		if (currentState != dialogStates.CLOSED)
			return;

		willCloseSelf = selfClosing;

		if (!willCloseSelf)
		{
			Player.instance.PlayerControlled = true;
		}

		isDialogBeingShown = true;
		theBox.alpha = 1f;
		theArrow.alpha = 0f;
		currentState = dialogStates.WRITING;
		dialogComplete = finishedCallback;

		currentConversation = new List<Dialog>(MakeNewConvo(fileName, theActors));

		OpenBox();
		StartCoroutine(FillText(currentConversation[indexOfCurrentTextLine].theText, selfClosing));
	}

	/// <summary>
	/// Kills the running box tween, then grows the box from scale 0 to 1 over 0.5 s. The tween is
	/// returned so callers can chain on it.
	/// </summary>
	public Tweener OpenBox()
	{
		if (dialogBoxTween != null)
			dialogBoxTween.Kill();

		theBox.transform.localScale = Vector3.zero;
		dialogBoxTween = theBox.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InOutBounce);
		return dialogBoxTween;
	}

	/// <summary>
	/// Mirror of OpenBox, shrinking the box from scale 1 to 0 over 0.5 s.
	/// </summary>
	public Tweener CloseBox()
	{
		if (dialogBoxTween != null)
			dialogBoxTween.Kill();

		theBox.transform.localScale = new Vector3(1f, 1f, 1f);
		dialogBoxTween = theBox.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InOutBounce);
		return dialogBoxTween;
	}

	/// <summary>
	/// The isDialogBeingShown check makes any repeat call before the next display do nothing.
	/// </summary>
	public void FinishDialog()
	{
		if (isDialogBeingShown)
		{
            // Stops the speaker's voice with the same mapping as FillText: the Baby's emitter 0
            // stops and the BabyCrying sound resumes, the Player's emitter 1 stops, and any other
            // speaker's emitter 0 stops.
            if (whosTalking != null)
            {
                if (whosTalking.name == "Baby")
                {
                    stopStartSounds = GameObject.Find("BabyCrying").GetComponent<StudioEventEmitter>();
                    if ( whosTalking.soundEmitters.Length > 0 )
                    {
                        whosTalking.soundEmitters[0].Stop();
                        stopStartSounds.Play();
                    }
                }
                else if (whosTalking.name == "Player")
                {
                    if ( whosTalking.soundEmitters.Length > 1 )
                    {
                        whosTalking.soundEmitters[1].Stop();
                    }
                }
                else if (whosTalking.name != "Player" && whosTalking.name != "Baby")
                {
                    if ( whosTalking.soundEmitters.Length > 0 )
                    {
                        whosTalking.soundEmitters[0].Stop();
                    }
                }
            }

			CloseBox();

			isDialogBeingShown = false;
			theBox.alpha = 0f;
			currentConversation = null;
			indexOfCurrentTextLine = 0;
			theText.text = string.Empty;
			textScrollSpeed = currentTextScrollSpeed;
			// Until SetStateClosed runs 0.125 s later, the state is not CLOSED, so new display
			// calls are refused and the callback and control return wait.
			Invoke("SetStateClosed", 0.125f);
		}
	}

	/// <summary>
	/// Reopens the manager and runs the finish callback once, then clears it. A dialog that took
	/// control and should return it gives the player control back.
	/// </summary>
	void SetStateClosed()
	{
		currentState = dialogStates.CLOSED;

		if (dialogComplete != null)
		{
			dialogComplete();
			dialogComplete = null;
		}

		if (!willCloseSelf)
		{
			if (returnPlayerControl)
			{
				// One-off follow-up for the squirrelStolen dialog. recentText is cleared so it
				// cannot run twice, the player gets up, 1000 funds are taken and a message shows
				// the loss.
				if (recentText == "squirrelStolen")
				{
					recentText = string.Empty;
					Player.instance.GetUpFromSquirrel();
					PersistantStatsManager.instance.AddFunds(-1000);
					TextMessages.instance.TextAnimation("– 1000 Funds");
				}

				Player.instance.PlayerControlled = true;
			}
		}
	}

	/// <summary>
	/// Types one page a character at a time until done, then waits for INTERACT, or when selfClose
	/// is set turns the page after 1.5 s, closing itself after the last.
	/// </summary>
	IEnumerator FillText(string textToDisplay, bool selfClose)
	{
		// MakeNewConvo leaves the colon of each N: marker in the page, so every colon is stripped
		// here, including any written in the dialog itself.
		textToDisplay = textToDisplay.Replace(":", string.Empty);
		// Only the first page of a speaker's turn carries its prefix, so a later page without '~'
		// keeps the current mode, and only page 0 resets it. Pages ~a and b both show as thoughts.
		if (textToDisplay.Contains("~"))
		{
			textToDisplay = textToDisplay.Replace("~", string.Empty);
			ToggleTextBoxToThought(true);
		}
		else if (indexOfCurrentTextLine > 0)
		{
		}
		else
		{
			ToggleTextBoxToThought(false);
		}

		int index = 0;
		theText.text = string.Empty;
		currentState = dialogStates.WRITING;

		// Starts the speaker's voice. PoisonWaterJogger gets none. The Baby plays emitter 0 and
		// stops the BabyCrying sound. The Player plays emitter 1 only when speaking aloud. Anyone
		// else plays emitter 0.
		whosTalking = currentConversation[indexOfCurrentTextLine].thePerson;
		if (whosTalking.name == "PoisonWaterJogger")
		{
		}
        else if (whosTalking.name == "Baby")
        {
            stopStartSounds = GameObject.Find("BabyCrying").GetComponent<StudioEventEmitter>();
            if (whosTalking.soundEmitters.Length > 0)
            {
                whosTalking.soundEmitters[0].Play();
                stopStartSounds.Stop();
            }
        }
        else if (whosTalking.name == "Player" && innerMonologue == false)
        {
            if (whosTalking.soundEmitters.Length > 1)
            {
                whosTalking.soundEmitters[1].Play();
            }
        }
        else if (whosTalking.name != "Player" && whosTalking.name != "Baby")
        {
            if (whosTalking.soundEmitters.Length > 0)
            {
                whosTalking.soundEmitters[0].Play();
            }
        }
        // Adds one character per pass, then waits textScrollSpeed. The delay is read afresh each
        // time, so holding INTERACT speeds up the page already being typed.
        while (currentState == dialogStates.WRITING)
		{
			
			theText.text += textToDisplay[index];
			index += 1;

			if (index >= textToDisplay.Length)
			{
				currentState = dialogStates.WAITING;
				if (selfClose == true)
				{
					yield return new WaitForSeconds(1.5f);
					// A page before the last turns to the next, as INTERACT turns a waiting page, and
					// that page closes itself in turn.
					if (currentConversation != null && currentState == dialogStates.WAITING && indexOfCurrentTextLine < currentConversation.Count - 1)
					{
						indexOfCurrentTextLine += 1;
						StartCoroutine(FillText(currentConversation[indexOfCurrentTextLine].theText, true));
						yield break;
					}
					FinishDialog();
				}
				break;
			}
			yield return new WaitForSeconds(textScrollSpeed);
		}

		// Typing has ended, so the voice stops with the same mapping as FinishDialog, and the
		// arrow appears to show that INTERACT can turn the page.
		if (whosTalking.name == "Baby")
		{
			stopStartSounds = GameObject.Find("BabyCrying").GetComponent<StudioEventEmitter>();
            if (whosTalking.soundEmitters.Length > 0)
            {
                whosTalking.soundEmitters[0].Stop();
                stopStartSounds.Play();
            }
        }
		else if (whosTalking.name == "Player")
        {
            if (whosTalking.soundEmitters.Length > 1)
            {
                whosTalking.soundEmitters[1].Stop();
            }
        }
        else if (whosTalking.name != "Player" && whosTalking.name != "Baby")
        {
            if (whosTalking.soundEmitters.Length > 0)
            {
                whosTalking.soundEmitters[0].Stop();
            }
        }
        theArrow.alpha = 1f;
	}

	void ToggleTextBoxToThought(bool isThought)
	{
		if (isThought == true)
		{
			innerMonologue = true;
		}
		else
		{
			innerMonologue = false;
		}
	}

	/// <summary>
	/// Looks first under language/zone/room, then language/Global. The file starts with a "$...$"
	/// header that gives each numbered speaker the prefix of its pages (e.g. "~" for a thought);
	/// the body uses "N:" markers, spaces and '#' line ends.
	/// </summary>
	public List<Dialog> MakeNewConvo(string fileName, Actor[] theTalkers)
	{
		TextAsset dialogFile = null;

		// For language en, zone Park, room Pond and file intro, the paths tried are
		// Dialog/en/Park/Pond/intro and then Dialog/en/Global/intro.
		if ((Resources.Load(path + language + "/" + WorldManager.instance.GetActiveZone().name + "/" + WorldManager.instance.GetActiveZone().GetActiveRoom().name + "/" + fileName) as TextAsset) != null)
		{
			dialogFile = Resources.Load (path + language + "/" + WorldManager.instance.GetActiveZone().name + "/" + WorldManager.instance.GetActiveZone().GetActiveRoom().name + "/" + fileName) as TextAsset;
		}
		else
		{
			dialogFile = Resources.Load (path + language + "/Global/" + fileName) as TextAsset;
		}

		List<Dialog> fullDialog = new List<Dialog>();
		List<string> speakerPrefixes = new List<string>();

		string textToUse = string.Empty;
		string currentWord = string.Empty;
		string splitText = string.Empty;
		
		Actor tempActor = null;
		// Header pass: every character up to and including the second '$' is blanked to a newline,
		// so the second pass skips the header. Text before the first '$' is read as header too.
		bool lineDecorationDone = true;

		int tempIndex = 0;

		// For the header $1=~2=$, slot 0 gets ~ and slot 1 stays empty. Slots follow the order the
		// digits appear in, not their values.
		char[] dialogCharArrayEdits = dialogFile.text.ToCharArray();
		for (int i = 0; i < dialogCharArrayEdits.Length; i++)
		{
			char c = dialogCharArrayEdits[i];

			if (c == '$')
			{
				if (lineDecorationDone)
				{
					lineDecorationDone = false;
				}
				else
				{
					dialogCharArrayEdits[i] = '\n';
					break;
				}
			}
			else if (char.IsDigit(c))
			{
				// Each digit in the header opens a new prefix slot; other characters append to the
				// latest slot.
				tempIndex += 1;
				speakerPrefixes.Add(string.Empty);
			}
			else if (c == '=')
			{
			}
			else if (c == '\r' || c == '\n')
			{
			}
			else
			{
				speakerPrefixes[tempIndex - 1] += c;
			}
			dialogCharArrayEdits[i] = '\n';
		}

		tempIndex = 0;

		
		// The same array the header pass blanked, not a copy.
		char[] arrayForRealDialog = dialogCharArrayEdits;
		//Build the Dialog List
		for (int i = 0; i < arrayForRealDialog.Length; i++)
		{
			char c = arrayForRealDialog[i];

			// Loads the label's font and size settings into NGUIText, so CalculatePrintedSize
			// measures as the label would print.
			theText.UpdateNGUIText ();

			if (c == '\n' || c == '\r')
			{
				continue;
			}
			else if (char.IsDigit (c) && arrayForRealDialog [i + 1] == ':')
			{
				tempIndex = ((int)char.GetNumericValue (c) - 1);
				textToUse = speakerPrefixes [tempIndex];
				tempActor = theTalkers [tempIndex];
			}
			else if (c == ' ')
			{
				splitText = currentWord;
				currentWord = string.Empty;
			
				theText.UpdateNGUIText ();
				Vector2 layoutAttempt = NGUIText.CalculatePrintedSize (textToUse + " " + splitText);
				// The limit is (height + line spacing) × maxLineCount. With height 60, spacing 2
				// and 3 lines, a page may print at most 186 high.
				if (layoutAttempt.y > (theText.height + theText.effectiveSpacingY) * theText.maxLineCount)
				{
					Dialog tempDialog = new Dialog {
						theText = textToUse,
						thePerson = tempActor
					};

					fullDialog.Add (tempDialog);
					textToUse = splitText.TrimStart (new char [0]);
				}
				else
				{
					textToUse += splitText;
				}
				currentWord += c;
			}
			else if (c == token_newLine)
			{
				splitText = currentWord;
				currentWord = string.Empty;

				theText.UpdateNGUIText ();
				Vector2 layoutAttempt = NGUIText.CalculatePrintedSize (textToUse + " " + splitText);
				if (layoutAttempt.y > (theText.height) * theText.maxLineCount)
				{
					Dialog tempDialog = new Dialog {
						theText = textToUse,
						thePerson = tempActor
					};
					fullDialog.Add (tempDialog);

					// Dialog is a struct, so changing the text after the add stores a second,
					// separate page.
					tempDialog.theText = splitText.TrimStart (new char [0]);
					fullDialog.Add (tempDialog);
				}
				else
				{
					Dialog tempDialog = new Dialog {
						theText = textToUse + splitText,
						thePerson = tempActor
					};
					fullDialog.Add (tempDialog);
				}

				textToUse = string.Empty;
			}
			else
			{
				currentWord += c;
			}
		}
		// Only '#' stores the last page of a turn, so words after the final '#' are not returned.
		return fullDialog;
	}

	/// <summary>
	/// Changes only the base delay; a page already typing keeps its speed until INTERACT is
	/// released or the dialog finishes.
	/// </summary>
	public void SetTextScrollSpeed(float newSpeed)
	{
		currentTextScrollSpeed = newSpeed;
	}
}
