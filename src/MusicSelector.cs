using UnityEngine;
using FMOD.Studio;
using FMODUnity;

/// <summary>
/// Plays one of three music tracks (numbered 1 to 3), each an FMOD event with an "Intensity"
/// parameter. Timeline positions are in milliseconds; SaveTrackPositions copies the live ones so
/// a save can resume each track where it was.
/// </summary>
public class MusicSelector : MonoBehaviour {

	public static MusicSelector instance;

	public string[] trackEvents = { "event:/Music/Track1", "event:/Music/Track2", "event:/Music/Track3" };

	EventInstance[] tracks = new EventInstance[3];
	float[] intensities = new float[3];
	int[] positions = new int[3];
	int trackNumber;

	public int TrackNumber { get { return trackNumber; } set { trackNumber = value; } }

	public float Track1Intensity { get { return intensities[0]; } set { SetIntensity(1, value); } }
	public float Track2Intensity { get { return intensities[1]; } set { SetIntensity(2, value); } }
	public float Track3Intensity { get { return intensities[2]; } set { SetIntensity(3, value); } }

	public int Track1Position { get { return positions[0]; } set { positions[0] = value; } }
	public int Track2Position { get { return positions[1]; } set { positions[1] = value; } }
	public int Track3Position { get { return positions[2]; } set { positions[2] = value; } }

	void Awake() {
		instance = this;
		for (int i = 0; i < tracks.Length; i++) {
			tracks[i] = RuntimeManager.CreateInstance(trackEvents[i]);
		}
	}

	/// <summary>
	/// Starts the track from its beginning, or from its saved position when resuming a save.
	/// The other tracks keep playing unless StopTracks ran first.
	/// </summary>
	public void PlayTrack(int trackNumber, bool resumeFromSavedPosition) {
		this.trackNumber = trackNumber;
		if (trackNumber < 1 || trackNumber > tracks.Length)
			return;

		EventInstance track = tracks[trackNumber - 1];
		track.setParameterByName("Intensity", intensities[trackNumber - 1]);
		track.start();
		if (resumeFromSavedPosition)
			track.setTimelinePosition(positions[trackNumber - 1]);
	}

	/// <summary>
	/// Stops every track. TrackNumber is kept, so a save made afterwards still knows the track.
	/// </summary>
	public void StopTracks() {
		for (int i = 0; i < tracks.Length; i++) {
			tracks[i].stop(STOP_MODE.ALLOWFADEOUT);
		}
	}

	public void SaveTrackPositions() {
		for (int i = 0; i < tracks.Length; i++) {
			tracks[i].getTimelinePosition(out positions[i]);
		}
	}

	public void SetIntensity(int trackNumber, float intensity) {
		intensities[trackNumber - 1] = intensity;
		tracks[trackNumber - 1].setParameterByName("Intensity", intensity);
	}

	void OnDestroy() {
		for (int i = 0; i < tracks.Length; i++) {
			tracks[i].stop(STOP_MODE.ALLOWFADEOUT);
			tracks[i].release();
		}
	}
}
