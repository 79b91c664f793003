/*
 * Draws the penalty shoot-out HUD and its pause menu with immediate-mode GUI. Start loads every
 * texture and computes every rectangle once from the screen size, so OnGUI depends on it having
 * run first. Each OnGUI pass draws the logo, the scoreboard with five result slots per side,
 * three-letter team names and goal counts, then, while GlobalData.pauseState is set, a dark
 * overlay with Resume and Exit buttons. Update and OnGUI share the static pauseTime: the keyboard
 * pause, Resume and Exit all need more than one second since it was last stamped, so a single
 * press cannot flip the menu back and forth.
 */
using UnityEngine;

public class guiPenalty : MonoBehaviour {

	private Texture2D gris;
	private Texture2D roig;
	private Texture2D verd;
	private Texture2D rectangle;
	private Texture2D flagV;
	private Texture2D flagL;
	private Rect rectMarcador, rectVisitor, rectLocal, rectBanderaVisitor, rectBanderaLocal, rectLocalResult, rectVisitorResult;
	private Rect[] rectBotoL = new Rect[5];
	private Rect[] rectBotoV = new Rect[5];
	private GUIStyle redStyle, greenStyle, greyStyle, marcadorStyle, flagVisitorStyle, flagLocalStyle;
	private string localGoals, visitorGoals;

	//interface pause
	private Texture2D pauseTexture;
	private Texture2D pausePastillaTexture;
	private Texture2D pausePastillaPlay;
	private Texture2D pausePastillaExit;
	private GUIStyle pauseStyle;
	private GUIStyle pastillaPauseStyle;
	private GUIStyle backgroundPause;
	private Rect pausePastillaRect;
	private Rect pausePastillaPlayRect;
	private Rect pausePastillaExitRect;
	private Rect continuePastillaPlayRect;
	/// <summary>
	/// Width-to-height ratio used to size the pause panel from the screen height.
	/// </summary>
	private static float proporcioPastilla = 3.5751295f;

	//strikers logo
	private Texture2D logoStriker;
	private Rect logoRect;
	private GUIStyle logoStyle;

	/// <summary>
	/// Time of the last keyboard pause or resume; being static, it carries over between instances
	/// and scene loads.
	/// </summary>
	public static float pauseTime;
	
