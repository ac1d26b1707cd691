using UnityEngine;

//The script that handles players and bots crossing finish line
public class Finish : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		//If it is Player
		if(col.transform.root.GetComponent<CarPlayer>())
		{
			// Checking the root lets a hit on any child collider of the car count, and the player
			// check wins if both scripts exist.
			GameController.Instance.NextPlayerLap();
		}
		//If it is AI
		else if(col.transform.root.GetComponent<CarAI>())
		{
			//Next lap in Game Controller
			GameController.Instance.NextBotLap(col.transform.root.GetComponent<CarAI>());
		}
	}
}
