/*
 * Turns the first touch into a stick position from -1 to 1 per axis around a circle placed by
 * screen fractions, or uses the Horizontal and Vertical axes in the editor.
 */
using UnityEngine;

public class JoystickControl : Control {
	public Texture2D joyTexture;
	public Vector2 joyCenter;
	public float radius;
	public Vector2 joyPosition;
	Vector2 jCenter;
	float rad;
	// Use this for initialization
	protected override void Start () {
		int h = Screen.height;
		int w = Screen.width;
		// joyCenter.y counts from the top, so jCenter is in bottom-up touch coordinates.
		jCenter = new Vector2(w*joyCenter.x, h-h*joyCenter.y);
		rad = h<w ? h*radius:w*radius;
		// Flips back to top-down GUI coordinates for the drawn rectangle.
		ControlRect = new Rect(jCenter.x-rad, h-jCenter.y-rad, 2*rad, 2*rad);
	}
	
	// Update is called once per frame
	protected override void Update () {
		
		base.Update();
		if(Application.isEditor)
		{
			joyPosition = new Vector2( Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		else
		{
			if(touchCount>0)
			{
				Touch tt = GetTouch(0);
				float x,y;
				// Equals dividing by rad; with rad 100, a touch 50 px right gives 0.5.
				x = (tt.position.x - jCenter.x)/(rad*.01f)*.01f;
				y = (tt.position.y - jCenter.y)/(rad*.01f)*.01f;
				// Each axis is clamped separately, so a corner touch gives (1, 1).
				x = Mathf.Clamp(x, -1, 1);
				y = Mathf.Clamp(y, -1, 1);
				joyPosition = new Vector2(x, y);
			}
			else
			{
				joyPosition = Vector2.zero;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, joyTexture);
	}
}
