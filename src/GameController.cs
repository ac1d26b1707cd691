using UnityEngine;

/// <summary>
/// The race's referee: makes the car chosen in the garage at the start point as the player's, hands
/// the level's route and checkpoints to the cars and counts laps. The first car to finish two laps
/// decides the race.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController Instance;
	// CarAI's route, in order.
	public static Transform[] NavPoints;
	// Where CarPlayer is put back, each facing along the track.
	public static Transform[] CheckPoints;

	public Transform[] navPoints;
	public Transform[] checkPoints;
	public Transform startPoint;
	public OrbitView orbitView;
	public MiniMapArrow miniMapArrow;
	public CarAI[] bots;

	public Transform playerTform;
	public int playerLap;
	public bool win;
	public bool loose;

	private const int laps = 2;
	private playerCar player;
	private botCar[] botCars;

	void Awake () {
		Instance = this;
		NavPoints = navPoints;
		CheckPoints = checkPoints;
		
		GameObject car = (GameObject)Instantiate(CarSelection.SelectedCar, startPoint.position, startPoint.rotation);
		playerTform = car.transform;
		player.tform = playerTform;
		player.cp = car.GetComponent<CarPlayer>();
		orbitView.target = playerTform;
		miniMapArrow.target = playerTform;
		
		botCars = new botCar[bots.Length];
		for (int i = 0; i < bots.Length; i++) {
			botCars[i].ai = bots[i];
			botCars[i].tform = bots[i].transform;
		}
	}

	public void NextPlayerLap () {
		player.lap++;
		playerLap = player.lap;
		if (player.lap >= laps && !loose) {
			win = true;
		}
	}

	public void NextBotLap (CarAI ai) {
		for (int i = 0; i < botCars.Length; i++) {
			if (botCars[i].ai == ai) {
				botCars[i].lap++;
				if (botCars[i].lap >= laps && !win) {
					loose = true;
				}
			}
		}
	}
}
