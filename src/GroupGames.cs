/*
 * Shows every fixture of the player's group: three boxes, one per round, each holding two matches
 * with flags and, once played, scores. CustomStart finds the player's group and lays out the boxes
 * and match rows. CustomGUI reads the fixtures from GlobalData every frame. Next opens the group
 * board with state EUROCUP, and back returns to competition creation.
 */
using UnityEngine;

[System.Serializable]
public class GroupGames : DefaultGUI {
	

public GUIObject bg;
public GUIObject[] box; 
public GUIObject[] guiteamsgames;
public Rect[] tit;
public GUIObject[] names;
public Team[] teams;
private float shrink = 45;
public Rect[] rows;
public Rect[] games;

/// <summary>
/// Found once in CustomStart and never changed; stays 0 if the player's team is in no group.
/// </summary>
private int currentGroup;

private string[] grnames = new string[]{"A","B","C","D"};
private int[] colspos2 = new int[]{90,300,410,620};

	public override void CustomStart () {
		int i;
		int j;
		int t;
		teams = XMLParser.loadTeams();

		for(i=0;i<4;i++){
			for(j=0;j<4;j++){
				t = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;
				if(t == GlobalData.currenteurocup.equipo) currentGroup =  i;
			}
		}

		box = new GUIObject[3];
		tit = new Rect[3];
		// Two rows per round; row j of round i is at index i*2+j.
		games = new Rect[6];
		
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);
		for(i=0;i<3;i++){
			// Boxes are stacked vertically at -150, 0 and 150.
			box[i] = new GUIObject("newGUI/pastilla_results",TextAnchor.MiddleCenter,0,-150+150*i,null);
			tit[i] = new Rect(box[i].rect.xMin+20*xp,box[i].rect.yMin+ 4*yp,310 *xp,40*yp);
			for(j=0;j<2;j++){
				games[i*2+j] = new Rect(box[i].rect.xMin+colspos2[0]*xp,box[i].rect.yMin+ 48*yp + j*42*yp,310 *xp,40*yp);
			}
		}
		
		guiteamsgames = new GUIObject[teams.Length];
		for(i=0;i<teams.Length;i++){
			guiteamsgames[i] = new GUIObject("newGUI/banderes/"+teams[i].flag,TextAnchor.UpperLeft,0,0,null);
		}

		title = "Groups Games";
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";
		buttons.Add(botPrev);
		buttons.Add(botNext);
		button_selected = 1;
	}

	public override void startAnimUpdate(float size){
		bg.animAlpha(size);
		box[0].animAlpha(size);
		box[1].animAlpha(size);
		box[2].animAlpha(size);

		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
	}
	
	public override void CustomUpdate () {}
	
	public override void CustomGUI () {
		int i;
		int j;
		int t1;
		int t2;
		bg.draw();

		for(i=0;i<3;i++){
			box[i].draw();
			GUI.Label(tit[i],"Round "+(i+1),"leftlabelwhite");
			for(j=0;j<2;j++){
				// Round i reads jornadas[i], so rounds 1 to 3 are always listed, whatever the
				// current jornada is.
				Partido p = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[i].partidos[j];
				t1 = p.equipo1;
				t2 = p.equipo2;
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[0]*xp;
				games[i*2+j].xMax = box[i].rect.xMax;
				GUI.Label (games[i*2+j],teams[t1].name,(t1!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite");
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[1]*xp;
				// Unplayed matches (jugado 0) show "-".
				GUI.Label (games[i*2+j],(p.jugado !=0)?""+p.goles1:"-","leftlabelblack");
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[2]*xp;
				GUI.Label (games[i*2+j],teams[t2].name,(t2!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite");
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[3]*xp;
				GUI.Label (games[i*2+j],(p.jugado !=0)?""+p.goles2:"-","leftlabelblack");

				// Each team has a single flag object but appears once per round, so the flag is
				// moved to this row just before it is drawn; placing it once in CustomStart would
				// leave it in a single spot.
				guiteamsgames[t1].moveToTop(box[i].rect.xMin-(shrink-40)*xp,box[i].rect.yMin+ j*42*yp - (shrink-48)*yp);
				guiteamsgames[t2].moveToTop(box[i].rect.xMin-(shrink-360)*xp,box[i].rect.yMin+ j*42*yp - (shrink-48)*yp);
				guiteamsgames[t1].drawShrink(shrink);
				guiteamsgames[t2].drawShrink(shrink);
			}
		}

		if(botPrev.button()) this.goBack(); 
		if(botNext.button()){
			this.fireButtonAnim("next",botNext.rect);
			GlobalData.state = GameState.EUROCUP;
			this.jumpScene("group_board");	
		}
	}
		public override void goBack(){
			this.fireButtonAnim("prev",botPrev.rect);
			this.jumpScene("create_competition");
			GlobalData.state = GameState.CREATE_COMPETITION;
		}
	
}
