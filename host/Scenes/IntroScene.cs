using UnityEngine;
using UnityEngine.SceneManagement;

// Scene "Intro": the C64-style captions of C64SwitchText over its props. The art is missing, so
// the images are blank and the captions are numbered placeholders. It loads Main at its end or on
// any key.
public static class IntroScene {
	// C64SwitchText toggles Images[0..3] and steps up to index 14, so it needs 15 captions.
	public const int Captions = 15;

	public static void Register(){
		SceneManager.Register("Intro", Create);
	}

	static void Create(){
		Build.Add<MusicSelector>("MusicSelector", null);

		GameObject cam = Build.Cam("Main Camera", null, 1f).gameObject;
		Build.Rend("OldschoolBackground", cam).gameObject.AddComponent<C64Stripes>();
		GameObject stripes = Build.Rend("OldschoolStripes", cam).gameObject;
		stripes.AddComponent<C64Stripes>();
		stripes.AddComponent<C64AnimatingStripes>();
		C64RevealWipes wipes = Build.Add<C64RevealWipes>("RevealWipes", cam);
		wipes.Wipers = new GameObject[4];
		for (int i = 0; i < wipes.Wipers.Length; i++){
			wipes.Wipers[i] = Build.Rend("Wiper" + i, wipes.gameObject).gameObject;
		}

		GameObject root = Build.Obj("UI Root");
		root.layer = 5;
		root.transform.localScale = Vector3.one * MainScene.UiScale;
		GameObject uiCam = Build.Cam("Camera", root, 1f).gameObject;
		C64SwitchText captions = Build.Label("C64Text", uiCam).gameObject.AddComponent<C64SwitchText>();
		captions.Images = new GameObject[] {
			Build.Off(Build.Rend("ComputerScreen", cam).gameObject),
			Build.Off(Build.Rend("ComputerMonitor", cam).gameObject),
			Build.Off(Build.Rend("ComputerKeyboard", cam).gameObject),
			Build.Off(Build.Rend("EmptyRoom", cam).gameObject)
		};
		captions.Text = new string[Captions];
		for (int i = 0; i < Captions; i++){
			captions.Text[i] = "(intro caption " + (i + 1) + ")";
		}
	}
}
