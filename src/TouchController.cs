/*
 * Routes raw touches to Control components. Each touch that begins is offered to the registered
 * controls in comparer order and is claimed by the first one whose rectangle contains it. Ended or
 * cancelled touches are withdrawn from every control. Controls come from the inspector array at
 * Start and from later AddControl calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour {
    public static TouchController Instance;

    List<Control> controls;

    public Control[] Controls;

    private int screenHeight;

    void Awake() {
        Instance = this;
    }

    void Start() {
        screenHeight = Screen.height;
        controls = new List<Control>();
        for (int i = 0; i < Controls.Length; i++) {
            AddControl(Controls[i]);
        }

        if (Application.isEditor) {
            for (int i = 0; i < Controls.Length; i++) {
                Debug.Log(i + ": " + controls[i].state);
                Debug.Log(i + ": " + controls[i].priority);
            }
        }
    }

    // Update is called once per frame  
    void Update() {
        // Moved and Stationary phases need no work here because each Control reads current
        // positions by finger id itself.
        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.touches[i];
            switch (touch.phase) {
                case TouchPhase.Began:
                    AddTouch(touch);
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    RemoveTouch(touch);
                    break;
                case TouchPhase.Canceled:
                    RemoveTouch(touch);
                    break;
                default:
                    break;
            }
        }
    }

    public void AddControl(Control control) {
        controls.Add(control);
        // Re-sorting after each add keeps AddTouch scanning in comparer order.
        controls.Sort(new Control.ControlComparer());
    }

    private void AddTouch(Touch touch) {
        Vector2 pos = touch.position;
        // Flipped to top-origin y with the height cached in Start, the same frame ControlRect
        // uses; with a height of 800, a raw y of 700 becomes 100.
        Vector2 convertedPos = new Vector2(pos.x, screenHeight - pos.y);
        for (int i = 0; i < controls.Count; i++) {
            if (controls[i].ControlRect.Contains(convertedPos)) {
                controls[i].AddFinger(touch.fingerId);
                break;
            }
        }
    }

    private void RemoveTouch(Touch touch) {
        for (int i = 0; i < controls.Count; i++) {
            controls[i].RemoveFinger(touch.fingerId);
        }
    }
}
