// Stand-in for Unity's engine (UnityEngine): Application and Screen (a 1280x720 screen that is never drawn). Not Unity's code.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } set { dataPath = value; } }
		public static void Quit(){ Engine.quitRequested = true; }
		public static void CaptureScreenshot(string filename, int superSize){}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
