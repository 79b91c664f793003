/*
 * Keeps static state that scenes share: match settings, the penalty shootout record, store links
 * and the current tournament. EndMatch reads the last match's goals and penalty winner from here,
 * writes them into the current tournament, moves it to its next round or phase, saves it and loads
 * the next scene. updatePenaltyStatus records each kick into two five-slot arrays, and
 * checkPenaltyResult reads those arrays to decide whether a side has already won.
 */
using System;
using UnityEngine;

public class GlobalData : MonoBehaviour {
	public static int ONLINE_GAME;
	public static Eurocup currenteurocup;

	/** KEEPER DECISIONS, AS AnimationController's KEEPER_* ids */
	public static class typesKeeper {
		/// <summary>
		/// keeperDecision starts at -1, the same value as this constant, which marks that no jump
		/// has been chosen yet.
		/// </summary>
		public const int noneSelected = -1;
		public const int leftJump = 6;		// KEEPER_JUMPING_LEFT
		public const int rightJump = 5;		// KEEPER_JUMPING_RIGHT
		public const int centralJump = 4;	// KEEPER_JUMPING
		public const int runForwards = 2;	// KEEPER_RUNNING
	}

	public static class typesAnimKeeper {
		public const int keeperIdle = 0;		// KEEPER_STOPPED
		public const int keeperRun = 2;			// KEEPER_RUNNING
		public const int keeperWin = 11;		// KEEPER_CELEBRATION
		public const int keeperLosePenalty = 12;	// KEEPER_SORROW
	}

	/**FLAG FOR KNOW THE CURRENT VERSION*/
	public static bool isLite = true;
	/// <summary>
	/// Store-build flags that getUrlFull and getUrlCurrent check in a fixed order; isChinos also
	/// forces the cn table in LocaleManager.loadCurrentLocale.
	/// </summary>
	public static bool isAmazon = false;
	public static bool isOUYA = false;
	public static bool isChinos = false;


	/**URLS STORE*/
	#region URLS
	public static string url_android_full = "market://details?id=com.melrotia.strikersoccerolympic";
	public static string url_android_lite = "market://details?id=com.melrotia.strikersoccerolympic";
	
	// IPHONE
	public static string url_iphone_full = "http://itunes.apple.com/us/app/striker-soccer-euro-2012/id000000001?l=es&ls=1&mt=8";
	public static string url_iphone_lite = "http://itunes.apple.com/us/app/striker-soccer-euro-2012-lite/id000000002?l=es&ls=1&mt=8";

	// AMAZON
	public static string amazon_url_full = "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccerolympic";
	public static string amazon_url_lite = "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccerolympic";

	//OUYA
	public static string ouya_url_full = "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccereuro";

	#endregion
	/// <summary>
	/// goToInterstital fills these two fields before it loads the interstitial scene in lite
	/// builds.
	/// </summary>
	public static string nextScene = "main_menu";
	public static string interstitialMsg = string.Empty; 
	/** IP SRTING **/
	public static string IP_String = string.Empty; 
	public static int forceBall = 0;
	public static int cameraType = 1; // 0-Secundaria 1-Primaria 2-Secundaria Far
	public static float ballVelocity = 0;
	public static bool pauseState = false;
	public static bool endGameState = false;

	public static bool penaltyShoot = false;		// Flag to know when was a penalty shoot
	public static bool keeperControlled = false;	// Flag to know if the keeper is controlled
	public static int keeperDecision = -1;			// Defines which side the keeper is going to shoot
	public static Vector3 penaltyForce = Vector3.zero;		// Stores the shoot force
	public static bool penaltyGoal = false;			// Flag to know if the penalty was GOAL
	public static bool penaltyOut = false;			// Flag to know if the ball went towards side adds
	public static bool keeperCollision = false;		// Flag to know when the keeper touches the ball

	public static int numerOfPlayers = 1; 			// Defines how many players there are connected

	/// <summary>
	/// Kick slots for each side: 0 means not taken yet, 1 means scored and -1 means missed. Slots
	/// fill from left to right, and penaltyRonda counts how many times the five slots have been
	/// restarted.
	/// </summary>
	public static int[] team0PenaltyResult = new int[5];
	public static int[] team1PenaltyResult = new int[5];
	public static int penaltyRonda = 0;

	public static bool keeperCollisionTeam1 = false;		// Flag to know when the keeper of team1 touches the ball
	public static bool keeperCollisionTeam2 = false;		// Flag to know when the keeper of team2 touches the ball

	public static int currentTeam = 0;

