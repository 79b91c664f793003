/*
 * Shows the four groups of the cup in a two-by-two grid, each with its teams' flags and names, and
 * the player's team in white. CustomStart reshuffles the teams once if a random draw was asked
 * for, then builds every flag and label at a fixed position; CustomGUI only draws them. Next saves
 * the cup and opens the group board, and back leads to the match options scene.
 */
using UnityEngine;

[System.Serializable]
public class GroupList : DefaultGUI {
	

public GUIObject bg;
public GUIObject[] box; 
public GUIObject[] guiteams;
public Rect[] tit;
public GUIObject[] names;
public Team[] teams;
public float shrink = 50;

public string[] grnames = new string[]{"A","B","C","D"};

	public override void CustomStart () {
		int i;
		int j;
		teams = XMLParser.loadTeams();
		
		// random groups
		if(GlobalData.competition_random){
		GlobalData.currenteurocup.ShuffleTeams();

		// Clearing the flag keeps a later return to this scene from drawing new groups again.
		GlobalData.setCompetitionRandom(false);
		}
		
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);
		box = new GUIObject[4];
		tit = new Rect[4];
		for(i=0;i<4;i++){
			float w,h;
			// Columns are 350 apart and rows 240 apart, with the lower row shifted 25 right; for
			// i=3, w=350-220+25=155 and h=240-100=140.
			w = (i%2)*350-220+25*Mathf.Floor(i/2);
			h =  Mathf.Floor(i/2)*240 -100;
			box[i] = new GUIObject("newGUI/pastilla_group",TextAnchor.MiddleCenter,w,h,null);
			tit[i] = new Rect(box[i].rect.xMin+10*xp,box[i].rect.yMin+ 5*yp,310 *xp,40*yp);
		}
		
		guiteams = new GUIObject[teams.Length];
		// Indexed by team id and filled only for teams found in a group.
		names = new GUIObject[teams.Length];
		for(i=0;i<teams.Length;i++){
			guiteams[i] = new GUIObject("newGUI/banderes/"+teams[i].flag,TextAnchor.UpperLeft,0,0,null);
		}
		int t;
		for(i=0;i<4;i++){
			for(j=0;j<4;j++){
				t = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;
				guiteams[t].moveToTop(box[i].rect.xMin-(shrink-20)*xp,box[i].rect.yMin+j* 36 *yp - (shrink-54)*yp);
				// The style is fixed when the label is built, so CustomGUI draws the player's team
				// in white without checking again.
				names[t] = new GUIObject(teams[t].name,TextAnchor.UpperLeft,(box[i].rect.xMin/xp)+60,(box[i].rect.yMin/yp)+j* 36 +50,default_skin.GetStyle((t!=GlobalData.currenteurocup.equipo)?"leftlabelblack":"leftlabelwhite"));
			}
		}

		title = "Olympic cup Groups";
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";
		buttons.Add(botPrev);
		buttons.Add(botNext);
		button_selected = 1;
	}

	public override void startAnimUpdate(float size){
		bg.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
	
	public override void CustomUpdate () {}
	
	public override void CustomGUI () {
		int i;
		bg.draw();
		for(i=0;i<4;i++){
	        box[i].draw();
			GUI.Label(tit[i],"Group "+grnames[i],"leftlabelwhite");
		}
		for(i=0;i<teams.Length;i++){
			guiteams[i].drawShrink(shrink);
			names[i].drawlabel();
		}
		if(botPrev.button()) this.goBack(); 
		if(botNext.button()){
			this.fireButtonAnim("next",botNext.rect);
			// Saves the cup, including any shuffle just made, before the board opens.
			GlobalData.currenteurocup.save();
			GlobalData.state = GameState.EUROCUP;
			this.jumpScene("group_board");	
		}
	}
		public override void goBack(){
			this.fireButtonAnim("prev",botPrev.rect);
			// the cup's options start again from the official groups, so a draw shown here is undone
			Eurocup official = XMLParser.loadDefaultEurocup();
			official.fase = 1;
			official.jornada = 1;
			official.id = GlobalData.currenteurocup.id;
			official.equipo = GlobalData.currenteurocup.equipo;
			GlobalData.currenteurocup = official;
			this.jumpScene("match_options");
			GlobalData.state = GameState.CUP_BOT_OPTIONS;
		}
	
}
