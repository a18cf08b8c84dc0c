// Stand-in for the FMOD Studio Unity integration's RuntimeManager (the sound system). A stand-in, not
// FMOD's code: nothing sounds. Any "event:/..." path is accepted; so is any "bus:/..." path.
using UnityEngine;
using FMOD.Studio;

namespace FMODUnity {
	public static class RuntimeManager {
		// A fire-and-forget sound: it starts and is released at once.
		public static void PlayOneShot(string path, Vector3 position = default(Vector3)) {
			EventInstance e = CreateInstance(path);
			e.start();
			e.release();
		}

		public static EventInstance CreateInstance(string path) {
			return new EventInstance(path);
		}

		public static Bus GetBus(string path) {
			return new Bus(path);
		}
	}
}
