/*
 * Runs the in-race HUD and the flow of a race through a small state machine held in gameState. A
 * click on the ready button moves it from waiting to Countdown; Update then drives Countdown,
 * StartCountdown and Race on timers and on the win or loose flags read from GameController, while
 * OnGUI draws the controls that belong to the current state. InitGUI lays every rectangle out once
 * from the screen size, and UpdateMeters pushes the player's speed, gear and RPM into the energy
 * bars each frame.
 */
using UnityEngine;
using EnergyBarToolkit;

public class MyGameMenu : MonoBehaviour {

	/// <summary>
	/// WaitForPlayer and Pause change only through buttons in OnGUI, Countdown, StartCountdown and
	/// Race change in Update, and Win and Loose have no way out except loading a scene.
	/// </summary>
	public enum GameState{
		WaitForPlayer,
		Countdown,
		StartCountdown,
		Race,
		Pause,
		Win,
		Loose	
	}
	
	/// <summary>
	/// Set in Awake, so other scripts can reach the menu from their own Start.
	/// </summary>
	public static MyGameMenu Instance;
		
	public GameState gameState;
	
	private Rect accelRect;
	private Rect brakeRect;
	private Rect pausePlayRect;
	private Rect backToMenuRect;
	private Rect middleButtonRect;
	private Rect middleTextRect;
	private Rect middleSubTextRect;
	private Rect lapsRect;
	
	/// <summary>
	/// Shared by both countdown phases and reset to zero at each handover, so each phase counts its
	/// own seconds from zero.
	/// </summary>
	private float timer;
	public float countdown;
	public float startCountdown;
	
	public EnergyBar speedometer;
	public EnergyBar tachometer;
	public EnergyBar gears;
	
	public RepeatButtonControl accelButton;
	public RepeatButtonControl brakeButton;
	public JoystickControl joystick;
	
	public Texture accelTexture;
	public Texture brakeTexture;
	
	public GUIStyle pauseButtonStyle;
	public GUIStyle playButtonStyle;
	public GUIStyle backToMenuButtonStyle;
	public GUIStyle readyButtunStyle;
	public GUIStyle menuPlayButtonStyle;
	public GUIStyle playAgainButtonStyle;
	public GUIStyle letfTextStyle;
	public GUIStyle middleTextStyle;
	public GUIStyle countdownTextStyle;
	private GUIStyle buttonStyle;
	
	private CarPlayer player;

		
	void Awake (){
		Instance = this;
	}
	
	void Start () {
		InitGUI();
		// Needs GameController.Instance and its playerTform to exist before this Start runs.
		player = GameController.Instance.playerTform.GetComponent<CarPlayer>();
		// Scaled by 10 like the value set in UpdateMeters, so the bar's maximum and its current
		// value use the same units.
		speedometer.SetValueMax((int)(player.topSpeed*10));
	}
	
