/// <summary>
/// Pixel height of one frame of a sprite sheet, set in the inspector.
/// </summary>
[System.Serializable]
public class SpriteDimensions {
	public int Height;
}