	public static Team team1 = new Team(1, "Uruguay", "uruguay", 99, "uruguay", 1, "343", 75, 302, true);
	public static Team team2 = new Team(2, "Brazil", "brasil", 99, "brasil", 1, "343", 10, 200, true);
	public static string TacticTeam0 = "newTactics/451";
	public static string TacticTeam1 = "newTactics/451";

	/// <summary>
	/// In tournament matches goals_1 is the score of currenteurocup.equipo. EndMatch swaps the two
	/// values when that team is equipo2 of the match.
	/// </summary>
	public static int goals_1 = 0;
	public static int goals_2 = 0;
	public static int penalty_winner = 0;
	public static string Difficult = "EASY";
	public static string Control = "NORMAL";
	public static int DurationMinutes = 5;
	public static bool competition_random = false;

	/// <summary>
	/// EndMatch branches on this: friendly or penalties, tournament match, and then group stage or
	/// knockout by fase.
	/// </summary>
	public static GameState state = GameState.Main;
	
	public static Tactic[] tactics = null;
	public static Team[] teams = null;
	public static bool is_eurocup = false;

	public static string controller_team1 = string.Empty;
	public static string controller_team2 = string.Empty;

	/// <summary>
	/// Unlocks the full version when the stored VersionComplete string passes EncDec.isChainCorrect
	/// for this device's identifier. GlobalPayments writes that string after a purchase, using the
	/// same arguments.
	/// </summary>
	public static void checkVersionComplete(){
		if (EncDec.isChainCorrect(PlayerPrefs.GetString("VersionComplete"), "completeVersion", "SECRET_SALT", SystemInfo.deviceUniqueIdentifier))
		{
			mobileIntegration.isLite = false;
			isLite = false;
			
		}
	}

	/// <summary>
	/// The first store flag that is set wins, checked in this order; when none is set, the Android
	/// link is returned.
	/// </summary>
	public static string getUrlFull(){
		if (isAmazon)
			return amazon_url_full;
		if (isOUYA)
			return ouya_url_full;
		else
			return url_android_full;
	}

	/// <summary>
	/// In lite builds that have isOUYA set, both branches return ouya_url_full.
	/// </summary>
	public static string getUrlCurrent(){
		if (isLite) {
			if (isAmazon)
				return amazon_url_lite;
			if (isOUYA)
				return ouya_url_full;
			else
				return url_android_lite;
		} else
			return getUrlFull ();
	}

	/// <summary>
	/// Always opens the full-version link, whatever isLite is.
	/// </summary>
	public static void goToAppStore (){		
		Application.OpenURL(getUrlFull());
	}

	/// <summary>
	/// Lite builds go through the interstitial scene and keep the target in nextScene. Full builds
	/// load the target scene at once, and msg is ignored.
	/// </summary>
	public static void goToInterstital (string next, string msg){
		if (isLite) {
			interstitialMsg = msg;
			nextScene = next;
			Application.LoadLevel ("interstitial");
		} else {
			Application.LoadLevel (next);
		}
	}

	/// <summary>
	/// Gives both sides empty slots and sets the round counter to zero, ready for a new shootout.
	/// </summary>
	public static void resetPenaltyStats(){
		team0PenaltyResult = new int[5];
		team1PenaltyResult = new int[5];
		penaltyRonda = 0;		
	}

	/// <summary>
	/// Finds the first empty slot of the kicking side (0, or any other id for side 1) and writes 1
	/// if penaltyGoal is set, else -1. For example, side 0 with [1,-1,0,0,0] and a goal becomes
	/// [1,-1,1,0,0].
	/// </summary>
	public static void updatePenaltyStatus(int idTeam){
		int i = 0;
		bool finded = false;
		if (idTeam == 0) {
			while (i!=5 && !finded){
				if (team0PenaltyResult[i] == 0)
					finded = true;
				else
					i++;
			}
			// Side 0 has filled all five slots, so both arrays are cleared before its kick and the
			// round counter goes up. Its kick then goes into slot 0.
			if (i == 5){
				i=0;
				team0PenaltyResult = new int[5];
				team1PenaltyResult = new int[5];
				penaltyRonda++;
			}
			if (penaltyGoal)
				team0PenaltyResult[i] = 1;
			else
				team0PenaltyResult[i] = -1;
		}
		else { 
			while (i!=5 && !finded){
				if (team1PenaltyResult[i] == 0)
					finded = true;
				else
					i++;
			}
			// For side 1, a full array only raises the round counter, and the kick overwrites slot
			// 0 without clearing anything.
			if (i == 5){
				i=0;
				penaltyRonda++;
			}			
			if (penaltyGoal)
				team1PenaltyResult[i] = 1;
			else
				team1PenaltyResult[i] = -1;			
		}
	}	

