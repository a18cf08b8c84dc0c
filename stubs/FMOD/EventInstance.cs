// Stand-in for FMOD Studio's EventInstance (one playing sound event). A stand-in, not FMOD's code:
// nothing sounds; it remembers whether it plays, its parameters, volume and timeline position (ms).
// start() keeps a position set while stopped (restarts at 0 if already playing); stop() resets it to 0.
// After release() the handle is invalid and every call returns ERR_INVALID_HANDLE.
using System.Collections.Generic;

namespace FMOD.Studio {
	public class EventInstance : HandleBase {
		public readonly string path;
		PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
		int position;
		float volume = 1f;
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public EventInstance(string path) {
			this.path = path;
		}

		public RESULT start() {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			if (state == PLAYBACK_STATE.PLAYING) position = 0;
			state = PLAYBACK_STATE.PLAYING;
			return RESULT.OK;
		}

		public RESULT stop(STOP_MODE mode) {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			state = PLAYBACK_STATE.STOPPED;
			position = 0;
			return RESULT.OK;
		}

		public RESULT release() {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			state = PLAYBACK_STATE.STOPPED;
			valid = false;
			return RESULT.OK;
		}

		public RESULT getPlaybackState(out PLAYBACK_STATE state) {
			state = this.state;
			return valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}

		public RESULT setParameterByName(string name, float value) {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			parameters[name] = value;
			return RESULT.OK;
		}

		public RESULT getParameterByName(string name, out float value) {
			parameters.TryGetValue(name, out value);
			return valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}

		public RESULT setTimelinePosition(int position) {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			this.position = position;
			return RESULT.OK;
		}

		public RESULT getTimelinePosition(out int position) {
			position = this.position;
			return valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}

		public RESULT setVolume(float volume) {
			if (!valid) return RESULT.ERR_INVALID_HANDLE;
			this.volume = volume;
			return RESULT.OK;
		}

		public RESULT getVolume(out float volume) {
			volume = this.volume;
			return valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}
	}
}
