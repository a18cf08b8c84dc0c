using UnityEngine;
using FMOD.Studio;
using FMODUnity;

/// <summary>
/// The headache effect: an FMOD event that plays while the level is above 0, its "Headache"
/// parameter following the level. 0 is full medication, 1 none; the value set may lie outside
/// 0..1 and is clamped when applied.
/// </summary>
public class HeadacheControl : MonoBehaviour {

	public static HeadacheControl instance;

	public string headacheEvent = "event:/Player/Headache";

	EventInstance headache;
	float headacheLevel;
	bool playing;

	public float HeadacheLevel {
		get { return headacheLevel; }
		set {
			headacheLevel = value;
			float applied = Mathf.Clamp01(headacheLevel);
			headache.setParameterByName("Headache", applied);
			if (applied > 0f && !playing) {
				headache.start();
				playing = true;
			} else if (applied <= 0f && playing) {
				headache.stop(STOP_MODE.ALLOWFADEOUT);
				playing = false;
			}
		}
	}

	void Awake() {
		instance = this;
		headache = RuntimeManager.CreateInstance(headacheEvent);
	}

	void OnDestroy() {
		headache.stop(STOP_MODE.ALLOWFADEOUT);
		headache.release();
	}
}
