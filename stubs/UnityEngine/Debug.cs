// Stand-in for Unity's engine (UnityEngine): Debug, the console log (one line a call through Debug.output). Not Unity's code.
using System;

namespace UnityEngine {
	public static class Debug {
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message){ output?.Invoke(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message){ Log(message); }
		public static void LogError(object message){ Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color){}
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration){}
	}
}
