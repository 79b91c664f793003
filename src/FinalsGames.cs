/*
 * Draws the knockout bracket of the current competition and starts the user's next match from it.
 * CustomGUI lays out fixed boxes and passes each match of phases 1 to 3 to showPartido, which
 * draws both teams with flags and scores, places medals in phase 3 and remembers an unplayed match
 * of the user's team in currentPartido. The next button then sets up GlobalData for that match and
 * opens tactic selection, ends the round when the user has no such match, or, from phase 5 on,
 * leaves for a win screen or the main menu depending on whether the user's team finished in a
 * medal place.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FinalsGames : DefaultGUI
{
	public GUIObject bg;
	public GUIObject boxq1, boxq2, boxq3, boxq4, boxs1, boxs2, boxf, boxf2, oro, plata, bronce;
	public Team[] teams;
	public Rect titq, tits, titf, rq, rs, rf;
	public GUIObject[] guiteamsgames;
	private float shrink;
	private Partido currentPartido;
	
	public FinalsGames ()
	{
		shrink = 45;
	}
		
	public override void CustomStart ()
	{	
		// Cleared only when the scene starts; showPartido sets it while drawing and it keeps the
		// last value found across frames.
		currentPartido = null;
		int i;
		teams = XMLParser.loadTeams();
		
		bg = new GUIObject ("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0,0, null);
		boxq1 = new GUIObject ("newGUI/pastilla_qualifying01", TextAnchor.MiddleCenter,-250, -150, null);
		boxq2 = new GUIObject ("newGUI/pastilla_qualifying02", TextAnchor.MiddleCenter,-250, -40, null);
		boxq3 = new GUIObject ("newGUI/pastilla_qualifying02", TextAnchor.MiddleCenter,-250, 100, null);
		boxq4 = new GUIObject ("newGUI/pastilla_qualifying02", TextAnchor.MiddleCenter,-250, 190, null);
		boxs1 = new GUIObject ("newGUI/pastilla_qualifying01", TextAnchor.MiddleCenter,70, -150, null);
		boxs2 = new GUIObject ("newGUI/pastilla_qualifying02", TextAnchor.MiddleCenter,70, 190, null);
		boxf = new GUIObject ("newGUI/pastilla_qualifying01", TextAnchor.MiddleCenter,220, -10, null);
		boxf2 = new GUIObject ("newGUI/pastilla_qualifying02", TextAnchor.MiddleCenter,220, 100, null);
		
		oro = new GUIObject ("newGUI/oro", TextAnchor.MiddleCenter,0,0,null);
		plata = new GUIObject ("newGUI/plata", TextAnchor.MiddleCenter,0,0,null);
		bronce = new GUIObject ("newGUI/bronce", TextAnchor.MiddleCenter,0,0,null);

		titq = new Rect (boxq1.rect.xMin + 20 * xp, boxq1.rect.yMin + 1 * yp, 310*xp,40*yp);
		tits = new Rect (boxs1.rect.xMin + 20 * xp, boxs1.rect.yMin + 1 * yp, 310*xp,40*yp);
		titf = new Rect (boxf.rect.xMin + 20 * xp, boxf.rect.yMin + 1 * yp, 310*xp,40*yp);
		rq = new Rect (boxq1.rect.xMin + 60 * xp, boxq1.rect.yMin + 48 * yp, 310*xp,40*yp);		
		
		guiteamsgames = new GUIObject[teams.Length];
		for (i=0;i<teams.Length;i++) guiteamsgames[i] = new GUIObject ("newGUI/banderes/" + teams[i].flag, TextAnchor.UpperLeft, 0, 0, null);

		title = "Qualifying games";
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";		
		buttons.Add(botPrev);
		buttons.Add(botNext);		
		
	}

	public override void startAnimUpdate (float size)
	{
		bg.animAlpha (size);
		boxq1.animAlpha (size);
		boxq2.animAlpha (size);
		boxq3.animAlpha (size);
		boxq4.animAlpha (size);
		boxs1.animAlpha (size);
		boxs2.animAlpha (size);
		boxf.animAlpha (size);
		botPrev.animAppearLeft (size);
		botPrev.animAlpha (size);
		botNext.animAppearRight (size);
		botNext.animAlpha (size);
	}

	public override void CustomUpdate ()
	{
		
	}

	public override void showPartido (Partido p, Rect r, float extra, int fase, int pos)
	{
		// Both team indices being 0 is treated as an empty pairing, and nothing is drawn for it.
		if ((p.equipo1==0)&&(p.equipo2==0)) return;
		// Matches are drawn in bracket order, so the stored match is the last unplayed match of
		// the user's team in that order.
		if (p.jugado!=1)
		if ((p.equipo1==GlobalData.currenteurocup.equipo)||(p.equipo2==GlobalData.currenteurocup.equipo))
			currentPartido = p;
		int ganador;
		// r2 is the first team's row: 60 units in from the box's left edge, extra below its top
		// and 40 high; the score column starts 275 units in, and the second team's row is 40
		// lower.
		Rect r2 = new Rect (r.xMin + 60* xp,r.yMin + extra,r.width,40*yp);
		// With shrink 45 the flag is drawn 35 units left of the box edge and 45 units above the
		// row.
		guiteamsgames[p.equipo1].moveToTop(r.xMin - (shrink-10)* xp, r2.yMin - shrink* yp);
		guiteamsgames[p.equipo1].drawShrink(shrink);
		// The user's team is written in white, every other team in black.
		GUI.Label(r2, teams[p.equipo1].name, (GlobalData.currenteurocup.equipo!=p.equipo1 ? "leftlabelblack" : "leftlabelwhite"));
		r2.xMin = r.xMin + 275 * xp;
		GUI.Label(r2,""+(p.jugado==1 ? ""+p.goles1: "-") , (GlobalData.currenteurocup.equipo!=p.equipo1 ? "leftlabelblack" : "leftlabelwhite"));
		ganador = p.getGanador();
		// Each else binds to the nearest open if: in phase 3 after the match is played, position 1
		// gives gold to the winner and silver to the other team, and position 2 gives bronze to
		// its winner only.
		if ((fase==3)&&(p.jugado==1))
		if (pos == 1) if (ganador == p.equipo1)
		 {
			oro.rect.x = r2.x -40*xp; oro.rect.y = r2.y -1*yp; oro.draw();			
		}
		else
		{
			plata.rect.x = r2.x -40*xp; plata.rect.y = r2.y -1*yp; plata.draw();	
		}
		else
		if ((pos == 2) && (ganador == p.equipo1))
		{
			bronce.rect.x = r2.x -40*xp; bronce.rect.y = r2.y -1*yp; bronce.draw();	
		}
		r2.xMin = r.xMin + 60* xp;
		r2.xMax = r.xMax;
		r2.yMin = r2.yMin + 40*yp;
		r2.yMax = r2.yMax + 40*yp;
		guiteamsgames[p.equipo2].moveToTop(r.xMin - (shrink-10)* xp, r2.yMin - shrink* yp);
		guiteamsgames[p.equipo2].drawShrink(shrink);
		GUI.Label(r2, teams[p.equipo2].name, (GlobalData.currenteurocup.equipo!=p.equipo2 ? "leftlabelblack" : "leftlabelwhite"));
		r2.xMin = r.xMin + 275 * xp;
		GUI.Label(r2,""+(p.jugado==1 ? ""+p.goles2: "-") , (GlobalData.currenteurocup.equipo!=p.equipo2 ? "leftlabelblack" : "leftlabelwhite"));
		if ((fase==3)&&(p.jugado==1))
		if (pos == 1) if (ganador == p.equipo2) 
		{
			oro.rect.x = r2.x -40*xp; oro.rect.y = r2.y -1*yp; oro.draw();	
		}
		else
		{
			plata.rect.x = r2.x -40*xp; plata.rect.y = r2.y -1*yp; plata.draw();				
		}
		else
		if ((pos == 2) && (ganador == p.equipo2))
		{
			bronce.rect.x = r2.x -40*xp; bronce.rect.y = r2.y -1*yp; bronce.draw();				
		}
	}
	
	public override void CustomGUI()
	{	
		bg.draw();
		boxq1.draw ();
		boxq2.draw ();
		boxq3.draw ();
		boxq4.draw ();
		boxs1.draw ();
		boxs2.draw ();
		boxf.draw ();
		boxf2.draw ();
		GUI.Label (titq, Eurocup.fase_names[2], "leftlabelwhite");
		GUI.Label (tits, Eurocup.fase_names[3], "leftlabelwhite");
		GUI.Label (titf, Eurocup.fase_names[4], "leftlabelwhite");			
		// Boxes with a title band (q1, s1, f) get an extra 42 so their rows start below the title,
		// the others 2. The fourth argument is the index into fases and the fifth the 1-based
		// match number within that phase.
		showPartido (GlobalData.currenteurocup.fases[1].partidos[0], boxq1.rect, 42*yp,1, 1);
		showPartido (GlobalData.currenteurocup.fases[1].partidos[1], boxq2.rect, 2*yp,1, 2);
		showPartido (GlobalData.currenteurocup.fases[1].partidos[2], boxq3.rect, 2*yp,1, 3);
		showPartido (GlobalData.currenteurocup.fases[1].partidos[3], boxq4.rect, 2*yp,1, 4);
		showPartido (GlobalData.currenteurocup.fases[2].partidos[0], boxs1.rect, 42*yp,2,1);
		showPartido (GlobalData.currenteurocup.fases[2].partidos[1], boxs2.rect, 2*yp,2,2);
		showPartido (GlobalData.currenteurocup.fases[3].partidos[0], boxf.rect, 42*yp,3, 1);
		showPartido (GlobalData.currenteurocup.fases[3].partidos[1], boxf2.rect, 2*yp,3, 2);
		if ((botPrev.button()) == true) goBack();
		if ((botNext.button())==true)			
		{
			fireButtonAnim("next", botNext.rect);
			// Phases below 5 still have matches to play; from phase 5 on the competition is over.
			if (GlobalData.currenteurocup.fase < 5)
			{
				if (currentPartido != null)
				{
					if (currentPartido.equipo1 == GlobalData.currenteurocup.equipo)
					{
						GlobalData.team1 = teams[currentPartido.equipo1];
						GlobalData.team2 = teams[currentPartido.equipo2];	
					}
					else
					{
						GlobalData.team2 = teams[currentPartido.equipo1];
						GlobalData.team1 = teams[currentPartido.equipo2];
					}
						// The tactic is taken from the opponent, team2, after team1 has been made
						// the user's side above.
						GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
						// Difficulty is the opponent's level shifted by the competition setting
						// and clamped to 0..2; for example level 2 with setting 2 gives 3, which
						// is clamped to 2.
						int ndiff = GlobalData.team2.level + GlobalData.currenteurocup.dificultad - 1;
						if (ndiff >2) ndiff = 2;
						if (ndiff <0) ndiff = 0;
						GlobalData.setDifficult(ndiff);
						GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);
						GlobalData.state = GameState.SELECTTACTIC;
						jumpScene("select_tactic");
				}
				else
					{
						// Reached when no unplayed match of the user's team was drawn, so the
						// round ends without the user playing.
						GlobalData.state = GameState.ENDGAME;
						GlobalData.EndMatch();						
					}
			}
			else
			{
				// These are the same three places that get medals in showPartido: winner and loser
				// of phase 3 match 0 and winner of match 1.
				int ganador = GlobalData.currenteurocup.fases[3].partidos[0].getGanador();
				int segundo = GlobalData.currenteurocup.fases[3].partidos[0].getPerdedor();
				int ganador2 = GlobalData.currenteurocup.fases[3].partidos[1].getGanador();
				bool jugamos = false;
				if (ganador == GlobalData.currenteurocup.equipo) jugamos = true;
				else				
				if (segundo == GlobalData.currenteurocup.equipo) jugamos = true;
				else
				if (ganador2 == GlobalData.currenteurocup.equipo) jugamos = true;
				if (jugamos)
				{
					GlobalData.state = GameState.MAINMENU;
					jumpScene("youwinLevel");
				}
				else
				{
					GlobalData.state = GameState.MAINMENU;
					jumpScene("main_menu");
				}
			}
		}
	}
	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);		
		jumpScene("create_competition");
		GlobalData.state = GameState.CREATECOMPETITION;		
	}
}
