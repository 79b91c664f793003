/*
 * Runs the penalty shootout turn loop. state goes 0 (idle), 1 (pressed), 2 (shot fired). A release
 * turns the swipe or gamepad "O" input into GlobalData.penaltyForce and raises penaltyShoot. On
 * teamTorn 0 the player's swipe sets the shot; on teamTorn 1 the shot is random and the swipe
 * picks the keeper's dive. Once the ball is in or out, reset records the result and swaps sides.
 * goalTime times the goal banner; timerEnd times the end banner and the exit once
 * checkPenaltyResult reports a winner.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	private Vector3 initPoint = Vector3.zero;
	private Vector3 endPoint = Vector3.zero;
	private const int forceMax = 240;
	private const int forceMin = 86;
	/// <summary>
	/// 45 degrees expressed in radians.
	/// </summary>
	private const float maxAngle = 45*Mathf.PI/180f;		//45 grados

	private int count = 0;
	private int state = 0;
	
	private float initTime = 0;
	private float endTime = 0;	

	private int teamTorn;
	
	private personalizer gkTunning;

	private float maxTime;
	private float goalTime;
	
	private bool is_joystick_kick;

	public GameObject goal;
	public Texture2D you_win;
	public Texture2D you_lose;
	private float timerEnd;

	void OnApplicationPause() {
		GlobalData.pauseState = true;	
	}

	void Start () {
		mobileIntegration.trackPageView (Application.loadedLevelName);
		mobileIntegration.showAd ();

		Application.targetFrameRate = 40;
		gkTunning = GameObject.Find("gk").GetComponent<personalizer>();
		GlobalData.resetPenaltyStats();
		GlobalData.penaltyShoot = GlobalData.penaltyGoal = GlobalData.penaltyOut = GlobalData.keeperControlled = false;
		timerEnd = 0.0f;
	}
	
	void Update () {
		mobileIntegration.autoHideAd (15f);

		
		// Once timerEnd is set, input is frozen until it passes, then the match ends.
		if (timerEnd != 0.0f && timerEnd < Time.realtimeSinceStartup) {
			//	EXIT TO MAIN
			MyUnitySingleton.playMusic();
			GlobalData.EndMatch();
			return;
		} else if (timerEnd > Time.realtimeSinceStartup) {
			return;
		}
		
		// goalTime starts at 0, so the banner stays hidden until a goal pushes it 1.2 s into the
		// future.
		if (goalTime < Time.realtimeSinceStartup) {
				goal.transform.renderer.enabled=false;
		}
		
		// The goalTime == 0 check starts the goal animation only once per goal, until reset clears
		// it.
		if (GlobalData.penaltyGoal && goalTime == 0) {
			goalTime = Time.realtimeSinceStartup+1.2f;
			goal.transform.renderer.enabled=true;
			goal.animation.Stop();
			goal.animation.Play();
		} 
		
		if (GlobalData.pauseState == true){
			return;
		}

		if (Input.GetKey (KeyCode.Escape) || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1)) {
			// A one-second debounce against guiPenalty.pauseTime stops a held button from toggling
			// pause every frame.
			if (Time.time - guiPenalty.pauseTime > 1.0f) {
				guiPenalty.pauseTime = Time.time;
				GlobalData.pauseState = true;
			}
		}

		bool buttonO = CustomInputManager.GetButton("O",0);
		// An "O" still held from resuming the pause (the same debounce) starts no kick.
		if ((Input.GetMouseButtonDown(0) || buttonO && Time.time - guiPenalty.pauseTime > 1.0f)){
			if(state == 0) {
				if (buttonO)
					is_joystick_kick = true;
				else is_joystick_kick = false;
				state =1;
				
				if (!is_joystick_kick) {		//controlamos que se pegue en cierta parte de la pantalla
					initPoint = Input.mousePosition;
					// Touches starting in the right 20%, down to the pause button's lower edge, are
					// ignored and leave state at 0.
					if (initPoint.x > Screen.width*0.80f && initPoint.y > Screen.height - Screen.width*0.15f) {
						state = 0;
						return;
					}
				}
				initTime = Time.realtimeSinceStartup;
			}
		}

		// A gamepad kick fires when "O" is released.
		if (Input.GetMouseButtonUp(0) || (is_joystick_kick  && !buttonO)) {
			if (state == 1) {
				state = 2;
				if (is_joystick_kick) {
					// Builds a swipe from bottom-centre. The X axis shifts the end point by up to
					// 10% of the width; the Y axis moves it between 30% and 90% of the height.
					initPoint = new Vector3(Screen.width * 0.5f, Screen.height * 0.2f,0.0f);
					endPoint = new Vector3(Screen.width * 0.5f + Screen.width*0.1f*CustomInputManager.GetAxis("X",0), Screen.height * 0.6f - Screen.height*0.3f*CustomInputManager.GetAxis("Y",0),0.0f);
					endTime = Time.realtimeSinceStartup;
				} else {
					endPoint = Input.mousePosition;
					endTime = Time.realtimeSinceStartup;
				}
				if (teamTorn == 0 ) setVectorAndForce ();
				else setVectorForceAndKeeperDir();
				
				GlobalData.penaltyShoot = true;
				// The shot gets five seconds before it can be cleared automatically.
				maxTime = Time.realtimeSinceStartup + 5f;
		}
		}
		// Either after the timeout or on a tap, reset runs only once the result is known.
		if (state == 2 && maxTime < Time.realtimeSinceStartup) {
			if (GlobalData.penaltyOut || GlobalData.penaltyGoal) {
				reset();
			}
		}
		
		if (Input.GetMouseButtonDown(0) && state == 2) {
			if (GlobalData.penaltyOut || GlobalData.penaltyGoal) {
				
				reset();
			}
		}
	}
	
	private void reset() {
		// The result is recorded for the side that just played, before teamTorn is flipped.
		GlobalData.updatePenaltyStatus(teamTorn);
		GlobalData.penaltyForce = Vector3.zero;
		GlobalData.penaltyShoot = false;
		state = 0;
		GlobalData.penaltyGoal = false;
		GlobalData.penaltyOut = false;
		teamTorn = (teamTorn+1)%2;
		// The player steers the keeper on odd turns.
		GlobalData.keeperControlled = teamTorn==1;
		GlobalData.keeperDecision = GlobalData.typesKeeper.noneSelected;	//reset
		gkTunning.keeperChangeTexture(teamTorn);
		goalTime = 0.0f;

		int whoWin = GlobalData.checkPenaltyResult();
		if (whoWin != -1) {
			// penalty_winner is stored 1-based; whoWin 0 shows you_win.
			GlobalData.penalty_winner =  whoWin +1;
			timerEnd = Time.realtimeSinceStartup + 1.2f;
			goal.transform.renderer.enabled=true;
			if (whoWin == 0) {
				goal.transform.renderer.material.mainTexture = you_win;
			}else {
				goal.transform.renderer.material.mainTexture = you_lose;
			}
			goal.animation.Stop();
			goal.animation.Play();
		}
	}
	
	private void setVectorForceAndKeeperDir() {
		float desX = endPoint.x - initPoint.x;
		
		// A horizontal swipe beyond 20 px picks a side dive. Otherwise an upward swipe beyond 20
		// px picks a central jump, and anything else leaves runForwards.
		GlobalData.keeperDecision = GlobalData.typesKeeper.runForwards;
		
		if (desX < -20f) 
			GlobalData.keeperDecision = GlobalData.typesKeeper.leftJump;
		else if (desX > 20f) 
			GlobalData.keeperDecision = GlobalData.typesKeeper.rightJump;
		else if (endPoint.y - initPoint.y > 20f) {
			GlobalData.keeperDecision = GlobalData.typesKeeper.centralJump;
		}
		
		// Random whole degrees from 0 to 44 in radians. Anything under PI/32 (about 5.6 degrees),
		// i.e. 0 to 5 degrees, becomes a flat shot.
		float angle = (int)(Random.value*100)%45*Mathf.PI/180f;
		if (angle < Mathf.PI/32f) { 
			angle = 0f;
		}
		Vector3 aux = Vector3.zero;
		aux.x = Random.value-0.5f;
		aux.z = 1;
		if (angle != 0)
			aux.y = aux.z*Mathf.Tan(angle);
		else
			aux.y = 0;

		aux.Normalize();
		// The computer's shot strength falls in 180 to 240.
		float forceAi = Random.value*60f + 180f;
		GlobalData.penaltyForce = aux*forceAi;
	}
	
	private void setVectorAndForce() {
		// Shorter swipes hit harder. A 0.3 s swipe gives 240/max(0.8, 1) = 240; a 1.5 s swipe
		// gives 240/2 = 120. The floor of 86 applies from about 2.29 s.
		float force = max(forceMax / max(endTime - initTime + 0.5f, 1), forceMin);
		float angle = 0;
		if (endPoint.y > Screen.height/2) {
			// Lift grows with how high the swipe ends. Ending at 3/4 of the screen height gives
			// 22.5 degrees; the top gives 45; the lower half gives none.
			angle = min (maxAngle, maxAngle * (endPoint.y *2- Screen.height) / Screen.height);
			if (angle < Mathf.PI/32f) { 
				angle = 0f;
			}
		}
		Vector3 aux = Vector3.zero;
		// The direction comes from the swipe scaled by screen size. y = z·tan(angle) adds the lift
		// before normalising.
		aux.x = (endPoint.x - initPoint.x) / Screen.width;
		aux.z = (endPoint.y - initPoint.y) / Screen.height;
		if (angle != 0)
			aux.y = aux.z*Mathf.Tan(angle);
		else
			aux.y = 0;
		aux.Normalize();
		GlobalData.penaltyForce = aux*force;
	}

	private float max(float a, float b) {
		return a>b ? a :b;
	}

	private float min(float a, float b) {
		return a < b ? a :b;
	}
}
