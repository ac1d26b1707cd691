/*
 * Base component for an on-screen touch region. TouchController assigns new finger ids to it, and
 * each frame it rebuilds its list of live touches for those ids. Positions are flipped so y grows
 * downward from the top of the screen, which matches the frame ControlRect is tested in, and they
 * can be normalised to the rectangle. ControlComparer orders controls so TouchController offers a
 * touch to the highest-ranked one first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Control : MonoBehaviour {
    public enum State {
        Control,
        World
    }

    public enum Priority {
        Low,
        Middle,
        High
    }

    public Rect ControlRect {
        get;
        set;
    }

    protected List<Touch> touches {
        get;
        set;
    }

    private List<int> fingers;

    public State state;
    public Priority priority;

    /// <summary>
    /// Captured in Awake; touch positions are flipped against this height, so a later
    /// resolution change is not reflected.
    /// </summary>
    private int screenHeight;

    protected virtual void Awake() {
        screenHeight = Screen.height;
        fingers = new List<int>();
        touches = new List<Touch>();
    }

    protected virtual void Start() {
        TouchController.Instance.AddControl(this);
    }

    /// <summary>
    /// Fingers whose id no longer appears in Input.touches are skipped rather than removed; removal
    /// happens only through RemoveFinger.
    /// </summary>
    protected virtual void Update() {
        touches.Clear();
        for (int i = 0; i < fingers.Count; i++) {
            Touch touch;
            if (FindTouch(fingers[i], out touch)) {
                touches.Add(touch);
            }
        }
    }

    private bool FindTouch(int fingerId, out Touch touch) {
        for (int i = 0; i < Input.touchCount; i++) {
            if (Input.touches[i].fingerId == fingerId) {
                touch = Input.touches[i];
                return true;
            }
        }
        touch = new Touch();
        return false;
    }

    protected int touchCount {
        get {
            return touches.Count;
        }
    }

    public bool hasTouches {
        get {
            return (touchCount > 0);
        }
    }

    protected Touch GetTouch(int i) {
        return touches[i];
    }

    protected Vector2 GetTouchPosition(int i) {
        Vector2 position = touches[i].position;
        return new Vector2(position.x, screenHeight - position.y);
    }

    /// <summary>
    /// Subtracting half the width from the centre gives the left edge, so 0 is the left or top edge
    /// and 1 is the right or bottom edge; for a rect at x 100 with width 200, a touch at x 150
    /// gives 0.25.
    /// </summary>
    protected Vector2 GetRelativeTouchPosition(int i) {
        Vector2 tp = GetTouchPosition(i);
        float x = (tp.x-(ControlRect.center.x - (ControlRect.width / 2))) / ControlRect.width;
        float y = (tp.y-(ControlRect.center.y - (ControlRect.height / 2))) / ControlRect.height;
        return new Vector2(x, y);
    }

    public void AddFinger(int fingerId) {
        fingers.Add(fingerId);
    }

    public void RemoveFinger(int fingerId) {
        fingers.Remove(fingerId);
    }

    public class ControlComparer : IComparer<Control> {
        /// <summary>
        /// Sorts Control-state controls before World-state ones, and within the same state puts
        /// higher priority first.
        /// </summary>
        public int Compare(Control x, Control y) {
            if (x.state == State.Control && y.state == State.Control) {
                return CheckPriority(x.priority, y.priority);
            }
            if (x.state == State.Control && y.state == State.World) {
                return -1;
            }
            if (x.state == State.World && y.state == State.Control) {
                return 1;
            }
            if (x.state == State.World && y.state == State.World) {
                return CheckPriority(x.priority, y.priority);
            }
            return 1;
        }

        /// <summary>
        /// Maps High, Middle and Low to 2, 1 and 0 and returns -1 when the first is higher, so High
        /// (2) against Low (0) sorts the first earlier.
        /// </summary>
        private int CheckPriority(Priority pr1, Priority pr2) {
            int first = (pr1 == Priority.High ? 2 : (pr1 == Priority.Middle ? 1 : 0));
            int second = (pr2 == Priority.High ? 2 : (pr2 == Priority.Middle ? 1 : 0));
            if (first < second) {
                return 1;
            }
            if (first == second) {
                return 0;
            }
            else {
                return -1;
            }
        }
    }
}
