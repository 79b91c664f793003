/*
 * Shows the group-stage screen of the cup: the standings of one group with flags, the current
 * round's two matches of that group, and paging between the four groups. CustomStart sorts every
 * group, places all flags once and picks the group holding the player's team
 * (GlobalData.currenteurocup.equipo). CustomGUI then redraws that group every frame from
 * GlobalData, reusing the Rect fields by moving their xMin column by column. While drawing, it
 * records the current-round match that involves the player's team. The next button later turns
 * that match into the teams, tactic and difficulty for the match scene.
 */
using UnityEngine;

[System.Serializable]
public class GroupBoard : DefaultGUI {
	

public GUIObject bg;
public GUIObject box1; 
public GUIObject box2; 
public GUIObject[] guiteams;
public GUIObject[] guiteamsgames;
public Rect[] tit;
public GUIObject[] names;
public GUIObject[] bolas;
public Team[] teams;
public GUIObject bprev;
public GUIObject bnext;
/// <summary>
/// Flag size passed to drawShrink; the flag positions in CustomStart subtract it, so changing it
/// shifts every flag.
/// </summary>
private float shrink = 45;
public Rect tit1;
public Rect tit2;
public Rect[] rows;
public Rect[] games;

/// <summary>
/// Index 0 to 3 into grupos and grnames; starts on the player's group and is moved by bprev and
/// bnext, which keep it within 0..3.
/// </summary>
private int currentGroup;
/// <summary>
/// Set only while CustomGUI draws a group that contains the player's team, so after paging away it
/// keeps the match found on earlier frames.
/// </summary>
private Partido nextGame;

private string[] grnames = new string[]{"A","B","C","D"};
/// <summary>
/// Left offsets of the standings columns: team name, then PG, WG, DG, LG, GF, GA and PT in that
/// order.
/// </summary>
private int[] colspos = new int[]{60,340,390,440,490,540,590,640};
/// <summary>
/// Left offsets of a match row: first team's name, its goals, second team's name, its goals.
/// </summary>
private int[] colspos2 = new int[]{90,300,410,620};


	public override void CustomStart () {
		int i;
		int j;
		teams = XMLParser.loadTeams();
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);
		box1 = new GUIObject("newGUI/pastilla_partidos",TextAnchor.MiddleCenter,-20,-80,null);
		box2 = new GUIObject("newGUI/pastilla_results",TextAnchor.MiddleCenter,0,180,null);
		tit1 = new Rect(box1.rect.xMin+colspos[0]*xp,box1.rect.yMin+ 4*yp,310 *xp,40*yp);
		tit2 = new Rect(box2.rect.xMin+20*xp,box2.rect.yMin+ 4*yp,310 *xp,40*yp);

		rows = new Rect[4];
		bolas = new GUIObject[4];
		games = new Rect[2];
		for(i=0;i<4;i++){
			// Sorting here fixes the order used by both the flag rows placed below and the table
			// rows in CustomGUI, so it must run before the flags are placed.
			GlobalData.currenteurocup.fases[0].grupos[i].SortTeams();
			rows[i] = new Rect(box1.rect.xMin+colspos[0]*xp,box1.rect.yMin+ 60*yp + i* 45*yp,310 *xp,40*yp);
			
			// One indicator per group, 20 apart starting at -40, between the small prev and next
			// buttons at -80 and 60.
			bolas[i] = new GUIObject("newGUI/bola_blanca",TextAnchor.MiddleCenter,-40+20*i,75,null);
			bolas[i].loadTexture2("newGUI/bola_roja");
		}
		bprev = new GUIObject("newGUI/boton_previous_petit",TextAnchor.MiddleCenter,-80,75,null);
		bnext = new GUIObject("newGUI/boton_next_petit",TextAnchor.MiddleCenter,60,75,null);

