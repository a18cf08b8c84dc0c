// Stand-in for FMOD's result codes (namespace FMOD). A stand-in, not FMOD's code.
namespace FMOD {
	public enum RESULT { OK, ERR_INVALID_HANDLE }
}