	void OnApplicationPause(){
		GlobalData.pauseState = true;
		// Opens the menu with Resume highlighted.
		pause_button_selected = 0;
	}
	// Use this for initialization
	void Start () {
		// Music is paused for the shoot-out; the Exit button resumes it.
		MyUnitySingleton.pauseMusic();
		GlobalData.pauseState = false;

		logoStriker = (Texture2D) Resources.Load ("newGUI/logo_striker_soccer", typeof(Texture2D));
		// The logo is 15% of the screen width wide, keeps its texture's aspect ratio, and is inset
		// by 1% of the width from the top-left corner.
		logoRect = new Rect (Screen.width * 0.01f, Screen.width * 0.01f, Screen.width * 0.15f, Screen.width * 0.15f *logoStriker.height / logoStriker.width);
		logoStyle = new GUIStyle ();
		logoStyle.normal.background = logoStriker;

		gris = (Texture2D) Resources.Load ("strikerGui/penalti/penal_notirat", typeof(Texture2D));
		roig = (Texture2D) Resources.Load ("strikerGui/penalti/penal_fallat", typeof(Texture2D));
		verd = (Texture2D) Resources.Load ("strikerGui/penalti/penal_ficat", typeof(Texture2D));
		rectangle = (Texture2D) Resources.Load ("strikerGui/penalti/marcador_penaltys", typeof(Texture2D));
		flagL = (Texture2D) Resources.Load ("newGUI/banderes/" + GlobalData.team1.flag, typeof(Texture2D));
		flagV = (Texture2D) Resources.Load ("newGUI/banderes/" + GlobalData.team2.flag, typeof(Texture2D));
		
		// The scoreboard is 3/7 of the screen width wide, takes its height from the texture
		// aspect, is centred horizontally and is raised so the gap under it is half its own
		// height; on a 1400-wide screen it is 600 wide and starts at x = 400.
		rectMarcador = new Rect (Screen.width/2 - 0.5f*Screen.width*3f/7f, Screen.height - 1.5f*(Screen.width*3f/7f*rectangle.height/rectangle.width), Screen.width*3f/7f, Screen.width*3f/7f*rectangle.height/rectangle.width);
		for(int i = 0; i < 5; i++){
			// Slot positions are fractions of the scoreboard size: slot i starts (45 + 28·i)/413
			// across on the left side (i = 2 gives 101/413, about 0.245) and (228 + 28·i)/413 on
			// the right, each a square about 0.30 of the board height.
			rectBotoL[i] = new Rect(rectMarcador.xMin + (45f + i*28f)/413f*rectMarcador.width, rectMarcador.yMin + 0.08219178f*rectMarcador.height, 0.30136988f*rectMarcador.height, 0.30136988f*rectMarcador.height);
			rectBotoV[i] = new Rect(rectMarcador.xMin + (228f + i*28f)/413f*rectMarcador.width, rectMarcador.yMin + 0.08219178f*rectMarcador.height, 0.30136988f*rectMarcador.height, 0.30136988f*rectMarcador.height);
		}

		rectVisitor = new Rect(rectMarcador.xMin + 0.8135593f*rectMarcador.width, rectMarcador.yMin + 0.5479452f*rectMarcador.height, 0.12106538f*rectMarcador.width, 0.38356164f*rectMarcador.height);
		rectLocal = new Rect(rectMarcador.xMin + 0.06779661f*rectMarcador.width, rectMarcador.yMin + 0.5479452f*rectMarcador.height, 0.12106538f*rectMarcador.width, 0.38356164f*rectMarcador.height);
		
		rectVisitorResult = new Rect(rectMarcador.xMin + 0.52300245f*rectMarcador.width, rectMarcador.yMin + 0.60273975f*rectMarcador.height, 0.06779661f*rectMarcador.width, 0.2739726f*rectMarcador.height);
		rectLocalResult = new Rect(rectMarcador.xMin + 0.39225182f*rectMarcador.width, rectMarcador.yMin + 0.60273975f*rectMarcador.height, 0.06779661f*rectMarcador.width, 0.2739726f*rectMarcador.height);
		
		rectBanderaVisitor = new Rect(rectMarcador.xMin + 0.7021792f*rectMarcador.width, rectMarcador.yMin + 0.5205479f*rectMarcador.height, 0.07990315f*rectMarcador.width, 0.07990315f*rectMarcador.width);
		rectBanderaLocal = new Rect(rectMarcador.xMin + 0.21065375f*rectMarcador.width, rectMarcador.yMin + 0.5205479f*rectMarcador.height, 0.07990315f*rectMarcador.width, 0.07990315f*rectMarcador.width);

		marcadorStyle = new GUIStyle ();
		marcadorStyle.normal.background = rectangle;

		redStyle = new GUIStyle ();
		redStyle.normal.background = roig;

		greenStyle = new GUIStyle ();
		greenStyle.normal.background = verd;

		greyStyle = new GUIStyle ();
		greyStyle.normal.background = gris;

		flagVisitorStyle = new GUIStyle();
		flagVisitorStyle.normal.background = flagV;

		flagLocalStyle = new GUIStyle();
		flagLocalStyle.normal.background = flagL;

		//pause
		pauseTexture = (Texture2D) Resources.Load ("strikerGui/strikerHUD/boto_pause", typeof(Texture2D));
		pauseStyle = new GUIStyle ();
		pauseStyle.normal.background = pauseTexture;
		pauseStyle.font = (Font)Resources.Load("newGUI/fontDinamic"); 
		pauseStyle.alignment = TextAnchor.LowerCenter;
		pauseStyle.fontSize = (int)(Screen.width*0.035f);

		backgroundPause = new GUIStyle ();
		backgroundPause.normal.background = (Texture2D)Resources.Load("newGUI/blackBackGround", typeof(Texture2D));

		pausePastillaTexture = (Texture2D) Resources.Load ("newGUI/pastilla_presentacio_partit", typeof(Texture2D));
		pastillaPauseStyle = new GUIStyle ();
		pastillaPauseStyle.normal.background = pausePastillaTexture;
		// The panel is 0.4 of the screen height tall and that times proporcioPastilla wide,
		// centred on screen; the Play and Exit squares below sit between 0.1 and 0.3 of the screen
		// height left and right of centre.
		pausePastillaRect = new Rect (Screen.width/2f - Screen.height*0.2f*proporcioPastilla, Screen.height/2f - Screen.height*0.2f, Screen.height*0.4f*proporcioPastilla, Screen.height*0.4f);

		pausePastillaPlay = (Texture2D) Resources.Load ("newGUI/boto_play", typeof(Texture2D));
		pausePastillaPlayRect = new Rect(Screen.width/2f - Screen.height*0.3f, Screen.height/2f - Screen.height*0.1f, Screen.height*0.2f, Screen.height*0.2f);

		pausePastillaExit = (Texture2D) Resources.Load ("newGUI/boto_exit", typeof(Texture2D));
		pausePastillaExitRect = new Rect(Screen.width/2f + Screen.height*0.1f, Screen.height/2f - Screen.height*0.1f, Screen.height*0.2f, Screen.height*0.2f);

		continuePastillaPlayRect = new Rect(Screen.width/2f - Screen.height*0.1f, Screen.height/2f - Screen.height*0.1f, Screen.height*0.2f, Screen.height*0.2f);
	}
	
