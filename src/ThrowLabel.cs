using UnityEngine;

/// <summary>
/// The throw prompt: label, key sprite with key letter, then a second label, laid out in a row from
/// left to right.
/// </summary>
public class ThrowLabel : MonoBehaviour {

	// Members
	UILabel throwLabel1;
	UILabel throwLabel2;
	UI2DSprite throwKeySprite;
	UILabel throwKeyLabel;


	/// <summary>
	/// Finds the children by their exact GameObject names. A renamed child leaves its field null.
	/// </summary>
	public void Init()
	{
		// Get all the members needed
		Transform[] children = this.transform.GetComponentsInChildren<Transform>();

		foreach (Transform child in children)
		{
			if (child.gameObject.name == "ThrowLabel1") 
			{
				throwLabel1 = child.gameObject.GetComponent<UILabel>();
			}
			else if (child.gameObject.name == "ThrowLabel2") 
			{
				throwLabel2 = child.gameObject.GetComponent<UILabel>();
			}
			else if (child.gameObject.name == "ThrowKeySprite") 
			{
				throwKeySprite = child.gameObject.GetComponent<UI2DSprite>();
			}
			else if (child.gameObject.name == "ThrowKeyLabel") 
			{
				throwKeyLabel = child.gameObject.GetComponent<UILabel>();
			}
		}

		// Setup settings per platform
		switch (RunningPlatformManager.CURRENT)
		{
			// The desktop platform lays the prompt out. The others only log a reminder.
			case RunningPlatformManager.platforms.STEAM:
				SetUpPCSettings();
				break;
				
			case RunningPlatformManager.platforms.ANDROID:
				Debug.Log("Please impliment the ANDROID init() for " + this.name);
				break;
				
			case RunningPlatformManager.platforms.IOS:
				Debug.Log("Please impliment the IOS init() for " + this.name);
				break;
				
			case RunningPlatformManager.platforms.WINDOWS_PHONE:
				Debug.Log("Please impliment the WINDOWS_PHONE init() for " + this.name);
				break;
		}

		// Disable the game object on start
		this.transform.gameObject.SetActive(false);
	}


	/// <summary>
	/// Lays the pieces out left to right. Each piece is offset by half its own width, half the
	/// previous piece's width, and a 2-unit margin.
	/// </summary>
	void SetUpPCSettings()
	{
		// A margin space value between sprites
		const int MARGIN_SPACE = 2;

		// First positition the ThrowLabel1 in the corrct place
		throwLabel1.transform.localPosition = Vector3.zero + new Vector3(throwLabel1.width * 0.5f, 0, 0);

		// Now we must position the sprite and label object correctly
		// We also need to make sure that the sprite object is in the correct ratio

		throwKeyLabel.text = "T";
		// The key sprite is 2.5 times the key label's width, but never narrower than its own
		// height. For example, a label 8 wide gives 20; if the height is 24, it stays 24.
		throwKeySprite.width = (int)(throwKeyLabel.width*2.5f) < throwKeySprite.height 
			? throwKeySprite.height : (int)(throwKeyLabel.width*2.5f);

		// Position the sprite infront of throwLabel1, offset by throwLabel1
		throwKeySprite.transform.localPosition = throwLabel1.transform.localPosition + 
			new Vector3(MARGIN_SPACE + 
			            throwKeySprite.width * throwKeySprite.transform.localScale.x * 0.5f + 
			            throwLabel1.width * 0.5f, 0, 0);

		// Position throwKeyLabel exactly on throwKeySprite
		throwKeyLabel.transform.localPosition = throwKeySprite.transform.localPosition;

		// Now finally position the throwlabel2 right after the sprite+label object
		throwLabel2.transform.localPosition = throwKeySprite.transform.localPosition + 
			new Vector3(MARGIN_SPACE + 
			            throwKeySprite.width * throwKeySprite.transform.localScale.x * 0.5f + 
			            throwLabel2.width * 0.5f, 0, 0);
	}
}
