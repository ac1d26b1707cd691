/*
 * Reports per-frame drag movement across the whole screen, from mouse axes in the editor or the
 * first touch otherwise.
 */
using UnityEngine;

public class DeltaView : Control {
	public float sense;
	public Vector2 delta;
	
	protected override void Start ()
	{
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	protected override void Update ()
	{
		base.Update();
		if (Application.isEditor)
		{
		  // Y is negated in both branches; sense scales only the touch delta.
		  delta = new Vector2(Input.GetAxis("Mouse X"),-Input.GetAxis("Mouse Y"));
		}
		else
		{
			if(touchCount>0)
			{
				Touch tt = GetTouch(0);
				delta = new Vector2(tt.deltaPosition.x*sense,-tt.deltaPosition.y*sense);
			}
			else
			{
				delta = Vector2.zero;
			}
		}
	}
}
