/*
 * Shows the end-of-competition screen for the user's team. CustomStart loads the team list, makes
 * the user's team GlobalData.team1, repaints the player models with that team's texture and picks
 * the medal material's texture from the phase 3 results. CustomGUI then draws the title and logo
 * each frame and handles the back button, which returns to the finals bracket.
 */
using UnityEngine;

[System.Serializable]
public class Champions : DefaultGUI
{
	public Material medal;
	public Texture oro;
	public Texture plata;
	public Texture bronce;
	public GUIObject logo, champ, copa;
	public Rect r;			
	public GUIStyle gs;
	public Team[] teams;
	
	public Champions ()
	{
	}
	
	public override void CustomStart ()
	{				
		// GlobalData.currenteurocup.equipo indexes this array here and again for the texture
		// below, so it must be a valid team index.
		teams = XMLParser.loadTeams();	
		GlobalData.team1 = teams[GlobalData.currenteurocup.equipo];
		int i = 0, j = 0;
		// modify model in jugador
		GameObject[] jugadors = GameObject.FindGameObjectsWithTag ("Player");
		for (i=0; i<jugadors.Length; i++)
		{
			for (j=0;j< jugadors[i].transform.childCount;j++)
			{
				Transform child = jugadors[i].transform.GetChild (j);
				// Only direct children named exactly player_normal_mesh are retextured; meshes
				// nested deeper are left as they are.
				if (child.name=="player_normal_mesh") 
								child.renderer.material.mainTexture = PlayerTextures.getPlayerTexture (teams[GlobalData.currenteurocup.equipo].texture);
			}
		}	
		champ = new GUIObject ("newGUI/titol_champions", TextAnchor.LowerRight, 80, 50, null);
		logo = new GUIObject ("newGUI/logo_striker_soccer", TextAnchor.UpperRight, 0,-10, null);
		copa = new GUIObject ("newGUI/copa", TextAnchor.MiddleLeft, 30, 0, null);	
		gs = new GUIStyle();
		gs.font = default_skin.font; gs.wordWrap = true;	
		r = new Rect (0,0,10,10);		
		back_button = "main_menu";	
		
		// Match 0 of phase 3 decides gold and silver and match 1 decides bronze, the same places
		// FinalsGames marks with medals. If the user's team holds none of these three places, the
		// material keeps whatever texture it already had.
		int f1 = GlobalData.currenteurocup.fases[3].partidos[0].getGanador();
		int f2 = GlobalData.currenteurocup.fases[3].partidos[0].getPerdedor();
		int f3 = GlobalData.currenteurocup.fases[3].partidos[1].getGanador();
		if (f1==GlobalData.currenteurocup.equipo) medal.mainTexture = oro;
			else if (f2 == GlobalData.currenteurocup.equipo) medal.mainTexture = plata;
				else if (f3 == GlobalData.currenteurocup.equipo) medal.mainTexture = bronce;		
	}	
	
	public override void CustomUpdate () {}
	
	public override void CustomGUI()
	{	
		champ.drawShrink (30);
		logo.drawShrink (60);
		if ((botPrev.button()) == true) goBack();
	}
	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		GlobalData.state = GameState.FINALSGAMES;
		jumpScene("finals_games");
	}
	
	public override void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
	{
		// The same Rect and style are reused on every call, so each call overwrites the color and
		// alignment left by the previous one.
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;
		gs.normal.textColor = c;
		gs.alignment = a;
		GUI.Label(r, t, gs);
	}
}