	/// <summary>
	/// Returns 0 or 1 once a side has won, otherwise -1. It walks the slot pairs and keeps running
	/// totals, stopping at the first empty slot to compare them with the kicks still left. Trace
	/// with penaltyRonda 0, side 0 [1,1,1,0,0] and side 1 [-1,-1,-1,0,0]: at i=3 the totals are
	/// t0=3 and t1=0, and 3 &gt; 0+5-3 = 2, so the result is 0.
	/// </summary>
	public static int checkPenaltyResult(){
		/**RESULT
		 * 
		 * -1 none
		 * 0 isTeam0
		 * 1 isTeam1 
		 *
		 * */ 
		int t0 = 0;
		int t1 = 0;

		for (int i=0;i<5;i++){
			
			t0+= team0PenaltyResult[i] == 1 ? 1:0;
			t1+= team1PenaltyResult[i] == 1 ? 1:0;
			
			// Side 0 has not taken kick i, so each side still has 5-i kicks left. A side wins only
			// if its lead is more than all of the other side's remaining kicks.
			if (team0PenaltyResult[i] == 0 && penaltyRonda == 0){
				if (t0 > (t1+5-i))
					return 0;
				else if (t1 > (t0+5-i))
					return 1;
				else
					return -1;	
			} else if (team0PenaltyResult[i] == 0 && penaltyRonda > 0){
				// In later rounds, a lead at the start of a new pair decides the shootout; equal
				// totals fall through to the checks below.
				if (t0 > t1)
					return 0;
				else if ( t1 > t0)
					return 1;
			}
			
			// Both sides have taken their fifth kick, so the higher total wins and a tie returns
			// -1.
			if (i == 4 && team1PenaltyResult[i] != 0){
				if (t0 > t1)
					return 0;
				else if ( t1 > t0)
					return 1;
				else 
					return -1;			
			}
			
			// Side 0 has already kicked at i and t0 includes that kick, so side 1 has 5-i kicks
			// left and side 0 has 4-i. For example, with i=3, t0=3 and t1=1: 3 > 1+2 is false and
			// 1 > 3+1 is false, so the result is -1.
			if (team1PenaltyResult[i] == 0 && penaltyRonda == 0){
				if (t0 > (t1+5-i))
					return 0;
				else if (t1 > (t0+4-i))
					return 1;
				else
					return -1;					
			} else if (team1PenaltyResult[i] == 0)
				return -1;
		}
		
		return -1;
	}


