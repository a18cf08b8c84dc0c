/// <summary>
/// Small helpers on built-in types.
/// </summary>
public static class ExtensionMethods {

	/// <summary>
	/// Maps value from the range from1..to1 onto from2..to2, without clamping: Remap(75, 100, 0,
	/// 0, 1) gives 0.25, and Remap(110, 100, 0, 0, 1) gives -0.1.
	/// </summary>
	public static float Remap(this float value, float from1, float to1, float from2, float to2) {
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
