/*
 * Runs a match scene. Start lays out the HUD, loads both tactics, starts the native StrikerLogic
 * library and clones the scene's template objects into 20 outfield players, 2 keepers and 3
 * referees. Each Update collects touch, joystick or pad input and passes it to the native side
 * with the keepers' hand positions. It then advances the match and copies the returned positions
 * and state codes onto the clones, the ball, its shadow and two arrows, recording each frame for
 * goal replays. OnGUI draws the scoreboard, clock, icons and pause menu, and turns the end state
 * into the result banner and closeGame.
 */
using System;
using System.Text;
using UnityEngine;

public class Globals : MonoBehaviour {

	/// <summary>
	/// Match state codes, compared against the value returned by getState or getOnlineState. OnGUI
	/// uses them for notification icons and the end of the match; processState uses them for
	/// sounds, the goal banner and the replay.
	/// </summary>
	private const int GAME_START = 0;
	private const int GAME_PLAYING = 1;
	private const int GAME_END = 2;
	private const int GAME_PAUSE = 3;
	private const int GAME_FREEKICK = 4;
	private const int GAME_THROWIN = 5;
	private const int GAME_GOAL = 6;
	private const int GAME_GOALKICK = 7;
	private const int GAME_CORNER = 8;
	private const int GAME_WAITING = 9;
	private const int GAME_FAULT = 10;
	private const int GAME_PENALTY = 11;
	private const int GAME_HALFTIME = 12;
	private const int GAME_OFFSIDE = 13;
	private const int GAME_YELLOW = 14;//YELLOW_CARD
	private const int GAME_RED = 15;//RED_CARD

	private const int waitingTracker = 0;
	private const int waitingMatch = 1;
	private const int tryingConnection = 2;
	private const int waitingConnection = 3;
	private const int signaling = 4;
	private const int synchronizing = 5;
	private const int testSynch = 6;
	private const int onGame = 7;
	private const int canNotConectToTracker = 8;
	private const int canNotConectToPeer = 9;
	private const int Disconected = 10;
	private const int socketCreationProblem = 11;
	private const int errorWithSignalingTracker = 12;
	private const int errorWithSignaling = 13;
	private const int errorSynchronizing = 14;

	/// <summary>
	/// Filled by the native side each frame with 111 floats. Each figure takes 4: position x, z,
	/// then the x, z of a point to look at. The order is 10 team-0 players, their keeper, 10 team-1
	/// players, their keeper and 3 referees (indices 0 to 99). Then come ball x, y, z at 100 to 102
	/// and two arrow point pairs at 103 to 110.
	/// </summary>
	private float[] positionsAndDirections;
	/// <summary>
	/// 25 animation state codes in the same figure order: team-0 players 0 to 9, keeper 10, team-1
	/// players 11 to 20, keeper 21, referees 22 to 24.
	/// </summary>
	private int[] states;

	private float inputX;
	private float inputY;

	private bool shot;
 	private bool shot2;

 	private Joystick joystick;

	/// <summary>
	/// Templates from the scene. Start clones tallMidLittle[0] twenty times, gk and gkVisitor once
	/// each, and refereeGO three times.
	/// </summary>
	public GameObject[]  tallMidLittle;
	public GameObject gk;
	public GameObject gkVisitor;
    public GameObject refereeGO;

	/// <summary>
	/// Each clone array is index-matched with its AnimationController array. setPuppetsFrame moves
	/// the object and sets the state on the controller at the same index.
	/// </summary>
	private GameObject[] team0Richard;
	private AnimationController[] team0Script;
	private personalizer auxPersonalizerScript;

	private GameObject[] team1Richard;
	private AnimationController[] team1Script;
	private GameObject[] keeper0Richard;
	private AnimationController[] keeper0Script;
	private GameObject[] keeper1Richard;
	private AnimationController[] keeper1Script;
	private GameObject[] refereesRichard;
	private AnimationController[] refereesScript;
	private GameObject ball;
	private GameObject shadowBall;
	private GameObject[] arrows;
	/// <summary>
	/// The 'ball_root' transforms found under each keeper clone; their world positions are sent to
	/// the native side every Update.
	/// </summary>
	private Transform keeper0Hands;
	private Transform keeper1Hands;
	private GameObject individu;

	private Vector3 auxV3;
	private Vector3 diffV3;

	/// <summary>
	/// Latest state code from the native side, set in Update and read by OnGUI's switch.
	/// </summary>
	private int result;
	private int lastResult;

	private float last_dist;



	public Texture2D you_win;
	public Texture2D you_lose;
	public Texture2D drawn_match;

	private AudioController audioController;


	/// <summary>
	/// Frame counter for a frames-per-interval figure. Update counts frames and, once
	/// updateInterval seconds of real time have passed, copies the count to fps and restarts; with
	/// the default 1 s and 40 frames counted, fps becomes 40.
	/// </summary>
	double lastInterval;
	int frames = 0;
	float fps;
	/// <summary>
	/// -1 matches no state code, so processState acts on the first state it sees.
	/// </summary>
	private int previousState = -1;

	public float updateInterval = 1f;


	/// <summary>
	/// Stays 0 until processState sees GAME_HALFTIME or GAME_END, then becomes 1. OnGUI uses it to
	/// cap the clock at 45:00 or 90:00.
	/// </summary>
	private int current_half = 0;


	/// <summary>
	/// Engine pause message: opens the pause menu with the resume button selected, without touching
	/// pauseTime.
	/// </summary>
	void OnApplicationPause(){
		GlobalData.pauseState = true;
		pause_button_selected=0;
	}



	/// <summary>
	/// Real time when a notification icon was last set. OnGUI shows the icon while less than 1.5 s
	/// of real time has passed since this.
	/// </summary>
	private float timeStartNotification = -1;

	/// <summary>
	/// Real time of the last online step; Update skips online steps that come within 0.025 s of it.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Set by closeGame right after closeLibrary and cleared when the game resumes. While it is
	/// set, OnGUI and Update return at once and make no native calls.
	/// </summary>
	private bool dontCallDLL = false;

