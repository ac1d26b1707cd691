/*
 * Draws a button texture, scaled to fit, over the control's rectangle after the base touch update.
 */
using UnityEngine;

public class ButtonControl : Control {
	public Texture2D buttonTexture;
	protected override void Update ()
	{
		base.Update();
		
		if(hasTouches)
		{
			if(GetTouch(0).phase==TouchPhase.Began)
			{
				
			}
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);
	}
	
}