	// Update is called once per frame
	void Update () {

	    if(!GlobalData.pauseState){
			// GetKey is true on every frame a key is held, so the one-second check against
			// pauseTime stops a key still held after resuming from pausing again at once.
			if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu) || navigateStart()){
				if(Time.time - pauseTime > 1){
					pauseTime = Time.time;
					GlobalData.pauseState = true;
				}
			}
		}
	}

	void OnGUI(){
		
		GUI.Label (logoRect, "", logoStyle);

		GUI.Label(rectMarcador, "", marcadorStyle); 

		GUI.Label(rectBanderaVisitor, "", flagVisitorStyle);
		GUI.Label(rectBanderaLocal, "", flagLocalStyle);


		for (int i = 0; i < 5; i++) {
			// Result codes: 0 draws the grey not-taken slot, 1 the green scored slot, and any
			// other value the red missed slot; left slots read team0PenaltyResult and right slots
			// team1PenaltyResult, and both arrays need at least five entries.
			if (GlobalData.team0PenaltyResult[i] == 0){
				GUI.Label(rectBotoL[i], "", greyStyle);
			} else if (GlobalData.team0PenaltyResult[i] == 1){
				GUI.Label(rectBotoL[i], "", greenStyle);
			} else {
				GUI.Label(rectBotoL[i], "", redStyle);
			}
			if (GlobalData.team1PenaltyResult[i] == 0){
				GUI.Label(rectBotoV[i], "", greyStyle);
			} else if (GlobalData.team1PenaltyResult[i] == 1){
				GUI.Label(rectBotoV[i], "", greenStyle);
			} else {
				GUI.Label(rectBotoV[i], "", redStyle);
			}
		}

		localGoals = GlobalData.goals_1.ToString();
		visitorGoals = GlobalData.goals_2.ToString();
		// Substring(0,3) throws if a team name is shorter than three characters.
		GuiStaticFunctions.showLabel(rectLocal.x, rectLocal.y, rectLocal.width, rectLocal.height, 18, GlobalData.team1.name.Substring(0,3), true);
		GuiStaticFunctions.showLabel(rectVisitor.x, rectVisitor.y, rectVisitor.width, rectVisitor.height, 18, GlobalData.team2.name.Substring(0,3), true);
		GuiStaticFunctions.showLabel(rectLocalResult.x, rectLocalResult.y, rectLocalResult.width, rectLocalResult.height, 18, localGoals, false);
		GuiStaticFunctions.showLabel(rectVisitorResult.x, rectVisitorResult.y, rectVisitorResult.width, rectVisitorResult.height, 18, visitorGoals, false);
		

		if (!GlobalData.pauseState){
			// The pause menu below reuses pauseStyle with other backgrounds and leaves it null, so
			// the pause icon is put back on every unpaused frame.
			pauseStyle.normal.background = pauseTexture;
		}
		
		//Boton pause
		
		if (GUI.Button (new Rect (Screen.width*0.85f, Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.1f), "", pauseStyle)){
			GlobalData.pauseState = true;
		}
		
		if (GlobalData.pauseState) {
			GUI.Label (new Rect (0, 0, Screen.width, Screen.height), "", backgroundPause);
			
			//Texture
			GUI.Label (pausePastillaRect, "", pastillaPauseStyle);
			
			// Boton Play
			
			Rect playButton = pausePastillaPlayRect;
			float playy = playButton.y;

			if (pause_button_selected == 0){
				// The selected button pulses: delta swings between plus and minus 10% of its
				// width, so the button grows and shrinks about its centre by up to 20%, about once
				// every 0.63 seconds.
				float playDelta = playButton.width*0.1f*Mathf.Cos(Time.time*10f);
				playButton.x -= playDelta;
				playButton.y -= playDelta;
				
				playButton.width+= 2*playDelta;
				playButton.height+= 2*playDelta;
			}
			
			pauseStyle.normal.background = pausePastillaPlay;
			
			// Resume fires on confirm while Play is selected, on navigateStart from either side,
			// or on a click; the one-second guard against pauseTime ignores all of these within a
			// second of the last keyboard pause or resume.
			if ((pause_button_selected == 0 && (CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1) || Input.GetKeyDown(KeyCode.Return))) || navigateStart() || GUI.Button(playButton, "", pauseStyle)){
				if(Time.time - pauseTime>1){
					pauseTime = Time.time;
					GlobalData.pauseState = false;
				}
			}

			// The caption reuses the stored rect moved down by 30% of its height, with no
			// background; y is restored from playy afterwards, otherwise the label would drift
			// further down every frame.
			pausePastillaPlayRect.y += pausePastillaPlayRect.height*0.3f;
			pauseStyle.normal.background = null;
			GUI.Label (pausePastillaPlayRect, "RESUME", pauseStyle);
			pausePastillaPlayRect.y = playy;

			//Botó exit
			
			Rect exitButton = pausePastillaExitRect;
			
			if (pause_button_selected == 1) {
				float exitDelta = exitButton.width * 0.1f * Mathf.Cos (Time.time * 10f);
				exitButton.x -= exitDelta;
				exitButton.y -= exitDelta;

				exitButton.width += 2 * exitDelta;
				exitButton.height += 2 * exitDelta;
			}
			
			pauseStyle.normal.background = pausePastillaExit;
			
			// Exit has the same selection check and one-second guard but no navigateStart path; it
			// clears the pause, marks the game as in the menu, loads the main menu through the
			// interstitial and restarts the music paused in Start.
			if ((pause_button_selected == 1 && (CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1) || Input.GetKeyDown(KeyCode.Return))) || GUI.Button(exitButton, "", pauseStyle)){
				if(Time.time - pauseTime>1){
					GlobalData.state = GameState.MENU;
					GlobalData.pauseState = false;
					GlobalData.goToInterstital("main_menu", "");
					MyUnitySingleton.playMusic();

				}
			}

			playy = pausePastillaExitRect.y;
			pausePastillaExitRect.y += pausePastillaExitRect.height*0.3f;
			pauseStyle.normal.background = null;
			GUI.Label (pausePastillaExitRect, "EXIT", pauseStyle);
			pausePastillaExitRect.y = playy;
			
			// PAUSE NAVIGATION
			if(Input.GetKeyDown(KeyCode.LeftArrow) || CustomInputManager.GetAxis("X", 0)<-0.4f || CustomInputManager.GetAxis("X", 1)<-0.4f || Input.GetKeyDown(KeyCode.RightArrow) || CustomInputManager.GetAxis("X", 0)>0.4f || CustomInputManager.GetAxis("X", 1)>0.4f){
				if(Time.time - last_time_move > 1){
					last_time_move = Time.time;
					pause_button_selected = (pause_button_selected +1)%2;
				}
			}
			
		}



	}

	public bool navigateStart(){
		// Escape uses GetKeyDown here, so it is true only on the frame of the press, unlike the
		// GetKey check in Update.
		return Input.GetKeyDown(KeyCode.Escape) || CustomInputManager.GetButton("A", 0) || CustomInputManager.GetButton("A", 1);
	}

	//pause navigation
	int pause_button_selected =0;
	float last_time_move = 0;

}
