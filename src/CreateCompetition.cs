/*
 * Builds the four-slot saved-competition screen. CustomStart creates a bar, a continue button and
 * two text rects per slot, then loads every saved competition into the slot given by its id,
 * adding a flag and a delete button for it. CustomGUI draws each slot every frame: an occupied
 * slot shows its team and phase and can be resumed or deleted, and an empty slot starts a new
 * competition. The chosen competition is passed on through GlobalData.currenteurocup.
 */
using UnityEngine;

[System.Serializable]
public class CreateCompetition : DefaultGUI
{
	public GUIObject bg;
	public GUIObject[] bar;
	public GUIObject[] but;
	public GUIObject[] del;
	public Rect[] tit, desc;
	public Team[] teams;
	public Eurocup[] competitions;
	public GUIObject[] guiteams;

	public CreateCompetition ()
	{
	}
	
	public override void CustomStart ()
	{	
		int i;
		teams = XMLParser.loadTeams();
		string[] savedcompetitions = Eurocup.listCompetitions();
		bg = new GUIObject ("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0,0, null);
		// slot rectangles to draw competitions
		bar = new GUIObject[ 4 ];
		but = new GUIObject[ 4 ];
		del = new GUIObject[ 4 ];
		tit = new Rect[ 4 ];
		desc = new Rect[ 4 ];
		competitions = new Eurocup[ 4 ];
		guiteams = new GUIObject[ 4 ];
		for (i=0;i< 4 ;i++)
		{
			// Slots are spaced 120 units apart starting at -150, so slot 0 sits at -150 and slot 3
			// at 210; the title and description rects are placed inside each bar, scaled by xp and
			// yp.
			bar[i] = new GUIObject ("newGUI/pastilla_cargar_partida", TextAnchor.MiddleCenter, -30, -150 + i*120, null);
			but[i] = new GUIObject ("newGUI/boton_next", TextAnchor.MiddleCenter, 240, -150 + i*120, null);
			tit[i] = new Rect (bar[i].rect.xMin + 90 * xp, bar[i].rect.yMin + 5 * yp, 310*xp,40*yp);
			desc[i] = new Rect (bar[i].rect.xMin + 90 * xp, bar[i].rect.yMin + 47 * yp, 410*xp,40*yp);
			buttons.Add(but[i]);
		}
		buttons.Add(botPrev);			
		for (i=0;i<savedcompetitions.Length;i++)
		{
			Eurocup saved = XMLParser.loadSavedEurocup (savedcompetitions[i]);
			// saved.id indexes the four slot arrays, so it has to be 0 to 3; a larger id throws,
			// and two saves with the same id leave only the later one in that slot.
			competitions[saved.id] = saved;
			// The bar's scaled position is divided by xp and yp before being passed as an offset,
			// so the flag lines up with its own bar.
			guiteams[saved.id] = new GUIObject ("newGUI/banderes/" + teams[competitions[saved.id].equipo].flag, TextAnchor.UpperLeft, bar[saved.id].rect.xMin/xp - 15, bar[saved.id].rect.yMin/yp - 20, null);
			del[saved.id] = new GUIObject ("newGUI/boton_borrar", TextAnchor.MiddleCenter, 164, -150 + saved.id*120, null);
			buttons.Add(del[saved.id]);
		}	
		title = "Saved Competitions";
		has_bg = true;
		title_anim = true;
	}	

	public override void startAnimUpdate (float size)
	{
		bg.animAlpha (size);
		botPrev.animAppearLeft (size);
		botPrev.animAlpha (size);
	}

	public override void CustomUpdate () {}
		
	public override void CustomGUI()
	{	
		bg.draw ();		
		int i;
		for ( i=0;i< 4 ;i++)
		{
			bar[i].draw();
			if (competitions[i]!=null)
			{
				GUI.Label(tit[i], teams[competitions[i].equipo].name, "leftlabelwhite");
				// The round number is appended only in phase 1; for example phase 1, round 2 shows
				// the phase name followed by ". Round 2".
				GUI.Label(desc[i], Eurocup.fase_names[competitions[i].fase] + ((competitions[i].fase==1) ? ". Round " + competitions[i].jornada : ""), "leftlabelwhite");
				guiteams[i].drawShrink(40);
				if (del[i].button())
				{
					// Reloading the scene rebuilds every slot from the saves that remain.
					competitions[i].delete();	
					jumpScene("create_competition");
				}
				if (but[i].buttonShrink(5) == true)
				{
					GlobalData.currenteurocup = competitions[i];
					if (GlobalData.currenteurocup.fase==1) 
					{
						jumpScene("group_board");
						GlobalData.state = GameState.GROUPBOARD;		
					}
					else
					{
						jumpScene("finals_games");
						GlobalData.state = GameState.FINALSGAMES;						
					}
				}
			}
			else
			{
				GUI.Label(tit[i], "Empty slot", "leftlabelwhite");
				GUI.Label(desc[i], "Create new competition", "leftlabelwhite");
				if (but[i].buttonShrink(5) == true)
				{
					// A new competition starts from the default data at phase 1, round 1, and
					// takes this slot's index as its id, which is the slot it is shown in when
					// loaded again.
					GlobalData.currenteurocup = XMLParser.loadDefaultEurocup();
					GlobalData.currenteurocup.fase = 1;
					GlobalData.currenteurocup.jornada = 1;
					GlobalData.currenteurocup.id = i;
					jumpScene("select_team");
					GlobalData.state = GameState.SELECTTEAM;
				}
			}
		}
		if ((botPrev.button()) == true) goBack();
	}	
	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);		
		jumpScene("main_menu");
		GlobalData.state = GameState.MAINMENU;
	}
}
