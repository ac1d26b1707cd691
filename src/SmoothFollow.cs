using UnityEngine;

/// <summary>
/// Camera that eases each LateUpdate toward a spot behind and above its target and looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform Target { get; set; }
	public float distance = 10.0f;
	public float height = 5.0f;
	// Share of the way covered per second.
	public float damping = 3.0f;

	void LateUpdate () {
		if (!Target) {
			return;
		}
		Vector3 wanted = Target.position - Target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(Target);
	}
}
