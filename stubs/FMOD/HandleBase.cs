// Stand-in for FMOD Studio's HandleBase (a handle to a sound-device object). A stand-in, not FMOD's code.
namespace FMOD.Studio {
	public class HandleBase {
		protected bool valid = true;

		public bool isValid() {
			return valid;
		}
	}
}
