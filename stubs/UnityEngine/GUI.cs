// Stand-in for the Unity engine's immediate-mode GUI: each call records what it draws for the host
// to print. A button is pressed on the frame a touch lifts inside its rect.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
		public string name = "";
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI {
		// What this frame's OnGUI calls drew, a line each.
		public static readonly List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Pressed("button " + (text == "" ? style.name : text), position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return Pressed("button " + image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label \"" + text + "\" at " + position); }

		public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + image.name + " at " + position); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		static bool Pressed(string what, Rect position) {
			drawn.Add(what + " at " + position);
			foreach (var t in Input.touches) {
				if (t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			}
			return false;
		}
	}

	public static class GUILayout {
		public static void Label(string text) { GUI.drawn.Add("label \"" + text + "\""); }
	}
}