		guiteams = new GUIObject[teams.Length];
		guiteamsgames = new GUIObject[teams.Length];
		for(i=0;i<teams.Length;i++){
			guiteams[i] = new GUIObject("newGUI/banderes/"+teams[i].flag,TextAnchor.UpperLeft,0,0,null);
			guiteamsgames[i] = new GUIObject("newGUI/banderes/"+teams[i].flag,TextAnchor.UpperLeft,0,0,null);
		}
		int t;
		int e;
		for(i=0;i<4;i++){
			for(j=0;j<4;j++){
				t = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;
				// The flags of all four groups are stacked on the same four rows, so row j of
				// every group shares one spot; with shrink 45 a flag sits at xMin+25*xp and
				// yMin+(45*j+15)*yp. Only the current group's flags are drawn.
				guiteams[t].moveToTop(box1.rect.xMin-(shrink-70)*xp,box1.rect.yMin+j* 45 *yp - (shrink-60)*yp); //mou les banderes dels equips de la competició a dalt del tot
				// If the player's team is in no group, currentGroup stays 0.
				if(t == GlobalData.currenteurocup.equipo) currentGroup =  i;
			}
			for(j=0;j<2;j++){
				// jornada is 1-based, so round 1 reads jornadas[0].
				t = GlobalData.currenteurocup.fases[0].grupos[i].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j].equipo1;
				e = GlobalData.currenteurocup.fases[0].grupos[i].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j].equipo2;
				guiteamsgames[t].moveToTop(box2.rect.xMin-(shrink-40)*xp,box2.rect.yMin+ j*42*yp - (shrink-48)*yp);
				guiteamsgames[e].moveToTop(box2.rect.xMin-(shrink-360)*xp,box2.rect.yMin+ j*42*yp - (shrink-48)*yp);
			}
		}
		for(i=0;i<2;i++){
			games[i] = new Rect(box2.rect.xMin+colspos2[0]*xp,box2.rect.yMin+ 48*yp + i*42*yp,310 *xp,40*yp);
		}
		// Marks the starting group's indicator; the paging code in CustomGUI swaps textures 1 and
		// 2 as the group changes.
		bolas[currentGroup].setTexture(2);



		title = "Groups Board";
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";
		buttons.Add(botPrev);
		buttons.Add(botNext);
		buttons.Add (bnext);
		buttons.Add (bprev);
		button_selected = 1;
	}

	public override void startAnimUpdate(float size){
		bg.animAlpha(size);
		box1.animAlpha(size);
		box2.animAlpha(size);

		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
	}
	
	public override void CustomUpdate () {}
	
	public override void CustomGUI () {
		int i;
		int j;
		Equipo t;
		bg.draw();
		box1.draw();
		box2.draw();
		// tit1 is reused for every header: xMax is pinned to the box edge and only xMin moves, so
		// each label starts at its own column.
		tit1.xMin = box1.rect.xMin+colspos[0]*xp;
		tit1.xMax = box1.rect.xMax;
		GUI.Label(tit1,"Group "+grnames[currentGroup],"leftlabelwhite");

		tit1.xMin = box1.rect.xMin+colspos[1]*xp;
		GUI.Label(tit1,"PG","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[2]*xp;
		GUI.Label(tit1,"WG","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[3]*xp;
		GUI.Label(tit1,"DG","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[4]*xp;
		GUI.Label(tit1,"LG","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[5]*xp;
		GUI.Label(tit1,"GF","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[6]*xp;
		GUI.Label(tit1,"GA","leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[7]*xp;
		GUI.Label(tit1,"PT","leftlabelwhite");

		GUI.Label(tit2,"Round "+GlobalData.currenteurocup.jornada,"leftlabelwhite");

		for(i=0;i<4;i++){
			t = GlobalData.currenteurocup.fases[0].grupos[currentGroup].equipos[i];
			// The name starts 60 past colspos[0] (120 in all), leaving room for the flag placed at
			// the row start.
			rows[i].xMin = box1.rect.xMin+60*xp+colspos[0]*xp;
		    rows[i].xMax = box1.rect.xMax;
			GUI.Label (rows[i],teams[t.id].name,(t.id!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite");

			rows[i].xMin = box1.rect.xMin+colspos[1]*xp;
			GUI.Label (rows[i],""+t.partidos_jugados,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[2]*xp;
			GUI.Label (rows[i],""+t.partidos_ganados,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[3]*xp;
			GUI.Label (rows[i],""+t.partidos_empatados,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[4]*xp;
			GUI.Label (rows[i],""+t.partidos_perdidos,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[5]*xp;
			GUI.Label (rows[i],""+t.goles_favor,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[6]*xp;
			GUI.Label (rows[i],""+t.goles_contra,"leftlabelblack");
			rows[i].xMin = box1.rect.xMin+colspos[7]*xp;
			GUI.Label (rows[i],""+t.puntos,"leftlabelblack");

			// Indexed by t.id rather than i, so the flag drawn is the one CustomStart placed on
			// this team's sorted row.
			guiteams[t.id].drawShrink(shrink);
			bolas[i].button();
		}
		int t1;
		int t2;
		for(j=0;j<2;j++){
			Partido p = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j];

			t1 = p.equipo1;
			t2 = p.equipo2;
			games[j].xMin = box2.rect.xMin+colspos2[0]*xp;
			games[j].xMax = box2.rect.xMax;
			GUI.Label (games[j],teams[t1].name,(t1!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite");
			games[j].xMin = box2.rect.xMin+colspos2[1]*xp;
			// A match with jugado 0 shows "-" instead of a score.
			GUI.Label (games[j],(p.jugado !=0)?""+p.goles1:"-","leftlabelblack");
			games[j].xMin = box2.rect.xMin+colspos2[2]*xp;
			GUI.Label (games[j],teams[t2].name,(t2!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite");
			games[j].xMin = box2.rect.xMin+colspos2[3]*xp;
			GUI.Label (games[j],(p.jugado !=0)?""+p.goles2:"-","leftlabelblack");

			guiteamsgames[t1].drawShrink(shrink);
			guiteamsgames[t2].drawShrink(shrink);
			// Recorded every frame for the next button, which relies on the player's group having
			// been drawn at least once.
			if(t1==GlobalData.currenteurocup.equipo || t2==GlobalData.currenteurocup.equipo) nextGame = p;
		}

		// button() is called before the range check, so the button is still drawn at the ends; a
		// click at group 0 just does nothing.
		if(bprev.button() && currentGroup>0){
			bolas[currentGroup].setTexture(1);
			currentGroup--;
			bolas[currentGroup].setTexture(2);
		}
		if(bnext.button() && currentGroup<3){
			bolas[currentGroup].setTexture(1);
			currentGroup++;
			bolas[currentGroup].setTexture(2);
		}

		if(botPrev.button()) this.goBack(); 
		if(botNext.button()){
			this.fireButtonAnim("next",botNext.rect);
			// fase 1 leads to the player's next group match; any other value goes to the finals
			// screen.
			if(GlobalData.currenteurocup.fase==1){
				// consulta següent partit
				if(nextGame.equipo1 == GlobalData.currenteurocup.equipo){
					GlobalData.team1 = teams[nextGame.equipo1];
					GlobalData.team2 = teams[nextGame.equipo2];
				}else{
					GlobalData.team2 = teams[nextGame.equipo1];
					GlobalData.team1 = teams[nextGame.equipo2];
				}
				GlobalData.TacticTeam1 = "newTactics/"+GlobalData.team2.tactic;
				
				// ajusta dificultat IA
				int dif = GlobalData.team2.level + GlobalData.currenteurocup.dificultad - 1;
				if(dif>2) dif=2;
				if(dif<0) dif=0;
				GlobalData.setDifficult(dif);
				GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);
				GlobalData.state = GameState.SELECT_TACTICS;
				this.jumpScene("select_tactic");	
			}else{
				this.jumpScene("finals_games");
				GlobalData.state = GameState.FINALS_GAMES;
			}
		}
	}

		/// <summary>
		/// Plays the prev animation and returns to the competition creation scene, setting the
		/// matching state.
		/// </summary>
		public override void goBack(){
			this.fireButtonAnim("prev",botPrev.rect);
			this.jumpScene("create_competition");
			GlobalData.state = GameState.CREATE_COMPETITION;
		}
	
}
