// Stand-in for NGUI's UIAtlas (a sprite sheet asset). A stand-in, not NGUI's code: it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour {
}