	private Texture2D marcador;
	private Rect rect_marcador;
	private GUIStyle buttonstyle;
	private string minutes;
	private Rect rect_minutes;
	private string seconds;
	private Rect rect_seconds;
	private Rect rect_two_points;
	private string visitorGoals;
	private string localGoals;
	private Rect visitorRect;
	private Rect localRect;
	private Rect visitorNameRect;
	private Rect localNameRect;
	private Rect visitorFlagRect;
	private Rect localFlagRect;
	private GUIStyle localFlagStyle;
	private GUIStyle visitorFlagStyle;
	/// <summary>
	/// HUD icons keyed by resource name, loaded in Start; OnGUI indexes it with those same names.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, Texture2D> dictionary;
	private GUIStyle hudNotificationsStyle;
	private Rect hudNotificationsRect;
	private float timeEndGame;
	private GUIStyle backgroundPause;
	private Texture2D pauseTexture;
	private GUIStyle pauseStyle;
	private Texture2D pausePastillaTexture;
	private GUIStyle pastillaPauseStyle;
	private Rect pausePastillaRect;
	private Texture2D pausePastillaPlay;
	private Rect pausePastillaPlayRect;
	private Rect continuePastillaPlayRect;
	private Texture2D pausePastillaExit;
	private Rect pausePastillaExitRect;
	public Texture2D joystickBorder;
	private Rect joystickBoderRect;
	private GUIStyle joystickBorderStyle;
	public GameObject goal;
	/// <summary>
	/// Real time after which Update hides the goal banner. It is also the reference point for the
	/// end-of-match banner and closeGame timing in OnGUI.
	/// </summary>
	private float goalTime;
	/// <summary>
	/// replaySystem is created from the first frame Update records and then receives every later
	/// frame. replayState starts at a goal, replayStartTime holds when playback begins (0 when none
	/// is pending), and replayCount is the index of the frame being played.
	/// </summary>
	private Replay replaySystem;
	private bool replayState;
	private float replayStartTime;
	private int replayCount;
	/// <summary>
	/// cameraRepeat00 or cameraRepeat10 opens a replay depending on the ball's side, then 01 or 11
	/// takes over. Scenes builds all four disabled.
	/// </summary>
	public GameObject cameraRepeat00;
	public GameObject cameraRepeat01;
	public GameObject cameraRepeat10;
	public GameObject cameraRepeat11;
	private string team1_name;
	private string team2_name;
	/// <summary>
	/// Together these limit the half-time video to at most once per match scene, and only after 120
	/// s of real time counted from time_adcolony (initially 0).
	/// </summary>
	private float time_adcolony;
	private bool adcolony_showed;
	/// <summary>
	/// True once updateCameraReplay has enabled the first camera of the current replay; Update
	/// clears it when a replay ends.
	/// </summary>
	private bool cameraStart;
	private GameObject currentReplayCam;

	#region logicInterface
	/// <summary>
	/// Entry points in the native StrikerLogic library. Update passes float and int arrays to
	/// getState or getOnlineState and then reads those same arrays as the new frame.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int init(byte[] tactic0, byte[] tactic1, bool online, byte[] ipServer, int typeOfIA,int cameraType,int minutes,int typeOfControl, bool twoPlayers);
	
	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern void setInputs(float x, float y, bool push);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern void setInputsPlayer2(float x, float y, bool push2);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern void updateState();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getState(float[] positionsAndDirections, int[] states);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getMatchTime();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getOnlineState(float[] positionsAndDirections, int[] states);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getOnlineStatus();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern void closeLibrary(bool online);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getLocalGoals();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getVisitorGoals();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int getForceStatus();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int collisionType();

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern int setKeepersHandPosition(float x0, float y0,float z0, float x1,float y1, float z1, bool collision0, bool collision1);

	[System.Runtime.InteropServices.DllImport("StrikerLogic")]
	private static extern void release(bool timeWait);
	#endregion

	/// <summary>
	/// Loads a TextAsset from Resources and returns its raw bytes for init. A missing resource
	/// makes file null, and reading bytes then throws.
	/// </summary>
	public static byte[] loadTactic(string fileName) {
		TextAsset file = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		return file.bytes;
	}

