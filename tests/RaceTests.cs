/*
 * Plays whole races on level 1 through Host scripts. Where a rule must be caught on an exact
 * frame, the tests step Engine.Frame directly and read GameController, the bots and the player
 * car. Each test restarts with Host.Start, and the shared constants chain the usual steps: ToRace
 * reaches the race, and Drive holds the pedals once the countdown is over.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	/// <summary>
	/// Three waits in the garage, the Play tap at 640,540, then one wait for level 1 to come up.
	/// </summary>
	const string ToRace = "wait 3\n" + Host.Play + "wait 1\n";
	// From the countdown: the accelerator held, with the joystick steering along the round track.
	const string Drive = Host.Ready + "wait 200\ndown 1 1160 560\ndown 2 226 324\n";
	/// <summary>
	/// A second tap on the same corner resumes the race, as the second Pause in the first test
	/// shows.
	/// </summary>
	const string Pause = "down 0 1208 72\nup 0\n";

	static CarAI[] Bots { get { return GameController.Instance.bots; } }

	[Fact]
	public void ReadyCountsDownThenPauseFreezesAndMenuLeaves() {
		Host.Start();
		// Each show starts with the level, so splitting on "level 1" and skipping the first chunk
		// gives one chunk per show. The shows fall 1, 51, 101, 151 and 211 waits after Ready, so
		// each countdown label is expected to hold for about 50 waits.
		var shows = Host.Run(ToRace + Host.Ready + "wait 1\nshow\nwait 50\nshow\nwait 50\nshow\nwait 50\nshow\nwait 60\nshow").Split("level 1").Skip(1).ToArray();
		string[] labels = { "\"3\"", "\"2\"", "\"1\"", "\"Start\"" };
		for (int i = 0; i < 4; i++) Assert.Contains("label " + labels[i], shows[i]);
		Assert.Contains("button pause", shows[4]);
		Assert.Contains("label \"Lap: 1 / 2\"", shows[4]);
		Assert.Contains("texture accelerator", shows[4]);
		Assert.Contains("texture brake", shows[4]);

		var bot = Bots[0].transform;
		// The bot's position is read after the pause has taken hold, so 50 more waits must leave
		// it exactly equal.
		var shown = Host.Run(Pause + "wait 1\nshow");
		var at = bot.position;
		Host.Run("wait 50");
		Assert.Equal(at, bot.position);
		Assert.Contains("button play", shown);
		Assert.Contains("button menu", shown);

		Assert.Contains("button pause", Host.Run(Pause + "wait 1\nshow"));
		Assert.NotEqual(at, bot.position);
		// The menu button at 1100,72, pressed while paused, returns to the garage, and time must
		// run at normal speed there again.
		Assert.Contains("level 0", Host.Run(Pause + "down 0 1100 72\nup 0\nwait 1\nshow"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PedalsAndJoystickDriveTheCarWithGaugesWheelSoundAndSparks() {
		Host.Start();
		var shown = Host.Run(ToRace + Drive + "wait 300\nshow");
		var car = Host.Player.GetComponent<CarPlayer>();
		// After 300 waits at full throttle, the speed has settled at topSpeed to two decimals.
		Assert.Equal(car.topSpeed, car.Speed, 2);
		// The debug line is matched whole, so any change to the gear, rpm, pitch, queued sounds or
		// wheel text format breaks this check.
		Assert.Contains("gear 5 rpm 1.00 pitch 1.50 sounds [landing, hit, hit] wheel right 0.31", shown);
		Assert.Contains("sparks thrown: 2", shown);
		Assert.Contains("gauge speedometer: 299 of 300", shown);
		Assert.Contains("gauge gears: 7 of", shown);
		// A non-zero heading shows that the joystick finger turned the car.
		Assert.NotEqual(0, (int)Host.Player.transform.eulerAngles.y);

		// Lifting both fingers and holding the brake at 136,576 for 500 waits brings the car to
		// full reverse in gear 0.
		Host.Run("up 1\nup 2\ndown 1 136 576\nwait 500");
		Assert.Equal(-car.topSpeed, car.Speed, 2);
		Assert.Equal(0, car.CurrentGear);
	}

	[Fact]
	public void ComputerCarsLapBrakeInTheStopZoneAndComeBackWhenStuck() {
		Host.Start();
		Host.Run(ToRace);
		// With no engine power the second bot cannot move, so it ends up stuck.
		Bots[1].enginePower = 0;
		Host.Run(Host.Ready + "wait 150");
		// 150 waits after Ready still fall inside the countdown, so the first bot has not started
		// yet.
		Assert.Equal(0, Bots[0].Speed);
		float slowest = 100;
		int laps = 0;
		// The variable last holds the bot's nav point index from the previous frame. A drop in the
		// index means the bot passed the last point and wrapped to 0, which is counted as a lap.
		for (int i = 0, last = 0; i < 2500; i++, last = Bots[0].cnp) {
			Engine.Frame();
			var p = Bots[0].transform.position;
			// The stretch with x above 48 and |z| under 15 is taken as the stop zone, and the
			// slowest speed seen there must fall below 5.
			if (p.x > 48 && Math.Abs(p.z) < 15) slowest = Math.Min(slowest, Bots[0].Speed);
			if (Bots[0].cnp < last) laps++;
		}
		Assert.True(slowest < 5);
		Assert.True(laps >= 2);
		Assert.Equal(GameController.NavPoints[0].position, Bots[1].transform.position);
	}

	[Fact]
	public void TwoLapsWinAndTheLastLevelCompletesTheChallenge() {
		Host.Start();
		var output = Host.Run(ToRace + Drive + "wait 700\nshow\nwait 800\nshow\nup 1\nup 2\n");
		Assert.Contains("label \"Lap: 2 / 2\"", output);
		Assert.Contains("label \"You won!\"", Host.Shown(output));
		Assert.Contains("label \"Play next level\"", Host.Shown(output));
		output = Host.Run(Host.Ready + "wait 1\n" + Drive + "wait 1500\nshow\nup 1\nup 2\n" + Host.Ready + "wait 1\nshow");
		Assert.Contains("level 2", output);
		Assert.Contains("label \"Congratulations! Challenge is completed!\"", output);
		Assert.Contains("level 0", Host.Shown(output));
	}

	[Fact]
	public void AComputerCarFinishingFirstLosesTheRaceAndItsButtonReplays() {
		Host.Start();
		var shown = Host.Run(ToRace + Host.Ready + "wait 2600\nshow");
		Assert.Contains("label \"You lost!\"", shown);
		Assert.Contains("button ready", Host.Run(Host.Ready + "wait 1\nshow"));
		Assert.Equal(0, GameController.Instance.playerLap);
	}

	[Fact]
	public void LeavingTheTrackPutsCarsBack() {
		Host.Start();
		// Without the joystick finger the car drives straight. The loop stops on the first frame
		// its z falls, which is the frame of the reset.
		Host.Run(ToRace + Drive.Replace("down 2 226 324\n", "") + "wait 100");
		var car = Host.Player.transform;
		float z = car.position.z;
		for (int i = 0; i < 200 && car.position.z >= z; i++) {
			z = car.position.z;
			Engine.Frame();
		}
		// z keeps the last value before the drop, so the car passed z = 35 before it was put back
		// on the first checkpoint with zero speed.
		Assert.True(z > 35);
		Assert.Equal(GameController.CheckPoints[0].position, car.position);
		Assert.Equal(0, Host.Player.GetComponent<CarPlayer>().Speed);

		// Back on the nav point it reached last.
		Bots[0].transform.position = new Vector3(-62, 0, 45);
		Engine.Frame();
		Assert.Equal(GameController.NavPoints[Bots[0].cnp - 1].position, Bots[0].transform.position);
	}

	[Fact]
	public void MinimapArrowFollowsAndADragOutsideTheControlsOrbitsTheCamera() {
		Host.Start();
		Host.Run(ToRace + Drive + "wait 100\nup 1\nup 2\n");
		var arrow = GameController.Instance.miniMapArrow.transform;
		var car = Host.Player.transform;
		Assert.Equal(car.position.x, arrow.position.x);
		Assert.Equal(car.position.z, arrow.position.z);
		Assert.Equal(car.eulerAngles.y, arrow.eulerAngles.y, 2);

		var camera = Camera.main.transform;
		// A drag starting near the joystick at 192,324 belongs to that control and leaves the
		// camera's yaw at 0.
		Host.Run("down 3 192 324\nmove 3 300 324\nup 3");
		Assert.Equal(0, camera.eulerAngles.y, 2);
		// A 200-pixel drag in open screen, made as two 100-pixel moves, turns the camera to 40
		// degrees while it stays 20 units from the car.
		Host.Run("down 3 700 200\nmove 3 800 200\nmove 3 900 200\nup 3");
		Assert.Equal(40, camera.eulerAngles.y, 2);
		Assert.Equal(20, Vector3.Distance(camera.position, car.position), 2);
	}

	[Fact]
	public void MarkersNumberThemselvesInTheEditorAndOnlyLoseTheirScriptOutside() {
		Host.Start();
		// Static state outlives Host.Start, so isEditor is set by hand and the marker counters are
		// reset, making the numbering start afresh.
		Application.isEditor = true;
		NavPoint.count = CheckPoint.count = 0;
		Host.Run(Host.Play + "wait 1");
		var names = Engine.Objects.Select(go => go.name).ToList();
		Assert.Contains("NavPoint 16", names);
		Assert.Contains("CheckPoint 4", names);

		Host.Start();
		Host.Run(ToRace);
		var markers = Engine.Objects.Where(go => go.name == "NavPoint" || go.name == "CheckPoint").ToList();
		Assert.Equal(20, markers.Count);
		// The implicit bool conversion counts a destroyed component as false, so this holds
		// whether the script was removed or destroyed.
		Assert.All(markers, m => Assert.False(m.GetComponent<NavPoint>() || m.GetComponent<CheckPoint>()));
	}

	// The race's rules, judged frame by frame with time stopped.
	[Fact]
	public void ComputerCarsSteerFullBeyondTenDegreesAndWrapTheirRoute() {
		Host.Start();
		Host.Run(ToRace);
		MyGameMenu.Instance.gameState = MyGameMenu.GameState.Race;
		Time.timeScale = 0;
		var bot = Bots[0];
		// Places the bot 20 units from its current nav point, so that the point lies at the given
		// bearing, runs one frame and reads the steering.
		Func<float, float> steer = angle => {
			float a = angle * Mathf.Deg2Rad;
			bot.transform.position = GameController.NavPoints[bot.cnp].position - new Vector3((float)Math.Sin(a), 0, (float)Math.Cos(a)) * 20;
			Engine.Frame();
			return bot.steer;
		};
		// 5 and -4 degrees give 0.5 and -0.4, a tenth of the angle, while 30 and -11 degrees lie
		// past ten and give full lock.
		Assert.Equal(0.5f, steer(5), 3);
		Assert.Equal(-0.4f, steer(-4), 3);
		Assert.Equal(1, steer(30));
		Assert.Equal(-1, steer(-11));

		// Reaching nav point 15 wraps the target index back to 0.
		bot.cnp = 15;
		bot.transform.position = GameController.NavPoints[15].position;
		Engine.Frame();
		Assert.Equal(0, bot.cnp);
	}

	[Fact]
	public void WinTakesPrecedenceOverLoseOnTheSameFrame() {
		Host.Start();
		Host.Run(ToRace);
		MyGameMenu.Instance.gameState = MyGameMenu.GameState.Race;
		// Both flags are set for the same frame, and the state must become Win.
		GameController.Instance.win = GameController.Instance.loose = true;
		Engine.Frame();
		Assert.Equal(MyGameMenu.GameState.Win, MyGameMenu.Instance.gameState);
	}
}
