/*
 * Shows hints for the use, equip and combine keys. Init stores the static instance, finds the
 * child labels, key sprites and group objects by name, lays them out on the STEAM platform, and
 * then dims and hides them all. SetActive shows or hides the three groups, and the other setters
 * switch each hint between full and dimmed alpha.
 */
using UnityEngine;

public class InfoBar : MonoBehaviour {

	public static InfoBar instance;

	private UILabel useLabel;
	private UILabel equipLabel;
	private UILabel combineLabel;

	private UI2DSprite useKeySprite;
	private UI2DSprite equipKeySprite;
	private UI2DSprite combineKeySprite;

	private UILabel useKeyLabel;
	private UILabel equipKeyLabel;
	private UILabel combineKeyLabel;

	private GameObject useGo;
	private GameObject equipGo;
	private GameObject combineGo;

	/// <summary>
	/// Alpha for an unavailable hint; available hints use 1.
	/// </summary>
	private float alphaDim = 0.5f;

	public void Init() {
		instance = this;
		// Without the includeInactive flag, children on inactive objects are skipped, so any such
		// child leaves its field null and later setters would throw.
		foreach(Transform child in transform.GetComponentsInChildren<Transform>()) {
			if(child.gameObject.name == "UseLabel") {
				useLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "UseKeySprite") {
				useKeySprite = child.gameObject.GetComponent<UI2DSprite>();
			} else if(child.gameObject.name == "UseKeyLabel") {
				useKeyLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "EquipLabel") {
				equipLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "EquipKeySprite") {
				equipKeySprite = child.gameObject.GetComponent<UI2DSprite>();
			} else if(child.gameObject.name == "EquipKeyLabel") {
				equipKeyLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "CombineLabel") {
				combineLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "CombineKeySprite") {
				combineKeySprite = child.gameObject.GetComponent<UI2DSprite>();
			} else if(child.gameObject.name == "CombineKeyLabel") {
				combineKeyLabel = child.gameObject.GetComponent<UILabel>();
			} else if(child.gameObject.name == "Use") {
				useGo = child.gameObject;
			} else if(child.gameObject.name == "Equip") {
				equipGo = child.gameObject;
			} else if(child.gameObject.name == "Combine") {
				combineGo = child.gameObject;
			}
		}

		// Only STEAM gets key texts and a layout; the other listed platforms only log a message,
		// which leaves texts and positions unchanged.
		switch(RunningPlatformManager.CURRENT) {
			case(RunningPlatformManager.platforms.STEAM) :
				SetUpPCSettings();
				break;
			case(RunningPlatformManager.platforms.ANDROID) :
				Debug.Log("Please impliment the ANDROID init() for " + name);
				break;
			case(RunningPlatformManager.platforms.IOS) :
				Debug.Log("Please impliment the IOS init() for " + name);
				break;
			case(RunningPlatformManager.platforms.WINDOWS_PHONE) :
				Debug.Log("Please impliment the WINDOWS_PHONE init() for " + name);
				break;
		}
		// Every hint starts dimmed and all three groups hidden until SetActive(true).
		SetUseable(false);
		SetEquippable(false);
		SetCombinable(false);
		SetActive(false);
	}

	public void SetActive(bool on) {
		useGo.SetActive(on);
		equipGo.SetActive(on);
		combineGo.SetActive(on);
	}

	private void SetUpPCSettings() {
		// Gap between a key sprite and its label; twice this gap is added after each label before
		// the next group.
		int seperator = 3;

		useKeyLabel.text = "SPACE";
		equipKeyLabel.text = "E";
		combineKeyLabel.text = "C";

		// The key sprite width is 2.5 times its label width, but never narrower than its height,
		// so short keys stay square. With a 20 high sprite, a 6 wide "E" label gives 15, which is
		// raised to 20, while a 40 wide "SPACE" label gives 100.
		useKeySprite.width = (int)(useKeyLabel.width * 2.5f) < useKeySprite.height ? useKeySprite.height : (int)(useKeyLabel.width * 2.5f);
		equipKeySprite.width = (int)(equipKeyLabel.width * 2.5f) < equipKeySprite.height ? equipKeySprite.height : (int)(equipKeyLabel.width * 2.5f);
		combineKeySprite.width = (int)(combineKeyLabel.width * 2.5f) < combineKeySprite.height ? combineKeySprite.height : (int)(combineKeyLabel.width * 2.5f);

		// The action label is placed half its own width plus half the scaled sprite width plus the
		// gap from the group origin, which clears the sprite when both are centred.
		useLabel.transform.localPosition = Vector3.zero + new Vector3((useLabel.width * 0.5f + useKeySprite.width * useKeySprite.transform.localScale.x * 0.5f) + seperator, 0, 0);
		equipLabel.transform.localPosition = Vector3.zero + new Vector3((equipLabel.width * 0.5f + equipKeySprite.width * equipKeySprite.transform.localScale.x * 0.5f) + seperator, 0, 0);
		combineLabel.transform.localPosition = Vector3.zero + new Vector3((combineLabel.width * 0.5f + combineKeySprite.width * combineKeySprite.transform.localScale.x * 0.5f) + seperator, 0, 0);

		useGo.transform.localPosition = new Vector3(useKeySprite.width * useKeySprite.transform.localScale.x * 0.5f, 0, 0);
		// Each later group follows the previous one by half of both scaled sprites, the previous
		// label width and three gaps. Unscaled sprites 100 and 20 wide, a 30 wide use label and a
		// gap of 3 give 50+10+30+9 = 99.
		equipGo.transform.localPosition = useGo.transform.localPosition + new Vector3(equipKeySprite.width * equipKeySprite.transform.localScale.x * 0.5f + useKeySprite.width * useKeySprite.transform.localScale.x * 0.5f + seperator + useLabel.width + (seperator * 2), 0, 0);
		combineGo.transform.localPosition = equipGo.transform.localPosition + new Vector3(combineKeySprite.width * combineKeySprite.transform.localScale.x * 0.5f + equipKeySprite.width * equipKeySprite.transform.localScale.x * 0.5f + seperator + equipLabel.width + (seperator * 2), 0, 0);

	}

	public void SetUseable(bool setActive) {
		useKeyLabel.alpha = setActive ? 1 : alphaDim;
		useKeySprite.alpha = setActive ? 1 : alphaDim;
		useLabel.alpha = setActive ? 1 : alphaDim;
	}

	public void SetEquippable(bool setActive) {
		equipKeyLabel.alpha = setActive ? 1 : alphaDim;
		equipKeySprite.alpha = setActive ? 1 : alphaDim;
		equipLabel.alpha = setActive ? 1 : alphaDim;
	}

	public void SetCombinable(bool setActive) {
		combineKeyLabel.alpha = setActive ? 1 : alphaDim;
		combineKeySprite.alpha = setActive ? 1 : alphaDim;
		combineLabel.alpha = setActive ? 1 : alphaDim;
	}



}