	void InitGUI (){		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		// On a 1280x720 screen size is 72 and offsetX is 36, which sets the corner margin for the
		// buttons and the laps label.
		float size = Mathf.Min(Screen.width,Screen.height) * 0.1f;	
		float offsetX = size * 0.5f;
		float offsetAccelX = Screen.width * 0.05f;
		float offsetBrakeY = Screen.height * 0.05f;
		
		float width = Screen.width * 0.1f;
		float height = Screen.height * 0.2f;
		
		// With the numbers above, pause/play sits at x = 1280 - 72 - 36 = 1172 and back-to-menu
		// one button and margin further left, at x = 1064.
		pausePlayRect = new Rect(screenWidth - size - offsetX,offsetX,size,size);
		backToMenuRect = new Rect(screenWidth - size*2 - offsetX*2,offsetX,size,size);
		// The height comes from the screen width, so the button keeps its shape whatever the
		// aspect ratio.
		middleButtonRect = new Rect(screenWidth*0.35f,screenHeight*0.425f,screenWidth*0.3f,screenWidth*0.06f);
		middleTextRect = new Rect(0,screenHeight*0.15f,screenWidth,screenHeight*0.1f);
		middleSubTextRect = new Rect(0,screenHeight*0.25f,screenWidth,screenHeight*0.1f);
		lapsRect = new Rect(offsetX,offsetX,screenWidth,screenHeight*0.1f);
		
		brakeRect = new Rect(offsetAccelX,screenHeight*0.7f,size*2,size*2);
		accelRect = new Rect(screenWidth - size*1.5f - offsetAccelX, screenHeight*0.65f, size*1.5f, size*2.5f);
		// The buttons get the same rectangles that DrawPedals draws into, so the touch areas line
		// up with the pedal pictures.
		accelButton.ControlRect = accelRect;
		brakeButton.ControlRect = brakeRect;
		
		buttonStyle = new GUIStyle();
		
		EnergyBarRenderer speedometerRenderer = speedometer.GetComponent<EnergyBarRenderer>();
		EnergyBarSequenceRenderer speedometerSequenceRenderer = speedometer.GetComponentInChildren<EnergyBarSequenceRenderer>();
		
		Vector2 speedometerPos = new Vector2(screenWidth*0.575f, screenHeight*0.775f);
		Vector2 tachometerPos = new Vector2(screenWidth*0.4f, screenHeight*0.815f);		
		
		float meterSize = size * 3.0f;
		speedometerRenderer.size = new Vector2(meterSize,meterSize);
		// Renderers take a top-left corner, so half the meter size is taken off the centre point.
		speedometerRenderer.screenPosition = new Vector2(speedometerPos.x - meterSize * 0.5f, speedometerPos.y - meterSize *0.5f);
		
		float needleSize = meterSize * 0.33f;
		speedometerSequenceRenderer.size = new Vector2(needleSize,needleSize);
		speedometerSequenceRenderer.position = new Vector2(speedometerPos.x -needleSize*0.5f, speedometerPos.y -needleSize*0.5f);
		
		Transform tachometerTransform = tachometer.transform.parent;
		// The tachometer is placed by moving its parent transform: y is negated and the half-size
		// offsets are scaled by the parent's local scale.
		tachometerTransform.position = new Vector3(tachometerPos.x - meterSize *tachometerTransform.localScale.x * 0.5f,
			-tachometerPos.y + meterSize *tachometerTransform.localScale.y * 0.5f, 0);
		
		EnergyBarRenderer[] tachometerRenderers = tachometerTransform.GetComponentsInChildren<EnergyBarRenderer>();
		foreach (EnergyBarRenderer renderer in tachometerRenderers){
			renderer.size = new Vector2(meterSize,meterSize);	
		}
	}
	
	void Update () {

		switch(gameState){			
			case GameState.Countdown:
				UpdateCountdown();
				break;
			case GameState.StartCountdown:
				UpdateStartCountdown();				
				break;
			case GameState.Race:
				// Win is checked first, so if both flags are set the race ends as a win.
				if (GameController.Instance.win == true){
					gameState = GameState.Win;
				}else{
					if (GameController.Instance.loose == true){
						gameState = GameState.Loose;
					}
				}
				break;
		}
		
		// The meters are updated in every state, including pause and the end screens.
		UpdateMeters();
	}
	
	void UpdateMeters(){
		speedometer.SetValueCurrent((int)(player.Speed*10));
		// Gear 0 stays 0 and any other gear is shifted by two, so gear 1 shows 3 and gear -1 shows
		// 1.
		gears.SetValueCurrent(player.CurrentGear!=0 ? player.CurrentGear+2 : player.CurrentGear);
		tachometer.SetValueCurrent((int)(player.RPM*700));
	}
	
	void UpdateCountdown (){
		timer+=Time.deltaTime;
		// Once timer reaches countdown it is reset and the start phase begins.
		if (timer>=countdown){			
			timer=0;
			gameState = GameState.StartCountdown;
		}
	}
	
	void UpdateStartCountdown (){
		timer+=Time.deltaTime;
		if (timer>=startCountdown){
			timer=0;
			gameState = GameState.Race;
		}
	}
	
