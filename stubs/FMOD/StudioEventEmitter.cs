// Stand-in for the FMOD Studio Unity integration's StudioEventEmitter (a component that plays one event).
// A stand-in, not FMOD's code: nothing sounds; it remembers whether it plays. Play restarts it;
// SetParameter reaches the playing event only.
using UnityEngine;
using FMOD.Studio;

namespace FMODUnity {
	public class StudioEventEmitter : MonoBehaviour {
		public string Event = "";
		EventInstance instance;

		public void Play() {
			if (instance == null || !instance.isValid()) instance = RuntimeManager.CreateInstance(Event);
			instance.start();
		}

		public void Stop() {
			if (instance == null || !instance.isValid()) return;
			instance.stop(STOP_MODE.ALLOWFADEOUT);
			instance.release();
			instance = null;
		}

		public bool IsPlaying() {
			if (instance == null || !instance.isValid()) return false;
			PLAYBACK_STATE state;
			instance.getPlaybackState(out state);
			return state != PLAYBACK_STATE.STOPPED;
		}

		public void SetParameter(string name, float value) {
			if (instance != null && instance.isValid()) instance.setParameterByName(name, value);
		}

		void OnDestroy() {
			Stop();
		}
	}
}
