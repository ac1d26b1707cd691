using UnityEngine;

/// <summary>
/// The player's car: in the states in which the computer cars drive, it takes boost from the race
/// screen's pedals and steer from its joystick, and it remembers the last checkpoint it reached.
/// </summary>
public class CarPlayer : CarEngine {
	// Index in GameController.CheckPoints of the last checkpoint within reach.
	private int checkPoint;

	public override void Update () {
		MyGameMenu menu = MyGameMenu.Instance;
		if (
			menu.gameState == MyGameMenu.GameState.Race ||
			menu.gameState == MyGameMenu.GameState.StartCountdown ||
			menu.gameState == MyGameMenu.GameState.Loose ||
			menu.gameState == MyGameMenu.GameState.Win
		) {
			boost = menu.accelButton.isPressed ? 1.0f : (menu.brakeButton.isPressed ? -1.0f : 0.0f);
			steer = menu.joystick.joyPosition.x;
			base.Update();
		}
		
		Transform[] points = GameController.CheckPoints;
		for (int i = 0; i < points.Length; i++) {
			if (Vector3.Distance(tform.position, points[i].position) < 5.0f) {
				checkPoint = i;
			}
		}
	}

	// Stops the car on its last checkpoint, facing along the track as the checkpoint does.
	public void ReturnToCheckPoint () {
		rbody.velocity = Vector3.zero;
		rbody.angularVelocity = Vector3.zero;
		currentEnginePower = 0;
		Transform point = GameController.CheckPoints[checkPoint];
		tform.position = point.position;
		tform.rotation = point.rotation;
	}
}