	void OnGUI(){
		
		// Laps and pedals are drawn in every state; the rest depends on gameState.
		DrawLaps();
		DrawPedals();
		
		switch(gameState){			
			case GameState.WaitForPlayer:
				WaitForPlayerGUI();
				break;
			case GameState.Countdown:
				CountdownGUI();
				break;
			case GameState.StartCountdown:
				StartCountdownGUI();
				break;
			case GameState.Race:
				DrawPauseButton();
				break;
			case GameState.Pause:
				DrawPlayButton();
				DrawBackToMenuButton();
				break;
			case GameState.Win:
				WinGUI();
				break;
			case GameState.Loose:
				LooseGUI();
				break;
		}
	}
	
	void WaitForPlayerGUI(){
		// GUI.Button returns true only in the frame the button is clicked.
		if (GUI.Button (middleButtonRect, string.Empty, readyButtunStyle)) {			
			gameState = GameState.Countdown;
		}
	}
	
	void CountdownGUI (){
		// With countdown 3 and timer 1.4 the label shows 3 - 1 = 2.
		GUI.Label (middleTextRect, (countdown - (int)(timer)).ToString() , countdownTextStyle);	
	}
	void StartCountdownGUI (){
		GUI.Label (middleTextRect, "Start" , countdownTextStyle);	
	}
		
	void WinGUI(){ 		
		GUI.Label (middleTextRect, "You won!" , middleTextStyle);
		
		// The next level is offered only while the current scene is not the last one in the build;
		// after the last one the button goes back to scene 0.
		if (Application.loadedLevel < Application.levelCount -1 )
		{
			GUI.Label (middleSubTextRect, "Play next level" , middleTextStyle);
			if (GUI.Button (middleButtonRect, string.Empty, menuPlayButtonStyle)) {			
				Application.LoadLevel(Application.loadedLevel+1);
			}
		}		
		else
		{
			GUI.Label (middleSubTextRect, "Congratulations! Challenge is completed!" , middleTextStyle);
			if (GUI.Button (middleButtonRect, string.Empty, menuPlayButtonStyle)) {			
				Application.LoadLevel(0);
			}
		}
	}
	
	void LooseGUI(){ 		
		GUI.Label (middleTextRect, "You lost!" , middleTextStyle);
		GUI.Label (middleSubTextRect, "Will you let them get away with that?!" , middleTextStyle);
		if (GUI.Button (middleButtonRect, string.Empty, playAgainButtonStyle)) {
			// Reloading the current scene starts the same race over.
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	void DrawPauseButton (){
		if (GUI.Button (pausePlayRect, string.Empty, pauseButtonStyle)) {			
			// Setting timeScale to zero freezes physics and any Time.deltaTime-based movement
			// until the play button sets it back to 1.
			Time.timeScale = 0;
			gameState = GameState.Pause;
		}
	}
	
	void DrawPlayButton(){
		if (GUI.Button (pausePlayRect, string.Empty, playButtonStyle)) {			
			Time.timeScale = 1.0f;
			gameState = GameState.Race;
		}
	}
	
	void DrawBackToMenuButton(){
		if (GUI.Button (backToMenuRect, string.Empty, backToMenuButtonStyle)) {			
			// timeScale is global and outlasts a scene load, so it is put back to 1 before the
			// menu loads.
			Time.timeScale = 1.0f;
			Application.LoadLevel(0);
		}
	}
	
	void DrawPedals (){
		GUI.DrawTexture(brakeRect, brakeTexture, ScaleMode.StretchToFill);
		GUI.DrawTexture(accelRect, accelTexture, ScaleMode.StretchToFill);
	}
		
	void DrawLaps(){
		// Shows lap 1 while playerLap is 0 or below and lap 2 from playerLap 1 upward, always out
		// of 2.
		GUI.Label(lapsRect, "Lap: " + (GameController.Instance.playerLap >= 1 ? 2 : 1).ToString() + " / 2", letfTextStyle);
	}
}
