// Stand-in for NGUI's UIFont (a bitmap font asset). A stand-in, not NGUI's code: glyphs are measured by NGUIText.
using UnityEngine;

public class UIFont : MonoBehaviour {
}
