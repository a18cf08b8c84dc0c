using UnityEngine;

// Small helpers that keep the scene builders short: what Unity's editor does when an object is
// added under another one in a scene.
public static class Build {
	// A new object under parent (null: the scene root), at the parent's origin, on its layer.
	public static GameObject Obj(string name, GameObject parent = null){
		GameObject go = new GameObject(name);
		if (parent != null){
			go.layer = parent.layer;
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = ""){
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UI2DSprite Sprite2D(string name, GameObject parent){
		return Add<UI2DSprite>(name, parent);
	}

	public static SpriteRenderer Rend(string name, GameObject parent){
		return Add<SpriteRenderer>(name, parent);
	}

	public static Camera Cam(string name, GameObject parent, float size){
		Camera cam = Add<Camera>(name, parent);
		cam.orthographicSize = size;
		return cam;
	}

	public static GameObject Off(GameObject go){
		go.SetActive(false);
		return go;
	}
}
