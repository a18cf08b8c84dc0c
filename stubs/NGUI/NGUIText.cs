// Stand-in for NGUI's NGUIText (text measuring). A stand-in, not NGUI's code.
// Fixed glyph size: every character is fontSize/2 wide, every line fontSize high, lines spacingY apart.
// Text wraps at word breaks (spaces) to fit rectWidth, and at '\n'.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText {
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public static int fontSize = 16;
	public static float spacingY;
	public static float rectWidth = 1000000;

	static float glyphWidth { get { return fontSize * 0.5f; } }

	// The lines the text takes when wrapped at rectWidth.
	static List<string> WrapLines(string text) {
		List<string> lines = new List<string>();
		int perLine = Math.Max(1, (int)Math.Floor(rectWidth / glyphWidth));
		foreach (string para in (text ?? "").Split('\n')) {
			string line = "";
			foreach (string word in para.TrimEnd('\r').Split(' ')) {
				string next = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && next.Length > perLine) {
					lines.Add(line);
					next = word;
				}
				for (; next.Length > perLine; next = next.Substring(perLine)) lines.Add(next.Substring(0, perLine));
				line = next;
			}
			lines.Add(line);
		}
		return lines;
	}

	public static Vector2 CalculatePrintedSize(string text) {
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		List<string> lines = WrapLines(text);
		int longest = 0;
		foreach (string l in lines) longest = Math.Max(longest, l.Length);
		return new Vector2(longest * glyphWidth, lines.Count * fontSize + (lines.Count - 1) * spacingY);
	}
}