	/// <summary>
	/// Depth-first search for a descendant named mesh. Each child is tested before its own subtree,
	/// so the first match in that order wins; obj itself is never tested, and null means no match.
	/// Start uses it to find 'ball_root', which Scenes places under each keeper's 'hand' child.
	/// </summary>
	public Transform getTransform(Transform obj, string mesh){	
		foreach(Transform child in obj) {
			if (child.name == mesh) { 
				return child;
			}
			Transform found = getTransform(child, mesh);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
	
	private static float proporcioPastilla = 3.5751295f; //width/height de la layer de  pausa

	/// <summary>
	/// Runs once before the first Update. It needs the scene objects named AudioController,
	/// Joystick and CompleteBall (with a shadow_01 child), two objects tagged 'arrow', and the
	/// public template and texture fields, all of which Scenes.Stadium supplies.
	/// </summary>
	void Start () {
		current_half = 0;
		mobileIntegration.trackPageView(Application.loadedLevelName);
		GlobalData.penalty_winner = 0;
		// The banner starts hidden; processState and OnGUI enable it for goals and for the end of
		// the match.
		goal.renderer.enabled = false;
       	MyUnitySingleton.pauseMusic();
		Application.targetFrameRate = 40;
        this.audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
        this.lastInterval = Time.realtimeSinceStartup;
        this.frames = 0;

		pauseTexture = (Texture2D) Resources.Load("strikerGui/strikerHUD/boto_pause", typeof(Texture2D));
		pauseStyle = new GUIStyle();
		pauseStyle.normal.background = pauseTexture;
		pauseStyle.font = (Font) Resources.Load("newGUI/fontDinamic");
		pauseStyle.alignment = TextAnchor.LowerCenter;

		float joystick_size = Screen.width*.24f;

	

		mobileIntegration.DisplayMetricsAndroid();
	
 	    // The border's side is taken from mobileIntegration.XDPI, read after
 	    // DisplayMetricsAndroid.
 	    joystick_size = mobileIntegration.XDPI;


	     // This is a square of side s at x = 0.25 s and y = height - 1.25 s. For s = 160 on a
	     // 480-high screen it spans x 40 to 200 and y 280 to 440.
	     joystickBoderRect = new Rect(joystick_size/2*1.5f-joystick_size/2,
		                             Screen.height - joystick_size/2*1.5f - joystick_size/2,
		                             joystick_size,joystick_size);
		joystickBorderStyle = new GUIStyle();
		joystickBorderStyle.normal.background = joystickBorder;

		backgroundPause = new GUIStyle();
		backgroundPause.normal.background = (Texture2D) Resources.Load("newGUI/blackBackGround", typeof(Texture2D));

		pausePastillaTexture = (Texture2D) Resources.Load("newGUI/pastilla_presentacio_partit", typeof(Texture2D));
		pastillaPauseStyle = new GUIStyle();
		pastillaPauseStyle.normal.background = pausePastillaTexture;
		// The pause pill is 0.4 of the screen height tall and proporcioPastilla times that wide,
		// centred on screen. On an 800x480 screen it is 192 high and about 686 wide, from x 57 to
		// 743.
		pausePastillaRect = new Rect(Screen.width / 2 - Screen.height *.2f*proporcioPastilla, Screen.height / 2 - Screen.height * 0.2f , Screen.height*.4f*proporcioPastilla, Screen.height*.4f);

		pausePastillaPlay = (Texture2D) Resources.Load("newGUI/boto_play", typeof(Texture2D));
		// Resume and exit are squares 0.2 of the screen height on a side, centred vertically.
		// Resume starts 0.3 height left of centre and exit 0.1 height right of it; the continue
		// rect starts 0.1 height left, so it is centred horizontally.
		pausePastillaPlayRect = new Rect(Screen.width / 2 - Screen.height * .3f, Screen.height / 2 - Screen.height * 0.1f , Screen.height*.2f, Screen.height*.2f);

		pausePastillaExit = (Texture2D) Resources.Load("newGUI/boto_exit", typeof(Texture2D));
		pausePastillaExitRect = new Rect(Screen.width / 2 + Screen.height * .1f, Screen.height / 2 - Screen.height * 0.1f , Screen.height*.2f, Screen.height*.2f);

		continuePastillaPlayRect = new Rect(Screen.width / 2 - Screen.height * .1f, Screen.height / 2 - Screen.height * 0.1f , Screen.height*.2f, Screen.height*.2f);

		// These names are also the dictionary keys OnGUI uses; each is loaded from
		// strikerGui/strikerHUD.
		string[] stringsArray = {"icon_corner", "icon_falta", "icon_fuerajuego", "icon_redcard", "icon_yellowcard"};
		dictionary = new System.Collections.Generic.Dictionary<string, Texture2D>();
		for(int i=0; i<stringsArray.Length; i++){
			Texture2D resource = (Texture2D) Resources.Load("strikerGui/strikerHUD/" + stringsArray[i], typeof(Texture2D));
			dictionary.Add(stringsArray[i],resource);
		}
		hudNotificationsStyle = new GUIStyle();
		// A square placed at the top margin, ending exactly where the pause button's x begins; its
		// side is 0.1 of the screen width times 199/136.
		hudNotificationsRect = new Rect(Screen.width - Screen.width*.1f - 4*Screen.height*.01f - Screen.width*.1f*199/136, Screen.height*.01f,  Screen.width*.1f*199/136, Screen.width*.1f*199/136);

		marcador = (Texture2D)Resources.Load("strikerGui/strikerHUD/marcador_simulador", typeof(Texture2D));

		Texture2D localFlag = (Texture2D)Resources.Load("newGUI/banderes/" + GlobalData.team1.flag, typeof(Texture2D));
		Texture2D visitorFlag = (Texture2D)Resources.Load("newGUI/banderes/" + GlobalData.team2.flag, typeof(Texture2D));

		buttonstyle = new GUIStyle();
		localFlagStyle = new GUIStyle();
		visitorFlagStyle = new GUIStyle();


		float arbitraryMargin = 0f;
		// When this flag is set, the scoreboard is moved in by 3% of the screen height on both
		// axes.
		if(GlobalData.isOUYA)
			arbitraryMargin = Screen.height*.03f;

		// The scoreboard is 52% of the screen width, with its height scaled to keep the texture's
		// aspect ratio. A 1000-wide screen gives a 520-wide scoreboard whose height is 520 times
		// the texture's height over its width.
		rect_marcador = new Rect(0.02f*Screen.width+
		                         arbitraryMargin,
	                             0.03f*Screen.height+
		                         arbitraryMargin,
			                     Screen.width * 0.52f,Screen.width * 0.52f *  marcador.height / marcador.width);

		// Every HUD field is placed on a 620 by 50 grid over the scoreboard: x offsets and widths
		// are in 620ths of its width, y offsets and heights in 50ths of its height. All sit at y
		// 13/50 with height 24/50. The local name starts at 90/620, which is about 75.5 px in on a
		// 520-wide scoreboard.
		localNameRect = new Rect(	rect_marcador.x + 			rect_marcador.width   *  90  / 620,
		                          	rect_marcador.y + 			rect_marcador.height  *  13  / 50,
		                         	 rect_marcador.width	*  150 / 620,
		                  		    rect_marcador.height  *24  / 50);
		 // Flags are squares whose side is the row height, 24/50 of the scoreboard height.
		 localFlagRect = new Rect(	rect_marcador.x + 			rect_marcador.width   *  215 / 620,
		                         	 rect_marcador.y + 			rect_marcador.height  *  13  / 50 ,
		                          	rect_marcador.height  *24  / 50 ,
		                          	rect_marcador.height  *24  / 50 );

		 visitorNameRect = new Rect(rect_marcador.x + 			rect_marcador.width   *  340  / 620,
		                           	 rect_marcador.y + 			rect_marcador.height  *  13  / 50 ,
		                          	 rect_marcador.width	*  150 / 620,
		                          	 rect_marcador.height  *24  / 50 );

		 visitorFlagRect = new Rect(rect_marcador.x + 			rect_marcador.width   *  465  / 620,
		                            rect_marcador.y + 			rect_marcador.height  *  13  / 50 ,
		                            rect_marcador.height  *24  / 50 ,
		                            rect_marcador.height  *24  / 50 );


		// The local goal count sits at 270/620 and the visitor's at 330/620, each 40/620 wide.
		localRect = new Rect(rect_marcador.x + 	rect_marcador.width  		 * 270 	/ 620,
		                     rect_marcador.y +  rect_marcador.height 		 * 13  	/ 50 ,
		                     rect_marcador.width 							 * 40 	/ 620,
		                     rect_marcador.height		 					 * 24  	/ 50 );

		visitorRect = new Rect(	rect_marcador.x + 	rect_marcador.width   	 * 330 	/ 620 ,
		                       rect_marcador.y + 	rect_marcador.height	 * 13	/ 50 ,
		                       rect_marcador.width	 						 * 40	/ 620 ,
		                       rect_marcador.height							 * 24 	/ 50 );
		// Minutes sit at 470/620 and are 90/620 wide, the colon right after at 560/620 and 10/620
		// wide, and seconds at 570/620, so the three fields run end to end.
		float minutes_pos_x =470f;


	    rect_minutes = new Rect(rect_marcador.x + 	rect_marcador.width 	 * minutes_pos_x	/ 620,
		                        rect_marcador.y + 	rect_marcador.height   	 * 13 	 			/ 50 ,
		                        rect_marcador.width  	 						 * 90 			/ 620,
		                        rect_marcador.height  	 						 * 24              / 50 );


		rect_two_points = new Rect(	  rect_marcador.x + 		rect_marcador.width   	*  minutes_pos_x		/ 620  + rect_marcador.width * 90	 / 620,
		                          	  rect_marcador.y +	 		rect_marcador.height 	*  13  			/ 50 ,
		                         	 rect_marcador.width 		* 10 							/ 620,
		                         	  rect_marcador.height 		* 24  							/ 50 );


		rect_seconds = new Rect(	rect_marcador.x + 		rect_marcador.width    *  minutes_pos_x 		/ 620  + rect_marcador.width * 100	/ 620,
		                           	rect_marcador.y + 		rect_marcador.height   *  13    			/ 50 ,
                              		rect_marcador.width  	* 90  							/ 620,
                               		rect_marcador.height  	* 24  							/ 50 );

	
		buttonstyle.normal.background = marcador;
		localFlagStyle.normal.background = localFlag;
		visitorFlagStyle.normal.background = visitorFlag;

		lastResult = GAME_WAITING;
		team0Richard = new GameObject[10];
		team1Richard = new GameObject[10];
		keeper0Richard = new GameObject[1];
		keeper1Richard = new GameObject[1];
		refereesRichard = new GameObject[3];
		positionsAndDirections = new float[10*4 + 			//player state
		                                   4 +							//keeper state
		                                   10*4 +
		                                   4 +
		                                   12 +							//referee state
		                                   3 +						//ball state
		                                   2*4];					//Set arrows when goal kick
			                               
		states = new int[10 + 1 + 10 + 1 + 3]; 
		
		for(int i = 0;i<103;i++){
			positionsAndDirections[i] = 0f;
		}
		for(int i = 0;i<25;i++){
			states[i] = 0;
		}
		auxV3 = Vector3.zero;
        byte[] team0Tactic = loadTactic(GlobalData.TacticTeam0);
        byte[] team1Tactic = loadTactic(GlobalData.TacticTeam1);

        // Difficulty strings map to 0, 1 and 2; any other value leaves 0, the same as EASY.
        int level = 0;
        if(GlobalData.Difficult.Equals("EASY")){
            level = 0;
        }else if(GlobalData.Difficult.Equals("MEDIUM")){
            level = 1;
        }else if(GlobalData.Difficult.Equals("HARD")){
            level = 2;
        }

        // 'KIDS' maps to 1; 'NORMAL' and any other value map to 0.
        int type = 0;
        if(GlobalData.Control.Equals("NORMAL")){
        	type = 0;
        }else if(GlobalData.Control.Equals("KIDS")){
        	type = 1;
        }
        // Starts the native match with both tactics and the online flag. It also passes the server
        // address as UTF-8 bytes, the difficulty, camera type, duration and control type, and
        // whether controller_team2 is non-empty.
        init(team0Tactic, team1Tactic,GlobalData.ONLINE_GAME==1,(new UTF8Encoding()).GetBytes(GlobalData.IP_String),level,GlobalData.cameraType,GlobalData.DurationMinutes,type
        	,!GlobalData.controller_team2.Equals(string.Empty));

		// setPuppetsFrame indexes arrows[0] and arrows[1], so two objects with this tag must
		// exist.
		arrows = GameObject.FindGameObjectsWithTag("arrow");

		// The on-screen joystick is kept only when the control is not KIDS and at least one team
		// uses touch; otherwise it is destroyed and joystick stays null. Update reads joystick
		// only in its touch branches.
		if(GlobalData.Control == "KIDS"){
			Destroy(GameObject.Find("Joystick"));
		}else if(GlobalData.controller_team1.Equals("touch") || GlobalData.controller_team2.Equals("touch")){
        	joystick=GameObject.Find("Joystick").GetComponent<Joystick>();
        }else{
        	Destroy(GameObject.Find("Joystick"));
        }
        team0Script = new AnimationController[10];
        team1Script = new AnimationController[10];
		keeper0Script = new AnimationController[1];
		keeper1Script = new AnimationController[1];
		refereesScript = new AnimationController[3];

	    
        // Team 0 uses GlobalData.team1 and team texture 0; team 1 uses team2 and texture 1.
        // GlobalData.currentTeam is set to the team being built before its clones are made.
        for(int team = 0; team < 2; team++){
			GlobalData.currentTeam = team;
		    for(int i = 0; i < 10; i++){
				if(team == 0){
		    		team0Richard[i] = Instantiate(tallMidLittle[0], Vector3.zero, Quaternion.identity) as GameObject;
		    		team0Script[i] = team0Richard[i].GetComponent<AnimationController>();

                    auxPersonalizerScript = team0Richard[i].GetComponent<personalizer>();
                    auxPersonalizerScript.teamTexture = 0;
                    // For these two teams each player's skin is picked at random: the integer part
                    // of Random.value times 100 is even about half the time.
                    if(GlobalData.team1.name.Equals("France") || GlobalData.team1.name.Equals("England"))
                        auxPersonalizerScript.darkSkin = ((int)(UnityEngine.Random.value * 100)) % 2 == 0;
		    	}else{
		    		team1Richard[i] = Instantiate(tallMidLittle[0], Vector3.zero, Quaternion.identity) as GameObject;
		    		team1Script[i] = team1Richard[i].GetComponent<AnimationController>();

                    auxPersonalizerScript = team1Richard[i].GetComponent<personalizer>();
                    auxPersonalizerScript.teamTexture = 1;
                    if(GlobalData.team2.name.Equals("France") || GlobalData.team2.name.Equals("England"))
                        auxPersonalizerScript.darkSkin = ((int)(UnityEngine.Random.value * 100)) % 2 == 0;					
		    	}
		    }
		    if(team==0){
		    	keeper0Richard[0] = Instantiate(gk, Vector3.zero, Quaternion.identity) as GameObject;
		    	keeper0Script[0] = keeper0Richard[0].GetComponent<AnimationController>();
				// The hand is looked up in the clone rather than the template, so the positions
				// sent each Update follow the moving clone.
				keeper0Hands = getTransform(keeper0Richard[0].transform,"ball_root");
		    }else{
		    	keeper1Richard[0] = Instantiate(gkVisitor, Vector3.zero, Quaternion.identity) as GameObject;
		    	keeper1Script[0] = keeper1Richard[0].GetComponent<AnimationController>();
				keeper1Hands = getTransform(keeper1Richard[0].transform,"ball_root");
			}
		}
		// Three referee clones, each retagged 'referee'.
		for(int i = 0; i < 3; i++){
			refereesRichard[i] = Instantiate(refereeGO, Vector3.zero, Quaternion.identity) as GameObject;
			refereesRichard[i].tag = "referee";
			refereesScript[i] = refereesRichard[i].GetComponent<AnimationController>();
		}
		// The scene's ball root and its 'shadow_01' child; setPuppetsFrame moves both.
		ball = GameObject.Find("CompleteBall");
		shadowBall = ball.transform.Find("shadow_01").gameObject;
		mobileIntegration.showAd();



	}
	/// <summary>
	/// Update calls this every unpaused frame before it steps the replay. Outside a replay, it
	/// disables the last camera used. Once playback time arrives, the first camera is chosen by the
	/// sign of the ball's z: cameraRepeat00 for z &gt; 0, cameraRepeat10 otherwise. When
	/// replayCount equals the recorded size, the view moves on to 01 or 11 of the same pair.
	/// </summary>
	private void updateCameraReplay() {
		if (!replayState) {
			if (currentReplayCam != null) {
				currentReplayCam.camera.enabled = false; 
			}
			return;
		}
		
		if (!cameraStart && replayStartTime < Time.realtimeSinceStartup) {		
			
			if (ball.transform.position.z > 0){
				currentReplayCam = cameraRepeat00;
			}else{
				currentReplayCam = cameraRepeat10;
			}
			
			currentReplayCam.camera.enabled = true;
			cameraStart = true;
		} else if (replayCount == replaySystem.size()) {
			currentReplayCam.camera.enabled = false;
			if (currentReplayCam == cameraRepeat00) {
				currentReplayCam = cameraRepeat01;
			} else {
				currentReplayCam = cameraRepeat11;
			}
			
			currentReplayCam.camera.enabled = true;
		}
	}
	private int pause_button_selected;
	//A partir d'aquí definició del codi OnGUI i totes les funcions que el conformen
	void OnGUI() {
		// After closeGame, nothing more is drawn and the native library is not queried.
		if (dontCallDLL) {
			return;
		}
		mobileIntegration.autoHideAd(10);
		
		if (GlobalData.Control != "KIDS") {
			if (GlobalData.controller_team1.Equals("touch") || GlobalData.controller_team2.Equals("touch")) {
				GUI.Label(joystickBoderRect, "", joystickBorderStyle);
			}
		}
		
		// The native match time is divided by 1000 into whole seconds. For example, 125000 gives
		// 125, shown as '02' minutes and '05' seconds.
		int time = getMatchTime() / 1000;
		GUI.Label(rect_marcador, "", buttonstyle);
		GUI.Label(localFlagRect, "", localFlagStyle);
		GUI.Label(visitorFlagRect, "", visitorFlagStyle);
		
	
		
		// Team names are cut to their first three characters; Substring throws for a name shorter
		// than three.
		GuiStaticFunctions.showLabel(localNameRect.x, localNameRect.y, localNameRect.width, localNameRect.height, 18, GlobalData.team1.name.Substring(0,3), true);
		GuiStaticFunctions.showLabel(visitorNameRect.x, visitorNameRect.y, visitorNameRect.width, visitorNameRect.height, 18, GlobalData.team2.name.Substring(0,3), true);
		
		
		
		// Goal counts are read from the native side on every OnGUI call and stored in GlobalData,
		// where the end-of-match banner compares them.
		GlobalData.goals_1 = getLocalGoals();
		GlobalData.goals_2 = getVisitorGoals();
		localGoals =  GlobalData.goals_1.ToString();
		visitorGoals =  GlobalData.goals_2.ToString();
		GuiStaticFunctions.showLabel(localRect.x,localRect.y,localRect.width, localRect.height, 18, localGoals, false);
		GuiStaticFunctions.showLabel(visitorRect.x,visitorRect.y,visitorRect.width, visitorRect.height, 18, visitorGoals, false);
		
		int totalMinuts = time / 60;
		
		minutes = (time / 60).ToString();
		if(minutes.Length == 1) minutes = "0" + minutes;
		
		seconds = (time % 60).ToString();
		if(seconds.Length == 1) seconds = "0" + seconds;
		
		// In the first half, any time from 45 minutes on reads 45:00 (2735 s would otherwise read
		// 45:35). In the second half the clock stops at 90:00.
		if (current_half == 0 && totalMinuts >= 45) {
			minutes = "45";
			seconds = "00";
		} else if ( current_half == 1 && totalMinuts >= 90) {
			minutes = "90";
			seconds = "00";
		}
		
		// default_anchor is shared state: minutes and colon are drawn right-aligned, then it is
		// left at MiddleLeft for the seconds and for anything drawn later.
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleRight;
		
		GuiStaticFunctions.showLabel(rect_minutes.x,rect_minutes.y,rect_minutes.width, rect_minutes.height, 18, minutes, false);
		GuiStaticFunctions.showLabel(rect_two_points.x,rect_two_points.y,rect_two_points.width, rect_two_points.height, 18, ":", false);
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
		GuiStaticFunctions.showLabel(rect_seconds.x,rect_seconds.y,rect_seconds.width, rect_seconds.height, 18, seconds, false);
		
		
		
		// The pause button is drawn only while the game is not paused and the platform flag is
		// off. Pressing it stamps pauseTime, which resume and exit check so that neither fires
		// within one second.
		if (!GlobalData.pauseState && GlobalData.isOUYA == false) {
			pauseStyle.normal.background = pauseTexture;
			if (GUI.Button(new Rect(Screen.width - Screen.width*.1f - 4*Screen.height*.01f, 
			                        Screen.height*.01f + Screen.width*.1f *189f/136f -  Screen.width*.1f,
			                        Screen.width*.1f, Screen.width*.1f), "", pauseStyle)) {
				pauseTime = Time.time;
				pause_button_selected = 0;

				GlobalData.pauseState = true;
			}
		}
		
		// The end sequence is timed from goalTime and timeEndGame, both set when GAME_END arrives.
		// At +1.5 s the result texture is shown and timeEndGame jumps 1000 s ahead so this happens
		// once; at +2.7 s the banner hides; at +3 s closeGame(true) ends the match. The return
		// skips the rest of OnGUI, pause menu included.
		if ( GlobalData.endGameState ) {
			
			if ( timeEndGame + 1.5f < Time.realtimeSinceStartup  ) {
				timeEndGame = Time.realtimeSinceStartup + 1000;
				goal.renderer.enabled = true;
				
				// Win, lose or draw is decided by the local side's goals against the visitor's.
				if ( GlobalData.goals_1 > GlobalData.goals_2  ) {
					goal.renderer.material.mainTexture = you_win;
				} else if ( GlobalData.goals_1 < GlobalData.goals_2  ) {
					goal.renderer.material.mainTexture = you_lose;
				} else {
					goal.renderer.material.mainTexture = drawn_match;
				}
				goal.animation.Stop();
				goal.animation.Play();
			}
			
			if ( goalTime + 1.5f + 1.2f < Time.realtimeSinceStartup ) {
				goal.renderer.enabled = false;
			}
			if ( goalTime + 3f < Time.realtimeSinceStartup  ) {
				closeGame(true);
			}
			return;
		} else {
			// This runs on every OnGUI call while result holds the same code, so a notification
			// keeps restarting its 1.5 s window until the state changes.
			switch ( result ) {
			case GAME_START:
				break;
			case GAME_PLAYING:
				break;
			// This is the only way into the end sequence, and it runs once, because endGameState
			// then sends OnGUI into the branch above.
			case GAME_END:
				GlobalData.endGameState = true;
				timeEndGame = Time.realtimeSinceStartup;
				goalTime = Time.realtimeSinceStartup;
				break;
			case GAME_PAUSE:
				break;
			case GAME_FREEKICK:
				break;
			// Throw-ins and penalties reuse the foul icon.
			case GAME_THROWIN:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_falta"];
				break;
			case GAME_GOAL:
				break;
			case GAME_GOALKICK:
				break;
			case GAME_CORNER:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_corner"];
				break;
			case GAME_WAITING:
				break;
			case GAME_FAULT:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_falta"];
				break;
			case GAME_PENALTY:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_falta"];
				break;
			case GAME_HALFTIME:
				// Only in the lite build, only once, and only after 120 s of real time since
				// time_adcolony. A ready Advertisement zone is used if there is one; otherwise the
				// other video ad call runs.
				if (GlobalData.isLite && Time.realtimeSinceStartup - time_adcolony > 120f && !adcolony_showed) {
					adcolony_showed = true;
					time_adcolony = Time.realtimeSinceStartup;
					if (UnityEngine.Advertisements.Advertisement.IsReady("defaultVideoAndPictureZone")) {
						UnityEngine.Advertisements.Advertisement.Show("defaultVideoAndPictureZone", null);
					} else {
						AdColony.ShowVideoAd();
					}
					mobileIntegration.showAd();
				}
				break;
			case GAME_OFFSIDE:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_fuerajuego"];
				break;
			case GAME_YELLOW://YELLOW_CARD:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_yellowcard"];
				break;
				
			case GAME_RED://RED_CARD:
				timeStartNotification = Time.realtimeSinceStartup;
				hudNotificationsStyle.normal.background = dictionary["icon_redcard"];
				break;
			}
		}

		// The icon stays up for 1.5 s after it was last set.
		if(timeStartNotification + 1.5f > Time.realtimeSinceStartup){
			GUI.Label(hudNotificationsRect,"",hudNotificationsStyle);
			}
		

		float pauseY, new_height;
		Rect animatedRect;
		if (GlobalData.pauseState) {
			
			GUI.Label(new Rect(0,0,Screen.width, Screen.height),"",backgroundPause);
			GUI.Label(pausePastillaRect,"",pastillaPauseStyle);
			
		    pauseY = pausePastillaPlayRect.y;
			animatedRect = pausePastillaPlayRect;
			
			// The selected button pulses: new_height swings between plus and minus 10% of the
			// width with cos(10 t), growing or shrinking the rect on all sides. An 80-wide button
			// ranges from 64 to 96.
			new_height = animatedRect.width  * 0.1f * Mathf.Cos(Time.time * 10);
			if(pause_button_selected == 0){
				animatedRect.x = animatedRect.x - 	new_height; 
				animatedRect.y = animatedRect.y -  new_height;
				animatedRect.width = animatedRect.width +  2* new_height;
				animatedRect.height = animatedRect.height +  2* new_height;
			}
		
			pauseStyle.normal.background = pausePastillaPlay;
            // Resume fires from button O on either pad while resume is selected, from
            // navigateStart, or from a click. The one-second check against pauseTime stops an
            // Escape press that opened the menu in Update from resuming it in the same frame.
            if((pause_button_selected == 0 && 
			    (CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O", 1))) ||
			    navigateStart() || GUI.Button(animatedRect, "", pauseStyle))
            {
                if(Time.time - pauseTime >1){
                    pauseTime = Time.time;
                    GlobalData.pauseState = false;
                    release(false);
                    dontCallDLL = false;
               }
            }
		
			// The label is drawn 30% of a button height lower and the stored rect is then put
			// back, because these rects are fields reused by the next OnGUI call.
			pausePastillaPlayRect.y = pausePastillaPlayRect.y + pausePastillaPlayRect.height *.3f;
			pauseStyle.normal.background = null;
			GUI.Label(pausePastillaPlayRect, "RESUME" , pauseStyle);
			pausePastillaPlayRect.y = pauseY;
			
			animatedRect = pausePastillaExitRect;
			new_height = animatedRect.width  * 0.1f * Mathf.Cos(Time.time * 10);
			if(pause_button_selected == 1){
				animatedRect.x = animatedRect.x - 	new_height; 
				animatedRect.y = animatedRect.y -  new_height;
				animatedRect.width = animatedRect.width +  2* new_height;
				animatedRect.height = animatedRect.height +  2* new_height;
			}
			pauseStyle.normal.background = pausePastillaExit;
			// Exit fires from button O on either pad while exit is selected, or from a click, with
			// the same one-second check before closeGame(false).
			if((pause_button_selected == 1 &&(CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O", 1))) || 

			   GUI.Button(animatedRect, "", pauseStyle))
			{
				if(Time.time - pauseTime >1){
					closeGame(false);
				}
			}

			pauseY = pausePastillaExitRect.y;
			pausePastillaExitRect.y = pausePastillaExitRect.y + pausePastillaExitRect.height *.3f;
			pauseStyle.normal.background = null;
			GUI.Label(pausePastillaExitRect, "EXIT", pauseStyle);
			pausePastillaExitRect.y = pauseY;
			
			// Left, right, or a pad X axis past 0.4 in either direction toggles between resume (0)
			// and exit (1), at most once per second. Incrementing and then taking the remainder by
			// 2 cycles 0, 1, 0.
			if (Input.GetKeyDown(KeyCode.LeftArrow) || CustomInputManager.GetAxis("X", 0) < -.4 ||CustomInputManager.GetAxis("X", 1) < -.4
			    || Input.GetKeyDown(KeyCode.RightArrow) || CustomInputManager.GetAxis("X", 0) > .4 ||CustomInputManager.GetAxis("X", 1) > .4) {
				if(Time.time - last_time_move > 1){
					last_time_move = Time.time;
					pause_button_selected ++;
					pause_button_selected %= 2;
				}
			}
		}
	}
	private float pauseTime;
	/// <summary>
	/// Shuts the native library and leaves the match: music back on, dontCallDLL set so OnGUI and
	/// Update stop, and the pause and end flags cleared. A finished match goes to
	/// GlobalData.EndMatch. An exit from the pause menu sets the training state and goes to
	/// main_menu through the interstitial.
	/// </summary>
	private void closeGame(bool finished_ok) {
		MyUnitySingleton.playMusic();
		closeLibrary(GlobalData.ONLINE_GAME==1);

		dontCallDLL = true;
		GlobalData.pauseState = false;
		GlobalData.endGameState = false;
		if (finished_ok) {
			GlobalData.EndMatch();
		} else {
			GlobalData.state = GameState.STATE_TRAINING;
			GlobalData.goToInterstital("main_menu","");
		}
	}
	
	// Update is called once per frame
	private float last_time_move;
	/// <summary>
	/// One match step, skipped once closed or while paused. The replay branch can return before any
	/// input is read; then a pause request is checked and online steps are throttled. After that,
	/// input is sent, the native state is advanced and read back, the figures are moved, the state
	/// change is processed, and the frame is recorded.
	/// </summary>
	void Update () {
     	if (dontCallDLL || GlobalData.pauseState){
     		return;
     	}
     	
		// Hides the goal banner 1.2 s after a goal, except during the end sequence, whose timing
		// OnGUI handles.
		if (goalTime < Time.realtimeSinceStartup && !GlobalData.endGameState) {
			goal.renderer.enabled = false;
		}
				
		int touchCount = 0;//don't touch
		updateCameraReplay();
		// From replayStartTime on, each Update shows frame replayCount from replaySystem instead
		// of a live step, for up to twice its size in frames. Any touch, navigateStart or button O
		// on either pad skips the rest.
		if (replayState && replayStartTime < Time.realtimeSinceStartup && replayCount < 2*replaySystem.size()) {
			touchCount = Input.touchCount;
			if (touchCount > 0 || navigateStart() || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1)) {
				replayStartTime = 0;
				replayState = false;
				replayCount = 0;
				release (true);
				
				//camera to replay player
				currentReplayCam.camera.enabled = false; 
				
				currentReplayCam = null;
				cameraStart =false;
				mobileIntegration.showAd();
				
				return;
			}
			setPuppetsFrame( replaySystem.getFrame(replayCount), replaySystem.getAnimState(replayCount));
			replayCount++;
			release (true);
			return;
		} else if (replayState && replayStartTime < Time.realtimeSinceStartup) {
			replayStartTime = 0;
			replayCount = 0;
			//camera to replay player
			if(currentReplayCam != null)
				currentReplayCam.camera.enabled = false; 
			
			currentReplayCam = null;
			cameraStart =false;
			
			replayState = false;
			mobileIntegration.showAd();
		}
		
		// A pause is requested by Escape, joystick button 3, or navigateStart. With the isMOGA pad
		// type in CustomInputManager it comes instead from its S button or a showing alert. All of
		// these share the one-second debounce on pauseTime.
		if (!GlobalData.pauseState) {
			if (Input.GetKey(KeyCode.Escape)
			    || Input.GetKey(KeyCode.JoystickButton3) || 
			    !CustomInputManager.isMOGA && navigateStart()  || CustomInputManager.isMOGA && 
			    (CustomInputManager.GetButton("S", 0)|| CustomInputManager.alert_showing)) { 
		
                if(Time.time - pauseTime >1){
				    pauseTime = Time.time;
					GlobalData.pauseState = true;
				}
			}
		}
		
 		// Online matches step at most once per 0.025 s of real time, so at most 40 steps a second;
 		// extra frames return before any input is sent.
 		if(GlobalData.ONLINE_GAME==1){
 			if(currentTime + 0.025f > Time.realtimeSinceStartup){
 				return;
 			}
 			currentTime = Time.realtimeSinceStartup;
 		}
 			
    	frames++;
    	double timeNow = Time.realtimeSinceStartup;
    	if (timeNow >= lastInterval + updateInterval) {
    	     fps = frames;
    	     frames = 0;
    	     lastInterval = timeNow;
    	}
    	
		// KIDS control sends no direction. A shot is any touch on the right half of the screen, or
		// button O on pad 0.
		if (GlobalData.Control == "KIDS") {
			inputX = 0;
			inputY = 0;
			touchCount = Input.touchCount;
			shot = false;
			for (int i=0; i<touchCount && !shot; i++) {
				Touch touch = Input.GetTouch(i);	
				Vector2 screenPosition = touch.position;
				if ( screenPosition.x> Screen.width/2) {
					shot = true;
				}
			}
			shot = shot || CustomInputManager.GetButton("O",0);

		} else {
    		// For team 1's controller, touch takes the direction from the on-screen joystick with
    		// y flipped and shoots on a right-half touch; pad1 and pad2 read CustomInputManager
    		// pads 0 and 1. Any other value resends the inputs left over from the previous frame.
    		if(GlobalData.controller_team1.Equals("touch")){
				touchCount = Input.touchCount;
				shot = false;
				for(int i=0; i<touchCount && !shot; i++){
					Touch touch=Input.GetTouch(i);	
					Vector2 screenPosition = touch.position;
					if(screenPosition.x>Screen.width/2){
						shot = true;
					}
				}
				inputX = joystick.position.x;
				inputY = -joystick.position.y;
			}else if(GlobalData.controller_team1.Equals("pad1")){
				inputX = CustomInputManager.GetAxis("X",0);
				inputY = CustomInputManager.GetAxis("Y",0);
				shot = CustomInputManager.GetButton("O",0);
			}else if(GlobalData.controller_team1.Equals("pad2")){
				inputX = CustomInputManager.GetAxis("X",1);
				inputY = CustomInputManager.GetAxis("Y",1);
				shot = CustomInputManager.GetButton("O",1);
			}
		}
		setInputs(inputX, inputY, shot);

    		
		// The second player uses the same mapping through setInputsPlayer2; with any other
		// controller_team2 value nothing is sent.
		if(GlobalData.controller_team2.Equals("touch")){
			touchCount = Input.touchCount;
			shot2 = false;
			for(int i=0; i<touchCount && !shot2; i++){
				Touch touch=Input.GetTouch(i);	
				if(touch.position.x>Screen.width/2){
					shot2 = true;
				}
			}
			setInputsPlayer2(joystick.position.x, -joystick.position.y, shot2);
		}else if(GlobalData.controller_team2.Equals("pad1")){
			shot2 = CustomInputManager.GetButton("O",0);
			setInputsPlayer2(CustomInputManager.GetAxis("X",0), CustomInputManager.GetAxis("Y",0), shot2);
		}else if(GlobalData.controller_team2.Equals("pad2")){
			shot2 = CustomInputManager.GetButton("O",1);
			setInputsPlayer2(CustomInputManager.GetAxis("X",1), CustomInputManager.GetAxis("Y",1), shot2);

		}
		
		// The keepers' hand positions and collision flags are sent to the native side, then the
		// flags are cleared so each collision is reported only once.
		setKeepersHandPosition(keeper0Hands.position.x, keeper0Hands.position.y, keeper0Hands.position.z, keeper1Hands.position.x, keeper1Hands.position.y, keeper1Hands.position.z,GlobalData.keeperCollisionTeam1, GlobalData.keeperCollisionTeam2);
		
		GlobalData.keeperCollisionTeam1 = false;
    	GlobalData.keeperCollisionTeam2 = false;
		
		// updateState advances the native match; the arrays are then read back from the online or
		// offline source.
		updateState();
		if (GlobalData.ONLINE_GAME==1) {
			result = getOnlineState(positionsAndDirections, states);
   		} else {
   			result = getState(positionsAndDirections, states);
   		}
		setPuppetsFrame(positionsAndDirections, states);

		
		processState(result);
		GlobalData.forceBall = getForceStatus();
		
		audioController.playCollision(collisionType());

		// The first frame creates the recorder; each later frame is passed to setFrame.
		if (replaySystem == null) {
			replaySystem = new Replay(positionsAndDirections, states);
		} else {
			replaySystem.setFrame(positionsAndDirections, states); 
		}
	}

	//Process state gestiona l'estat del controlador de partit. Ens serveix per iniciar la replay amb dades de variables, controlar el sonido segons l'estat i també
	//controla el moment del gol.
	private void processState(int state) {
		// Acts only when the code changes, so a state lasting many frames whistles once. For
		// example, GOAL, GOAL, GOAL runs the goal case once; PLAYING followed by GOAL runs it
		// again.
		if ( previousState == state) {
			return;
		}
		previousState = state;
		
		switch(state) {
		case GAME_GOAL:
			audioController.playAnimation(AudioController.WHISTLE);
			audioController.playAnimation(AudioController.GOAL);
			goal.renderer.enabled = true;
			goal.animation.Stop();
			goal.animation.Play();
			// The banner stays until 1.2 s from now; the replay starts 3 s from now unless one is
			// already pending.
			goalTime = Time.realtimeSinceStartup + 1.2f;
			if ( replayStartTime == 0 ) {	//starts replay
				replayState = true;
				replayStartTime = Time.realtimeSinceStartup + 3f; // quant es feia la repetició
				
			}
			break;
		case GAME_GOALKICK:
		case GAME_CORNER:
		case GAME_THROWIN:
			audioController.playAnimation(AudioController.WHISTLE);
			break;
		case GAME_FAULT:
			audioController.playAnimation(AudioController.BUUUH);
			audioController.playAnimation(AudioController.WHISTLE);
			break;
		// Half time and full time both set current_half to 1.
		case GAME_END:
		case GAME_HALFTIME:
			current_half = 1;
			audioController.playAnimation(AudioController.WHISTLE3);
 			break;
		}
	}
	

	/// <summary>
	/// Copies one frame onto the scene. Each figure is placed at its x, z at fixed height 0.5,
	/// turned to face its look-at point, and given its state code, in the array order described at
	/// the fields. Update passes either the live native arrays or a replay frame.
	/// </summary>
	private void setPuppetsFrame(float[] positionsAndDirections, int[] states) {
		int inc = 0;
        auxV3.y = 0.5f;
		for(int i=0; i<10; i++)	{
			auxV3.x = positionsAndDirections[inc];
			auxV3.z = positionsAndDirections[inc+1];
	 		team0Richard[i].transform.position = auxV3;
			auxV3.x = positionsAndDirections[inc+2];
			auxV3.z = positionsAndDirections[inc+3];
			team0Richard[i].transform.LookAt(auxV3);
			team0Script[i].setState(states[i]);
			inc = inc + 4;
		}
		
		auxV3.x = positionsAndDirections[inc];
		auxV3.z = positionsAndDirections[inc+1];
		keeper0Richard[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[inc+2];
		auxV3.z = positionsAndDirections[inc+3];
		keeper0Richard[0].transform.LookAt(auxV3);
		keeper0Script[0].setStateKeeper(states[10]);
		inc = inc + 4;
		
		for(int i = 0; i < 10; i++)	{
			auxV3.x = positionsAndDirections[inc];
			auxV3.z = positionsAndDirections[inc+1];
			team1Richard[i].transform.position = auxV3;
			auxV3.x = positionsAndDirections[inc+2];
			auxV3.z = positionsAndDirections[inc+3];
			team1Richard[i].transform.LookAt(auxV3);
			team1Script[i].setState(states[i+11]);
			inc = inc + 4;
		}
		
		auxV3.x = positionsAndDirections[inc];
		auxV3.z = positionsAndDirections[inc+1];
		keeper1Richard[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[inc+2];
		auxV3.z = positionsAndDirections[inc+3];
		keeper1Richard[0].transform.LookAt(auxV3);
		keeper1Script[0].setStateKeeper(states[21]);
		inc = inc + 4;
		
		
		for(int i = 0; i < 3; i++)	{
			auxV3.x = positionsAndDirections[inc];
			auxV3.z = positionsAndDirections[inc+1];
			refereesRichard[i].transform.position = auxV3;
			auxV3.x = positionsAndDirections[inc+2];
			auxV3.z = positionsAndDirections[inc+3];
			refereesRichard[i].transform.LookAt(auxV3);
			refereesScript[i].setStateReferee(states[22+i]);
			inc = inc + 4;
		}
		
		// The ball's y gets 4 added. rotateBall must run before the ball is moved, because it
		// measures the step from the old position to auxV3.
		auxV3.x = positionsAndDirections[inc];
		auxV3.y = positionsAndDirections[inc+1]+4;
		auxV3.z = positionsAndDirections[inc+2];
		if ( ball.transform.position != auxV3 )
			rotateBall();

		// The shadow shrinks with height: y/200, capped at 1, drives a lerp from 0.2 to 0.03. So y
		// = 104 gives 0.52 and a scale of about 0.112.
		float factor = (auxV3.y / 200);
		if (factor > 1) factor = 1;
		factor = Mathf.Lerp(.2f,.03f, factor);
		diffV3.x = factor;
		diffV3.y = factor;
		diffV3.z = 1;
		shadowBall.transform.localScale = diffV3; 

		// The shadow is then placed under the ball at y 0.5.
		ball.transform.position = auxV3;
		auxV3.y = 0.5f;
		shadowBall.transform.position = auxV3;
		
		// Arrows are placed at y 2.5 from indices 103 to 110 and turned toward their second point
		// only when it differs from the first, so LookAt never receives the arrow's own position.
		auxV3.x = positionsAndDirections[103];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[104];
		arrows[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[105];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[106];
		if ( auxV3 != arrows[0].transform.position )	
			arrows[0].transform.LookAt(auxV3);
		
		auxV3.x = positionsAndDirections[107];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[108];
		arrows[1].transform.position = auxV3;
		auxV3.x = positionsAndDirections[109];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[110];
		if ( auxV3 != arrows[1].transform.position )	
			arrows[1].transform.LookAt(auxV3);
	}
		
	/// <summary>
	/// The ball's speed and spin come from the step between its current position and auxV3.
	/// Distance over Time.deltaTime goes to GlobalData.ballVelocity. The 'ball' child turns
	/// distance times 18 / 6 degrees about x, so a 2-unit step turns 6 degrees. With a zero
	/// deltaTime nothing changes. The root then faces the new position, and the child shadow's
	/// world rotation is reset to 90 degrees about x.
	/// </summary>
	private void rotateBall() {
		diffV3 = ball.transform.position - auxV3;
		float ballMove = diffV3.magnitude;
		
		if ( Time.deltaTime <= 0 ) return;
		GlobalData.ballVelocity = ballMove / Time.deltaTime;

		ballMove = ballMove * 18f;
		ball.transform.Find("ball").Rotate(ballMove / 6 , 0,0);

		ball.transform.LookAt(auxV3);
		shadowBall.transform.rotation = Quaternion.Euler(90,0,0);
	}
	/// <summary>
	/// True on Escape pressed this frame, on button S on pad 0, or on button A on either pad; it is
	/// used for pausing, resuming and skipping a replay.
	/// </summary>
	public bool navigateStart() {
		return Input.GetKeyDown(KeyCode.Escape) || CustomInputManager.GetButton("S",0)|| CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1);
	}

	
}
