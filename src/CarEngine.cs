using UnityEngine;

/// <summary>
/// Drives a car: the driver sets boost and steer, Update eases the engine power toward boost times
/// full power, and each fixed step pushes the car along its heading and turns it. Base of CarAI and
/// CarPlayer, whose Update runs the engine only while the race lets them drive.
/// </summary>
public class CarEngine : MonoBehaviour {
	// Throttle from -1 (full reverse) to 1, set by the driver.
	protected float boost;
	// From -1 (full left) to 1 (full right).
	public float steer;
	public float topSpeed = 30.0f;
	// Speed gained per second at full power.
	public float enginePower = 10.0f;
	// Share of full power the engine gains or loses per second.
	public float powerResponse = 2.0f;
	// Degrees per second that full steer turns the car at top speed; slower cars turn slower.
	public float turnSpeed = 90.0f;
	public int gearCount = 5;

	protected float currentEnginePower;
	protected Transform tform;
	protected Rigidbody rbody;

	public virtual void Awake () {
		tform = transform;
		rbody = rigidbody;
	}

	public virtual void Start () {
	}

	public virtual void Update () {
		currentEnginePower = Mathf.MoveTowards(currentEnginePower, boost * enginePower, enginePower * powerResponse * Time.deltaTime);
	}

	public virtual void FixedUpdate () {
		float speed = Mathf.Clamp(Speed + currentEnginePower * Time.deltaTime, -topSpeed, topSpeed);
		rbody.velocity = tform.forward * speed;
		rbody.angularVelocity = new Vector3(0, steer * turnSpeed * Mathf.Deg2Rad * speed / topSpeed, 0);
	}

	// Forward speed, negative when reversing.
	public float Speed {
		get { return tform.InverseTransformDirection(rbody.velocity).z; }
	}

	// 0 when standing or reversing, else 1 to gearCount by the share of topSpeed reached.
	public int CurrentGear {
		get { return Speed < 0.1f ? 0 : Mathf.Min(gearCount, 1 + (int)(Speed / topSpeed * gearCount)); }
	}

	// How far the speed is through the current gear, from 0 to 1.
	public float RPM {
		get { return CurrentGear == 0 ? 0 : Speed / topSpeed * gearCount - (CurrentGear - 1); }
	}

	public float RelativeEnginePower {
		get { return currentEnginePower / enginePower; }
	}
}
