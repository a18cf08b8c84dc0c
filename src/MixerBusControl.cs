/*
 * Keeps the music and sound-effect volumes and hands each new value to its FMOD bus; Awake looks
 * up both buses by path and puts this component in the static instance field.
 */
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

/// <summary>
/// Sets the volume (0 to 1) of the FMOD music and sound effect buses.
/// </summary>
public class MixerBusControl : MonoBehaviour {

	public static MixerBusControl instance;

	public string musicBusPath = "bus:/Music";
	public string sfxBusPath = "bus:/SFX";

	Bus musicBus;
	Bus sfxBus;
	/// <summary>
	/// Both start at 1, and Awake does not push them to the buses.
	/// </summary>
	float musicVolume = 1f;
	float sfxVolume = 1f;

	public float MusicVolume {
		get { return musicVolume; }
		set {
			musicVolume = value;
			musicBus.setVolume(musicVolume);
		}
	}

	public float SfxVolume {
		get { return sfxVolume; }
		set {
			sfxVolume = value;
			sfxBus.setVolume(sfxVolume);
		}
	}

	void Awake() {
		instance = this;
		musicBus = RuntimeManager.GetBus(musicBusPath);
		sfxBus = RuntimeManager.GetBus(sfxBusPath);
	}
}
