using UnityEngine;
using FMOD.Studio;
using FMODUnity;

/// <summary>
/// The house's ambient hum, one FMOD event. HumNumber is its "Hum" parameter, which picks the
/// variant for where the player is (0.1 indoors downstairs, 1.1 in the garden); HumVolume is its
/// volume.
/// </summary>
public class HumSelector : MonoBehaviour {

	public static HumSelector instance;

	public string humEvent = "event:/Ambience/Hum";

	EventInstance hum;
	float humNumber = 0.1f;
	float humVolume = 1f;

	public float HumNumber {
		get { return humNumber; }
		set {
			humNumber = value;
			hum.setParameterByName("Hum", humNumber);
		}
	}

	public float HumVolume {
		get { return humVolume; }
		set {
			humVolume = value;
			hum.setVolume(humVolume);
		}
	}

	void Awake() {
		instance = this;
		hum = RuntimeManager.CreateInstance(humEvent);
	}

	public void StartHumPlayer() {
		hum.setParameterByName("Hum", humNumber);
		hum.setVolume(humVolume);
		hum.start();
	}

	public void StopHumPlayer() {
		hum.stop(STOP_MODE.ALLOWFADEOUT);
	}

	void OnDestroy() {
		hum.stop(STOP_MODE.ALLOWFADEOUT);
		hum.release();
	}
}
