/*
 * Checks single rules in tiny levels built in code. Level resets Engine, registers a build lambda
 * as level 0 and loads it, so the lambda fills the captured locals before the test goes on. Each
 * test then calls Engine.Frame itself and moves fingers with Input. Test parallelization is off
 * for the assembly because Engine, Input, Time and Console output are static and shared by every
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, each in a level made for it.
public class RuleTests {
	/// <summary>
	/// Exposes the engine's boost field so a test can hold the throttle at a fixed value, 1 forward
	/// or -1 back.
	/// </summary>
	class TestCar : CarEngine {
		public void Drive(float throttle) { boost = throttle; }
	}

	static void Level(Action build) {
		Engine.Reset();
		Engine.RegisterLevel(0, build);
		Engine.LoadLevel(0);
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	[Fact]
	public void EngineKeepsToTopSpeedAndShiftsUpWithRisingRpm() {
		TestCar car = null;
		Level(() => {
			var go = new GameObject("car");
			go.AddComponent<Rigidbody>();
			car = go.AddComponent<TestCar>();
		});
		car.Drive(1);
		var gears = new List<int>();
		// On every frame the speed stays within 0.001 of topSpeed, the RPM never falls within a
		// gear, and each shift drops the RPM below 0.5. The shifts seen must come in the order 1
		// to 5.
		for (int i = 0; i < 600; i++) {
			float rpm = car.RPM;
			int gear = car.CurrentGear;
			Engine.Frame();
			Assert.True(car.Speed <= car.topSpeed + 0.001f);
			if (car.CurrentGear == gear) Assert.True(car.RPM >= rpm);
			else { gears.Add(car.CurrentGear); Assert.True(car.RPM < 0.5f); }
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, gears);
		Assert.Equal(car.topSpeed, car.Speed, 3);
		Assert.Equal(1, car.RPM, 3);

		car.Drive(-1);
		Frames(600);
		Assert.Equal(-car.topSpeed, car.Speed, 3);
		Assert.Equal(0, car.CurrentGear);
	}

	[Theory]
	[InlineData(400, 300, SwipeDirection.Left)]
	[InlineData(800, 300, SwipeDirection.Right)]
	[InlineData(620, 100, SwipeDirection.Up)]
	[InlineData(580, 500, SwipeDirection.Down)]
	public void SwipeTakesTheLongerAxis(float x, float y, SwipeDirection expected) {
		var swipe = Swipe(x, y);
		Assert.True(swipe.wasASwipe);
		Assert.Equal(expected, swipe.swipeDirection);
	}

	[Fact]
	public void ShortTravelIsNoSwipe() {
		// A travel of 20 pixels on each axis is too short to count as a swipe.
		Assert.False(Swipe(620, 320).wasASwipe);
	}

	/// <summary>
	/// One frame before the touch lets the components start. The touch then begins, moves and ends
	/// on separate frames, and two more frames pass after the lift before the result is read.
	/// </summary>
	static SwipeControl Swipe(float x, float y) {
		SwipeControl swipe = null;
		Level(() => {
			var touch = new GameObject("touch").AddComponent<TouchController>();
			swipe = new GameObject("swipe").AddComponent<SwipeControl>();
			touch.Controls = new Control[] { swipe };
		});
		Engine.Frame();
		Input.Down(0, 600, 300);
		Engine.Frame();
		Input.Move(0, x, y);
		Engine.Frame();
		Input.Up(0);
		Frames(2);
		return swipe;
	}

	[Fact]
	public void TouchGoesToControlsBeforeTheWorldHigherPriorityFirstAndStaysWithIt() {
		var controls = new Control[3];
		Level(() => {
			new GameObject("touch").AddComponent<TouchController>().Controls = new Control[0];
			for (int i = 0; i < 3; i++) {
				// Control i covers x from 0 to 1280/(i+1), giving widths of 1280, 640 and 426,
				// since the integer division drops the third's fraction.
				controls[i] = new GameObject("control " + i).AddComponent<Control>();
				controls[i].ControlRect = new Rect(0, 0, 1280 / (i + 1), 720);
			}
		});
		// Control 0 is in the World state, so despite its high priority, finger 0 at 100,100
		// should go past it to control 2, whose Middle priority beats control 1's default.
		controls[0].state = Control.State.World;
		controls[0].priority = Control.Priority.High;
		controls[2].priority = Control.Priority.Middle;
		Engine.Frame();
		Input.Down(0, 100, 100);
		Engine.Frame();
		Input.Move(0, 1000, 100);
		Input.Down(1, 500, 100);
		Engine.Frame();
		Input.Down(2, 1000, 200);
		Engine.Frame();
		Assert.All(controls, c => Assert.True(c.hasTouches));
		Input.Up(1);
		Input.Up(2);
		Engine.Frame();
		Engine.Frame();
		// Once fingers 1 and 2 lift, only control 2 keeps a touch: finger 0, even though it moved
		// to x 1000, outside its 426-pixel rect.
		Assert.Equal(new[] { false, false, true }, controls.Select(c => c.hasTouches));
	}

	// Two bots and the player; the first to finish two laps decides.
	static (GameController, CarAI) Race() {
		// The player car prefab becomes the selected car, so GameController spawns a clone named
		// "car(Clone)". The second bot is just a CarAI on an object of its own.
		GameController gc = null;
		CarAI bot = null;
		Level(() => {
			var prefab = new GameObject("car");
			prefab.AddComponent<Rigidbody>();
			prefab.AddComponent<CarPlayer>();
			Engine.MakePrefab(prefab);
			CarSelection.SelectedCar = prefab;
			var other = new GameObject("bot");
			other.AddComponent<Rigidbody>();
			bot = other.AddComponent<CarAI>();
			gc = new GameObject("gc").AddComponent<GameController>();
			gc.startPoint = new GameObject("start").transform;
			gc.orbitView = new GameObject("camera").AddComponent<OrbitView>();
			gc.miniMapArrow = new GameObject("arrow").AddComponent<MiniMapArrow>();
			gc.bots = new[] { bot, new GameObject("bot 2").AddComponent<CarAI>() };
		});
		return (gc, bot);
	}

	[Fact]
	public void FirstToFinishTwoLapsDecides() {
		var (gc, bot) = Race();
		Assert.Equal("car(Clone)", gc.playerTform.name);
		// One lap each leaves both flags false. On the second lap the player reports first and
		// wins, and the bot's later lap sets no loss.
		gc.NextPlayerLap();
		gc.NextBotLap(bot);
		Assert.False(gc.win || gc.loose);
		gc.NextPlayerLap();
		gc.NextBotLap(bot);
		Assert.True(gc.win);
		Assert.False(gc.loose);

		(gc, bot) = Race();
		// With the order swapped, the bot finishes two laps first, and the player's later laps set
		// no win.
		gc.NextBotLap(bot);
		gc.NextBotLap(bot);
		gc.NextPlayerLap();
		gc.NextPlayerLap();
		Assert.True(gc.loose);
		Assert.False(gc.win);
	}
}
