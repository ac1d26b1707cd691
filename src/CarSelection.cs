/*
 * Lets the player pick a car by swiping or tapping arrow buttons. Each move points the main
 * camera's SmoothFollow at the chosen display car and stores the matching prefab in the static
 * SelectedCar.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {
	public static GameObject SelectedCar;
	public SwipeControl swipeControl;
	SmoothFollow sf;
	public Transform[] cars;
	public GameObject[] carsPrefabs;
	public int currentCar = 0;
	Rect leftRect;
	Rect rightRect;
	public Texture leftArrowTex;
	public Texture rightArrowTex;
	GUIStyle buttonStyle;
	// Use this for initialization
	void Start () {
		sf = Camera.main.GetComponent<SmoothFollow>();
		// Each arrow is a square 20% of the smaller screen side, e.g. 200 px on a 1000 px tall
		// screen.
		float size = Mathf.Min(Screen.width, Screen.height)*.2f;
		leftRect = new Rect(size*.25f, Screen.height*.4f, size, size);
		rightRect = new Rect(-size*1.25f+Screen.width, Screen.height*.4f, size, size);
		buttonStyle=new GUIStyle();
		// Run at index 0, this keeps the index unchanged and sets the initial camera target and
		// SelectedCar.
		MoveLeft();
	}
	
	// Update is called once per frame
	void Update () {
		if(swipeControl.wasASwipe)
		{
			swipeControl.wasASwipe = false;
			// A right swipe drags the row toward earlier cars, so it moves left.
			if(swipeControl.swipeDirection == SwipeDirection.Right)
			{
				MoveLeft();
			}
			else if(swipeControl.swipeDirection == SwipeDirection.Left)
			{
				MoveRight();
			}
		}
	}
	
	void OnGUI()
	{
		// Each arrow is hidden at its end of the list.
		if(currentCar>0)
		{
			if(GUI.Button(leftRect, leftArrowTex, buttonStyle))
			{
				MoveLeft();
			}
		}
		if(currentCar<cars.Length-1)
		{
			if(GUI.Button(rightRect, rightArrowTex, buttonStyle))
			{
				MoveRight();
			}
		}
	}
	
	void MoveLeft()
	{
		if(currentCar-1>=0)
		{
			currentCar--;
		}		
		// cars and carsPrefabs share the index, so carsPrefabs needs at least as many entries as
		// cars.
		sf.Target = cars[currentCar];
		SelectedCar = carsPrefabs[currentCar];
	}
	
	void MoveRight()
	{
		if(currentCar+1<cars.Length)
		{
			currentCar++;
		}
		sf.Target = cars[currentCar];
		SelectedCar = carsPrefabs[currentCar];
	}
}
