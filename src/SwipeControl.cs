using UnityEngine;

/// <summary>
/// A control over the whole screen that tells a swipe: when a finger that touched it lifts after
/// travelling at least minSwipeDistance pixels, swipeDirection is the way it went along its longer
/// axis and wasASwipe is set until the reader clears it.
/// </summary>
public class SwipeControl : Control {
	public bool wasASwipe;
	public SwipeDirection swipeDirection;
	public float minSwipeDistance = 50.0f;

	private bool tracking;
	private Vector2 startPosition;
	private Vector2 lastPosition;

	protected override void Start () {
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);
	}

	protected override void Update () {
		base.Update();
		if (touchCount > 0) {
			if (!tracking) {
				tracking = true;
				startPosition = GetTouchPosition(0);
			}
			lastPosition = GetTouchPosition(0);
			if (GetTouch(0).phase != TouchPhase.Ended) {
				return;
			}
		} else if (!tracking) {
			return;
		}
		
		// The finger lifted: TouchController may already have taken it away this frame.
		tracking = false;
		Vector2 travel = lastPosition - startPosition;
		if (travel.magnitude < minSwipeDistance) {
			return;
		}
		// Positions are top-down, so a positive y is a swipe down.
		if (Mathf.Abs(travel.x) > Mathf.Abs(travel.y)) {
			swipeDirection = travel.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		} else {
			swipeDirection = travel.y > 0 ? SwipeDirection.Down : SwipeDirection.Up;
		}
		wasASwipe = true;
	}
}
