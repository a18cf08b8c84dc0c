// Stand-in for FMOD Studio's STOP_MODE and PLAYBACK_STATE enums. A stand-in, not FMOD's code.
namespace FMOD.Studio {
	public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

	public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }
}
