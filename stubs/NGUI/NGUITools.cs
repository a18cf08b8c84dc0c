// Stand-in for NGUI's NGUITools (GameObject helpers). A stand-in, not NGUI's code.
using UnityEngine;

public static class NGUITools {
	// A new child of parent on its layer, at its origin, carrying a new T.
	public static T AddChild<T>(GameObject parent) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.layer = parent.layer;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go.AddComponent<T>();
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component {
		T c = go.GetComponent<T>();
		if (c == null) c = go.AddComponent<T>();
		return c;
	}
}
