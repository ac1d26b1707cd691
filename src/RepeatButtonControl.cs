/*
 * Sets isPressed on every frame the base control has touches, and draws its button texture.
 */
using UnityEngine;

public class RepeatButtonControl : Control {
	public Texture2D buttonTexture;
	public bool isPressed;
	protected override void Update ()
	{
		base.Update();
		isPressed = hasTouches;
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.ScaleToFit);
	}
}
