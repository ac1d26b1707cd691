/*
 * Each LateUpdate turns mouse or touch drags into yaw and pitch, clamps the pitch, and places the
 * camera at a fixed distance from the target looking at it.
 */
using UnityEngine;

// View orbits around object.
// Allows the camera to be moved with touch or mouse drags.
public class OrbitView : Control {
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed;
	public float ySpeed;
	public float yMinLimit;
	public float yMaxLimit;
	private Transform tform;
	private float x = 0.0f;
	private float y = 0.0f;
	
	protected override void Start () {
	    ControlRect = new Rect(0, 0, Screen.width, Screen.height);
		tform = transform;
		// Starting angles come from the camera's current rotation, so there is no jump on the
		// first frame.
		x = tform.eulerAngles.y;
		y = tform.eulerAngles.x;
	}
	
	void LateUpdate () {
		if(target)
		{
			if(Application.isEditor && Input.GetMouseButton(0))
			{
				// Mouse input
				x += Input.GetAxis("Mouse X")*xSpeed*0.02f;
				y -= Input.GetAxis("Mouse Y")*ySpeed*0.02f;
			}
			else if(hasTouches)
			{
				// Touch input
				Touch tt = GetTouch(0);
				// Touch uses the same 0.02 scaling as the mouse axes.
				x += tt.deltaPosition.x*xSpeed*0.02f;
				y -= tt.deltaPosition.y*ySpeed*0.02f;
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// The camera sits distance units back along the rotated negative Z axis from the
			// target.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	/// <summary>
	/// Wraps once past ±180 before clamping, e.g. 200 becomes -160, then yMinLimit and yMaxLimit
	/// apply.
	/// </summary>
	float ClampAngle(float angle, float min, float max) {
		if (Mathf.Abs(angle) > 180)
			angle -= (360 * Mathf.Sign(angle));
		return Mathf.Clamp(angle, min, max);
	}
}
