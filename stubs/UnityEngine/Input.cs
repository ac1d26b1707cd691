// Stand-in for the Unity engine's static services (Time, Screen, Application, Input, Touch,
// Debug): plain values that the host sets and the frame loop advances.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application {
		public static bool isEditor;
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.levels.Count; } }
		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// The host presses, moves and lifts fingers at GUI positions (y down); touches have y up.
	public static class Input {
		static readonly List<Touch> current = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mouseButton;

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out var v) ? v : 0; }
		public static bool GetMouseButton(int button) { return mouseButton; }

		public static void Down(int finger, float x, float y) {
			current.Add(new Touch { fingerId = finger, position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began });
		}

		public static void Move(int finger, float x, float y) {
			int i = current.FindIndex(t => t.fingerId == finger);
			var to = new Vector2(x, Screen.height - y);
			current[i] = new Touch { fingerId = finger, position = to, deltaPosition = to - current[i].position, phase = TouchPhase.Moved };
		}

		public static void Up(int finger) {
			int i = current.FindIndex(t => t.fingerId == finger);
			current[i] = new Touch { fingerId = finger, position = current[i].position, phase = TouchPhase.Ended };
		}

		// After a frame: lifted fingers go, the others stand still.
		internal static void Advance() {
			current.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < current.Count; i++) {
				current[i] = new Touch { fingerId = current[i].fingerId, position = current[i].position, phase = TouchPhase.Stationary };
			}
		}

		internal static void Clear() { current.Clear(); axes.Clear(); mouseButton = false; }
	}

	public static class Debug {
		// False, as in a release build on a player's phone.
		public static bool isDebugBuild;
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
