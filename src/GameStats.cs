/*
 * Shows the player's stats in a UI panel. Init must run first: it caches the player and persistent
 * stats singletons and finds each named child UILabel. LateUpdate then rewrites every label from
 * those sources each frame, after all Update calls have run.
 */
using UnityEngine;

public class GameStats : MonoBehaviour {

	private UILabel speedLabel;
	private UILabel fundsLabel;
	private UILabel medsLabel;
	private UILabel deathsLabel;
	private UILabel karmaLabel;
	private UILabel questsLabel;
	private UILabel tempLabel;
	private UILabel strengthLabel;

	private GameObject gameStatsContainer;

	private Player playerInfo;
	private PersistantStatsManager statsMan;

	public void Init() {
		playerInfo = Player.instance;
		statsMan = PersistantStatsManager.instance;

		// Passing true includes inactive children, so the labels are found even while the panel is
		// hidden. The name tests are separate ifs, so every test runs for each child, and if two
		// children share a name the later one wins.
		foreach(Transform child in transform.GetComponentsInChildren<Transform>(true)) {
			if(child.name == "SpeedInfo") {
				speedLabel = child.GetComponent<UILabel>();
			} if(child.name == "FundsInfo") {
				fundsLabel = child.GetComponent<UILabel>();
			} if(child.name == "MedsInfo") {
				medsLabel = child.GetComponent<UILabel>();
			} if(child.name == "DeathsInfo") {
				deathsLabel = child.GetComponent<UILabel>();
			} if(child.name == "KarmaInfo") {
				karmaLabel = child.GetComponent<UILabel>();
			} if(child.name == "QuestsInfo") {
				questsLabel = child.GetComponent<UILabel>();
			} if(child.name == "CoreTempInfo") {
				tempLabel = child.GetComponent<UILabel>();
			} if(child.name == "StrengthInfo") {
				strengthLabel = child.GetComponent<UILabel>();
			}
		}
	}

	private void LateUpdate() {
		speedLabel.text = playerInfo.speedLevel;
		fundsLabel.text = statsMan.theStats.goldCollected.ToString();
		medsLabel.text = statsMan.theStats.medicationLevel.ToString() + "%";
		deathsLabel.text = statsMan.theStats.numberOfDeaths.ToString();
		karmaLabel.text = statsMan.theStats.karmaPoints.ToString();
		// The quest count is shown against a fixed total of 11.
		questsLabel.text = statsMan.theStats.questsDone.ToString() + "/11";
		tempLabel.text = playerInfo.coreTemp + "°C";
		strengthLabel.text = playerInfo.playerStrength.ToString() + "%";

	}
}
