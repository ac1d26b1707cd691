using EnergyBarToolkit;
using UnityEngine;

// The levels, made as the game's scenes would make them: objects, their components and the fields
// a scene sets. All behaviour stays in the game's scripts.
public static class Levels {
	static readonly string[] products = { "remove_ads", "car_1", "car_2" };

	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }
	static Texture2D Texture(string name) { return new Texture2D { name = name }; }
	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	static GameObject Make(string name, Vector3 position, float heading = 0, Transform parent = null) {
		var go = new GameObject(name);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, heading, 0);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger, string tag = "Untagged") {
		var go = Make(name, position);
		go.tag = tag;
		var box = go.AddComponent<Collider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Prefab(string name) {
		var go = new GameObject(name);
		Engine.MakePrefab(go);
		return go;
	}

	// A car the race makes for the player: engine, sounds, sparks and the steering wheel.
	static GameObject Car(string name, float topSpeed) {
		var car = Box(name, Vector3.zero, new Vector3(2, 2, 4), false);
		car.AddComponent<Rigidbody>();
		var player = car.AddComponent<CarPlayer>();
		player.topSpeed = topSpeed;
		var audio = car.AddComponent<CarAudio>();
		audio.engineSource = car.AddComponent<AudioSource>();
		audio.audioSource = car.AddComponent<AudioSource>();
		audio.engineLoop = Sound("engine");
		audio.jumpStart = Sound("take-off");
		audio.jumpEnd = Sound("landing");
		audio.hits = new[] { Sound("hit") };
		var sparks = car.AddComponent<SparksController>();
		sparks.sparks = new[] { Prefab("spark") };
		sparks.groundSpark = Prefab("ground spark");
		sparks.minSpeedToGroundSpark = 5;
		var wheel = Make("wheel", Vector3.zero, 0, car.transform);
		wheel.AddComponent<Animation>();
		var hands = wheel.AddComponent<WheelWithHand>();
		hands.cp = player;
		hands.left = new AnimationClip { name = "left" };
		hands.right = new AnimationClip { name = "right" };
		Engine.MakePrefab(car);
		return car;
	}

	public static void Garage() {
		var camera = Make("camera", new Vector3(0, 5, -10));
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>();
		var touch = new GameObject("touch").AddComponent<TouchController>();
		var swipe = new GameObject("swipe").AddComponent<SwipeControl>();
		touch.Controls = new Control[] { swipe };

		var selection = new GameObject("car selection").AddComponent<CarSelection>();
		selection.swipeControl = swipe;
		selection.cars = new Transform[3];
		selection.carsPrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			selection.cars[i] = Make("Car " + i, new Vector3(i * 10, 0, 0)).transform;
			selection.carsPrefabs[i] = Car("Car " + i, 30 + i * 5);
		}
		selection.leftArrowTex = Texture("left arrow");
		selection.rightArrowTex = Texture("right arrow");

		var menu = new GameObject("menu").AddComponent<MyMenu>();
		menu.carSelection = selection;
		menu.products = products;
		menu.lockTexture = Texture("lock");
		menu.playButtonStyle = Style("play");
		menu.UnlockButtonStyle = Style("unlock");
		menu.disableAdsButtonStyle = Style("remove ads");
		menu.middleTextStyle = Style("text");
		new GameObject("billing").AddComponent<BillingManager>().publicKey = "store key";
		var ads = new GameObject("ads").AddComponent<AdsManager>();
		ads.useAdMob = true;
		ads.useAdBuddiz = true;
		for (int i = 0; i < products.Length; i++) GoogleIAB.listing[products[i]] = "$" + i + ".99";
	}

	// A round track of radius 60 driven clockwise; the start is its west point, heading north.
	static Vector3 OnTrack(float angle, float offset = 0) {
		float r = angle * Mathf.Deg2Rad;
		return new Vector3(-(60 + offset) * (float)System.Math.Cos(r), 0, (60 + offset) * (float)System.Math.Sin(r));
	}

	public static void Race() {
		var touch = new GameObject("touch").AddComponent<TouchController>();
		var camera = Make("camera", new Vector3(0, 10, -20));
		camera.transform.rotation = Quaternion.Euler(20, 0, 0);
		camera.AddComponent<Camera>();
		var orbit = camera.AddComponent<OrbitView>();
		orbit.state = Control.State.World;
		orbit.distance = 20;
		orbit.xSpeed = orbit.ySpeed = 10;
		orbit.yMinLimit = -20;
		orbit.yMaxLimit = 80;

		var menu = new GameObject("race menu").AddComponent<MyGameMenu>();
		menu.countdown = 3;
		menu.startCountdown = 1;
		menu.accelTexture = Texture("accelerator");
		menu.brakeTexture = Texture("brake");
		menu.pauseButtonStyle = Style("pause");
		menu.playButtonStyle = Style("play");
		menu.backToMenuButtonStyle = Style("menu");
		menu.readyButtunStyle = Style("ready");
		menu.menuPlayButtonStyle = Style("next");
		menu.playAgainButtonStyle = Style("play again");
		menu.letfTextStyle = menu.middleTextStyle = menu.countdownTextStyle = Style("text");
		var speedometer = new GameObject("speedometer");
		menu.speedometer = speedometer.AddComponent<EnergyBar>();
		speedometer.AddComponent<EnergyBarRenderer>();
		Make("needle", Vector3.zero, 0, speedometer.transform).AddComponent<EnergyBarSequenceRenderer>();
		var tachometer = new GameObject("tachometer dial");
		tachometer.AddComponent<EnergyBarRenderer>();
		menu.tachometer = Make("tachometer", Vector3.zero, 0, tachometer.transform).AddComponent<EnergyBar>();
		menu.gears = new GameObject("gears").AddComponent<EnergyBar>();
		menu.accelButton = new GameObject("accelerator").AddComponent<RepeatButtonControl>();
		menu.accelButton.buttonTexture = Texture("accelerator");
		menu.brakeButton = new GameObject("brake").AddComponent<RepeatButtonControl>();
		menu.brakeButton.buttonTexture = Texture("brake");
		menu.joystick = new GameObject("joystick").AddComponent<JoystickControl>();
		menu.joystick.joyTexture = Texture("joystick");
		menu.joystick.joyCenter = new Vector2(0.15f, 0.45f);
		menu.joystick.radius = 0.15f;
		touch.Controls = new Control[] { menu.joystick, orbit };

		var gc = new GameObject("game controller").AddComponent<GameController>();
		gc.navPoints = new Transform[16];
		for (int i = 0; i < 16; i++) {
			gc.navPoints[i] = Make("NavPoint", OnTrack(22.5f * (i + 1))).transform;
			gc.navPoints[i].gameObject.AddComponent<NavPoint>();
		}
		gc.checkPoints = new Transform[4];
		for (int i = 0; i < 4; i++) {
			gc.checkPoints[i] = Make("CheckPoint", OnTrack(90 * i), 90 * i).transform;
			gc.checkPoints[i].gameObject.AddComponent<CheckPoint>();
		}
		gc.startPoint = Make("start", OnTrack(0)).transform;
		Box("finish", OnTrack(-6), new Vector3(24, 4, 2), true).AddComponent<Finish>();
		Box("stop", OnTrack(180), new Vector3(24, 4, 30), true, "Stop");
		Box("off the track", new Vector3(-62, 0, 45), new Vector3(10, 4, 10), true).AddComponent<CheckOut>();
		Box("ground", new Vector3(0, -1.4f, 0), new Vector3(300, 1, 300), false, "ground");
		gc.bots = new CarAI[2];
		for (int i = 0; i < 2; i++) {
			var bot = Box("Bot " + (i + 1), OnTrack(0, i * 12 - 6), new Vector3(2, 2, 4), false);
			bot.AddComponent<Rigidbody>();
			gc.bots[i] = bot.AddComponent<CarAI>();
			gc.bots[i].topSpeed = 18 + i * 2;
		}
		var arrow = Make("minimap arrow", new Vector3(0, 50, 0));
		gc.miniMapArrow = arrow.AddComponent<MiniMapArrow>();
		gc.miniMapArrow.texture = Texture("minimap");
		Make("arrow", Vector3.zero, 0, arrow.transform).AddComponent<Renderer>();
		gc.orbitView = orbit;
	}
}
