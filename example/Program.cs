using System;
using System.IO;
using System.Linq;
using EnergyBarToolkit;
using UnityEngine;

// The host's part: registers the levels, loads level 0 and plays the commands read from standard
// input, printing what the screen shows on `show`.
public static class Program {
	public static void Main() {
		Start();
		Play(Console.In);
	}

	// Loads the garage and runs its first frame.
	public static void Start() {
		Engine.Reset();
		Engine.RegisterLevel(0, Levels.Garage);
		Engine.RegisterLevel(1, Levels.Race);
		Engine.RegisterLevel(2, Levels.Race);
		Engine.LoadLevel(0);
		Engine.Frame();
	}

	public static void Play(TextReader input) {
		string line;
		while ((line = input.ReadLine()) != null) {
			var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				var n = words.Skip(1).Select(int.Parse).ToArray();
				switch (words[0]) {
					case "down": Input.Down(n[0], n[1], n[2]); Engine.Frame(); break;
					case "move": Input.Move(n[0], n[1], n[2]); Engine.Frame(); break;
					case "up": Input.Up(n[0]); Engine.Frame(); break;
					case "wait": for (int i = 0; i < n[0]; i++) Engine.Frame(); break;
					case "show": Show(); break;
					default: Console.WriteLine("unknown command: " + line); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
				Console.WriteLine("bad command: " + line);
			}
		}
	}

	static void Show() {
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (var d in GUI.drawn) Console.WriteLine("  " + d);
		foreach (var go in Engine.Objects) {
			var bar = go.GetComponent<EnergyBar>();
			if (bar) Console.WriteLine($"  gauge {go.name}: {bar.valueCurrent} of {bar.valueMax}");
			var t = go.transform;
			if (go.GetComponent<Camera>() || go.GetComponent<MiniMapArrow>()) {
				Console.WriteLine($"  {go.name} at {t.position} heading {t.eulerAngles.y:F0} pitch {t.eulerAngles.x:F0}");
			}
			var car = go.GetComponent<CarEngine>();
			if (!car) continue;
			Console.Write($"  car {go.name} at {t.position} heading {t.eulerAngles.y:F0} speed {car.Speed:F1} gear {car.CurrentGear} rpm {car.RPM:F2}");
			var audio = go.GetComponent<CarAudio>();
			if (audio) {
				Console.Write($" pitch {audio.engineSource.pitch:F2} sounds [{string.Join(", ", audio.audioSource.oneShots.Select(c => c.name))}]");
				audio.audioSource.oneShots.Clear();
			}
			var wheel = car.GetComponentInChildren<Animation>();
			if (wheel && wheel.playing != null) Console.Write($" wheel {wheel.playing} {wheel[wheel.playing].time:F2}");
			Console.WriteLine();
		}
		int sparks = Engine.Objects.Count(go => go.name.EndsWith("spark(Clone)"));
		if (sparks > 0) Console.WriteLine($"  sparks thrown: {sparks}");
	}
}
