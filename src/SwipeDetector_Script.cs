/*
 * Declares four swipe directions and a minimal Control subclass whose Start only sets a zero-size
 * rectangle.
 */
using UnityEngine;

public enum SwipeDirection {
	Left,
	Up,
	Right,
	Down
};

public class ControlExample : Control {
    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        ControlRect = new Rect(0, 0, 0, 0);
    }

    protected override void Update() {
        base.Update();
    }
}