	/// <summary>
	/// Reloads teams from XMLParser so that simulated matches can read each team's level. Friendly
	/// and penalty games simply return to the main menu.
	/// </summary>
	public static void EndMatch(){
		teams = XMLParser.loadTeams ();
		if (state == GameState.FriendlyMatch || state == GameState.Penalties){
			goToInterstital("main_menu", string.Empty);
		}
		else if (state == GameState.EurocupMatch) {
			if (currenteurocup.fase == 1){					
				// Group stage: for every group, plays the current round. The player's match takes
				// the stored goals, and every other match is simulated from the two teams' levels.
				foreach(Grupo grupo in currenteurocup.fases[0].grupos)
				{
					// jornada is counted from 1, so round 1 is at index 0 of jornadas.
					foreach(Partido partido in grupo.jornadas[currenteurocup.jornada-1].partidos)
					{
						if (partido.equipo1 == currenteurocup.equipo){
							partido.goles1 = goals_1;
							partido.goles2 = goals_2;
							partido.ganador_penaltis = penalty_winner;
							partido.jugado = 1;
						}else if (partido.equipo2 == currenteurocup.equipo){
							partido.goles2 = goals_1;
							partido.goles1 = goals_2;
							partido.ganador_penaltis = penalty_winner;
							partido.jugado = 1;	
						}else
							partido.playRandomMatch(teams[partido.equipo1].level, teams[partido.equipo2].level);
						// Every match of the round, the player's included, is added to its group's
						// table, and the group is sorted once the round is done.
						grupo.procesarResultadoPartido(partido);
					}
					grupo.SortTeams();
				}
				
				// After round 3 the quarter-finals pair the first entry of each sorted group with
				// the second entry of its neighbour: groups 0 and 1 cross, and groups 2 and 3
				// cross.
				if (currenteurocup.jornada < 3)
					currenteurocup.jornada ++;
				else{
					currenteurocup.fase++;
					currenteurocup.fases[1].partidos[0].equipo1 = currenteurocup.fases[0].grupos[0].equipos[0].id;
					currenteurocup.fases[1].partidos[0].equipo2 = currenteurocup.fases[0].grupos[1].equipos[1].id;
					
					currenteurocup.fases[1].partidos[1].equipo1 = currenteurocup.fases[0].grupos[1].equipos[0].id;
					currenteurocup.fases[1].partidos[1].equipo2 = currenteurocup.fases[0].grupos[0].equipos[1].id;
					
					currenteurocup.fases[1].partidos[2].equipo1 = currenteurocup.fases[0].grupos[2].equipos[0].id;
					currenteurocup.fases[1].partidos[2].equipo2 = currenteurocup.fases[0].grupos[3].equipos[1].id;
					
					currenteurocup.fases[1].partidos[3].equipo1 = currenteurocup.fases[0].grupos[3].equipos[0].id;
					currenteurocup.fases[1].partidos[3].equipo2 = currenteurocup.fases[0].grupos[2].equipos[1].id;
				}
				
				currenteurocup.save();
				goToInterstital("group_games", string.Empty);
				state = GameState.EurocupGroupGames;
					
			}
			else {
				// Knockout: goes through the current phase's matches, where fase is counted from 1
				// and fases from 0.
				foreach(Partido partido in currenteurocup.fases[currenteurocup.fase-1].partidos)
				{
					System.Random rnd = new System.Random();
					if (partido.equipo1 == currenteurocup.equipo){
						partido.goles1 = goals_1;
						partido.goles2 = goals_2;
						// A draw with no penalty winner yet loads the penalty scene and returns
						// before anything is saved or the phase advances.
						if (goals_1 == goals_2 && penalty_winner == 0){	
							Application.LoadLevel("PenaltiesLevel");
							return;
						}
						partido.ganador_penaltis = penalty_winner;
						partido.jugado = 1;
					}else if (partido.equipo2 == currenteurocup.equipo){
						partido.goles2 = goals_1;
						partido.goles1 = goals_2;
						if (goals_1 == goals_2 && penalty_winner == 0){	
							Application.LoadLevel("PenaltiesLevel");
							return;
						}
						// penalty_winner is 1 or 2 from the player's side; 3 minus it swaps them
						// when the player is equipo2, so 1 becomes 2.
						partido.ganador_penaltis = 3 - penalty_winner;
						partido.jugado = 1;	
					}else if (partido.jugado == 0)
						partido.playRandomMatch(teams[partido.equipo1].level, teams[partido.equipo2].level);			
					
				}

				// Quarter-final winners fill the two semi-finals (0 against 1, 2 against 3).
				// Semi-final winners meet in match 0 of the last phase and the losers in match 1.
				if (currenteurocup.fase == 2)
				{
					currenteurocup.fases[2].partidos[0].equipo1 = currenteurocup.fases[1].partidos[0].getGanador();
					currenteurocup.fases[2].partidos[0].equipo2 = currenteurocup.fases[1].partidos[1].getGanador();
					
					currenteurocup.fases[2].partidos[1].equipo1 = currenteurocup.fases[1].partidos[2].getGanador();
					currenteurocup.fases[2].partidos[1].equipo2 = currenteurocup.fases[1].partidos[3].getGanador();
				}
				else if (currenteurocup.fase == 3)
				{
					currenteurocup.fases[3].partidos[0].equipo1 = currenteurocup.fases[2].partidos[0].getGanador();
					currenteurocup.fases[3].partidos[0].equipo2 = currenteurocup.fases[2].partidos[1].getGanador();
					
					currenteurocup.fases[3].partidos[1].equipo1 = currenteurocup.fases[2].partidos[0].getPerdedor();
					currenteurocup.fases[3].partidos[1].equipo2 = currenteurocup.fases[2].partidos[1].getPerdedor();						
				}
				// After the final, fase becomes 5, which fase_names labels as Finished.
				currenteurocup.fase++;

				currenteurocup.save();
				goToInterstital("finals_games", string.Empty);
				state = GameState.EurocupFinalsGames;
				
			}	
		}		
	}

	/// <summary>
	/// Any other value leaves the previous setting unchanged.
	/// </summary>
	public static void setDifficult(int dif){
		switch(dif){
			case 0: Difficult = "EASY"; break;
			case 1: Difficult = "MEDIUM"; break;
			case 2: Difficult = "HARD"; break;
		}	
		
	}

	/// <summary>
	/// Maps a menu index to minutes, for example 2 gives 10; any other value keeps the current
	/// duration.
	/// </summary>
	public static void setDuration(int dur){
		switch(dur){
			case 0: DurationMinutes = 3; break;
			case 1: DurationMinutes = 5; break;
			case 2: DurationMinutes = 10; break;
			case 3: DurationMinutes = 15; break;
		}
		
	}

	public static void setCompetitionRandom (bool rnd){
		competition_random = rnd;
	}

	
}
