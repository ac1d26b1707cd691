using System;
using System.IO;
using UnityEngine;
using Xunit;

// Plays the example as a player would: commands in, what the screen shows and the logs out.
static class Host {
	public const string SwipeLeft = "down 0 900 300\nmove 0 500 300\nup 0\n";
	public const string SwipeRight = "down 0 500 300\nmove 0 900 300\nup 0\n";
	public const string Play = "down 0 640 540\nup 0\n";
	public const string Ready = "down 0 640 340\nup 0\n";

	// A fresh start of the game, owning the products a test gives.
	public static void Start(params string[] owned) {
		Console.SetOut(new StringWriter());
		AdsManager.Instance = null;
		Program.Start();
		foreach (var product in owned) GoogleIAB.AddOwnedProductForTest(product);
	}

	// What the commands printed, failing on any exception a script logged.
	public static string Run(string commands) {
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Play(new StringReader(commands));
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	// The last screen that `show` printed.
	public static string Shown(string output) { return output.Substring(output.LastIndexOf("level ")); }

	public static GameObject Player { get { return GameController.Instance.playerTform.gameObject; } }
}
