// Stand-in for FMOD Studio's Bus (a mixer group with a volume). A stand-in, not FMOD's code: it remembers
// the volume of each bus path (default 1); a default Bus (no path) is invalid.
using System.Collections.Generic;

namespace FMOD.Studio {
	public struct Bus {
		static Dictionary<string, float> volumes = new Dictionary<string, float>();
		readonly string path;

		public Bus(string path) {
			this.path = path;
		}

		public bool isValid() {
			return path != null;
		}

		public RESULT setVolume(float volume) {
			if (path == null) return RESULT.ERR_INVALID_HANDLE;
			volumes[path] = volume;
			return RESULT.OK;
		}

		public RESULT getVolume(out float volume) {
			volume = 0f;
			if (path == null) return RESULT.ERR_INVALID_HANDLE;
			if (!volumes.TryGetValue(path, out volume)) volume = 1f;
			return RESULT.OK;
		}
	}
}
