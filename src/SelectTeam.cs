/*
 * Drives the team-picker screen: a scrolling row of flag buttons, a map with a pin on the selected
 * team, a name label and a preview player. CustomStart builds the widgets from XMLParser.loadTeams
 * and starts a one-second iTween intro that calls startAnimUpdate. Navigation moves the scroll,
 * and CustomGUI turns the centred flag into lastSelection. The same screen serves three GlobalData
 * states: picking your team, picking an opponent, and picking a Eurocup team. Confirming or going
 * back stores the chosen team and switches both the state and the scene.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SelectTeam : DefaultGUI {
    public DefaultGUI.GUIObject bar;
    public DefaultGUI.GUIObject map;
    public DefaultGUI.GUIObject sel;
    public DefaultGUI.GUIObject efe;
    public DefaultGUI.GUIObject player;
    public DefaultGUI.GUIObject chincheta;
    public DefaultGUI.GUIObject[] guiteams = null;
    public DefaultGUI.GUIObject selectedTeam = null;
    public int lastSelection = -1;
    public float alpharik = 1;
    public Team[] teams;
    public string sel_label;
    public Rect rtitle;
    /// <summary>
    /// keep_going is a confirm request that comes from navigation, not from a click on the next
    /// button.
    /// </summary>
    private bool keep_going;
    private bool button_released;
    private GameObject playerobject;
    /// <summary>
    /// Confirmations are ignored until this many seconds after the level loads.
    /// </summary>
    private float selection_timeout = 1;

    override public void CustomStart() {
        teams = XMLParser.loadTeams();
        keep_going = false;
        button_released = false;
        playerobject = GameObject.Find("player 1/player_normal_mesh");

        scrollWidth = 128;
        scrollCount = teams.Length;

        guiteams = new DefaultGUI.GUIObject[teams.Length];
        for (int i = 0; i < teams.Length; i++) {
            // Flags are laid out scrollWidth (128) units apart, so team 3 starts at x 384 before
            // scaling.
            guiteams[i] = new DefaultGUI.GUIObject("newGUI/banderes/" + teams[i].flag, TextAnchor.LowerLeft, i * scrollWidth, 96, null);
            // In the lite build, teams that are not open stay listed but are drawn at half alpha.
            if (GlobalData.isLite && !teams[i].open) guiteams[i].alpha = 0.5f;
            buttons.Add(guiteams[i]);
        }

        if (GlobalData.state == GameState.SELECT_TEAM || GlobalData.state == GameState.EUROCUP_SELECT_TEAM)
        title = "Select your team";
        else if (GlobalData.state == GameState.SELECT_OPPONENT)
        title = "Select opponent";
        has_bg = true;
        title_anim = true;

        sel = new DefaultGUI.GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.UpperRight, 0, 2, null);
        sel.st.normal.textColor = Color.white;
        sel.st.padding.top = (int)(22 * yp);
        sel.st.padding.left = (int)(28 * xp);

        bar = new DefaultGUI.GUIObject("newGUI/menu_banderes", TextAnchor.LowerCenter, 0, 54, null);

        // Half the height left above the bar, which is 54 units up, raised a further 140 units, is
        // where the map starts.
        float h = (finalh - 54 - bar.tx.height) / 2;
        h -= 140;

        map = new DefaultGUI.GUIObject("newGUI/mapa_europa", TextAnchor.UpperLeft, 0, h, null);
        efe = new DefaultGUI.GUIObject("newGUI/efecte_bandera", TextAnchor.LowerCenter, 0, 60, null);
        chincheta = new DefaultGUI.GUIObject("newGUI/chincheta", TextAnchor.UpperLeft, 0, 0, null);

        player = new DefaultGUI.GUIObject(TextAnchor.UpperRight, 40, -90, 300, 600, false);

        // iTween calls startAnimUpdate by name with values eased from 0 to 1 over one second.
        iTween.ValueTo(this.gameObject, new Hashtable() {
            {"from", 0f},
            {"to", 1f},
            {"onupdate", "startAnimUpdate"},
            {"time", 1},
            {"easetype", "easeOutCubic"}
        });

        has_scrolling = true;
        sel_label = teams[0].name;
        rtitle = new Rect(sel.rect.xMin + 30 * xp, sel.rect.yMin + 12 * yp, 300 * xp, 44 * yp);

        // The scroll area spans the full screen width and is one scaled flag high, centred
        // vertically on the bar.
        scrollRect = new Rect(bar.rect.xMin, Screen.height - bar.rect.yMin - bar.rect.height / 2 - scrollWidth * xp / 2, Screen.width, scrollWidth * xp);
    }

    override public void startAnimUpdate(float size) {
        bar.animAppearBottom(size);
        bar.animAlpha(size);

        sel.animAppearRight(size);
        sel.animAlpha(size);

        map.animAppearLeft(size);
        map.animAlpha(size);

        efe.animAppearBottom(size);
        efe.animAlpha(size);

        botNext.animAppearRight(size);
        botNext.animAlpha(size);

        botPrev.animAppearLeft(size);
        botPrev.animAlpha(size);

        // Team x and y are map coordinates, scaled by xp and yp from the map's top-left corner.
        chincheta.moveTo(map.rect.xMin + teams[0].x * xp, map.rect.yMin + teams[0].y * yp);
    }


    override public void CustomUpdate() {
        // keep_going turns true only when select is reported after a frame without it, which sets
        // button_released. A select still held from the previous screen therefore does not confirm
        // at once.
        if (jumpingScene)
        keep_going = false;
        else if (navigateSelect()) {
            if (button_released)
            keep_going = true;
        }
        else {
            keep_going = false;
            button_released=true;
        }
    }

    override public void CustomGUI() {
        if (jumpingScene) return;

        map.draw();
        sel.draw();
        bar.draw();

        GUI.Label(rtitle, sel_label);

        if (botPrev.button()) goBack();

        if (keep_going || botNext.button())
        if (!(selection_timeout >= Time.timeSinceLevelLoad)) {
            fireButtonAnim("next", botNext.rect);
            keep_going=false;

            // lastSelection holds the index that the scroll loop below picked.
            if (GlobalData.state == GameState.SELECT_TEAM) {
                // Picking your own team reloads this same scene in opponent mode.
                jumpScene("select_team");
                GlobalData.state = GameState.SELECT_OPPONENT;
                GlobalData.team1 = teams[lastSelection];
            } else if (GlobalData.state == GameState.SELECT_OPPONENT) {
                jumpScene("match_options");
                GlobalData.state = GameState.TEAMS_SELECTED_OPPONENT;
                GlobalData.team2 = teams[lastSelection];
                GlobalData.TacticTeam1 = "newTactics/"+teams[lastSelection].tactic;
            } else if (GlobalData.state == GameState.EUROCUP_SELECT_TEAM) {
                jumpScene("match_options");
                GlobalData.currenteurocup.equipo = lastSelection;
                GlobalData.state = GameState.EUROCUP_COMPLETE;
            }
        }

        efe.draw();
        chincheta.draw();
        player.draw();

        startScroll();

        for (int i = 0; i < teams.Length; i++)
        if (i == Mathf.Abs(scrollCurrentSelection)) {
            guiteams[i].button();

            // The label, pin, player texture and highlight animation are refreshed only when the
            // centred team changes, not on every frame.
            if (lastSelection != Mathf.Abs(scrollCurrentSelection)) {
                lastSelection = Mathf.Abs(scrollCurrentSelection);
                sel_label = teams[lastSelection].name;
                if (GlobalData.isLite && !teams[lastSelection].open) sel_label = sel_label + " (not allowed)";

                chincheta.moveTo(map.rect.xMin + teams[lastSelection].x * xp, map.rect.yMin + teams[lastSelection].y * yp);

                selectedTeam = guiteams[lastSelection];

                playerobject.GetComponent<Renderer>().material.mainTexture = PlayerTextures.getPlayerTexture(teams[lastSelection].texture);
                fireButtonAnim("team", guiteams[lastSelection].rect);
            }
        } else {
            // Teams that are not selected are drawn shrunk by 15.
            if (guiteams[i].buttonShrink(15)) {}
        }

        endScroll();

    }

    override public void CustomNavigation() {
        // Scrolls left by one scaled flag width per step. For example, with button_selected 3 and
        // xp 1, scrollDest is -384.
        scrollDest = -button_selected * (scrollWidth * xp);
        scrollCurrentSelection = -button_selected;
        has_scrolling = true;
    }

    /// <summary>
    /// Steps back one screen for the current state; other states only play the button animation.
    /// </summary>
    override public void goBack() {
        fireButtonAnim("prev", botPrev.rect);

        if (GlobalData.state == GameState.SELECT_TEAM) {
            jumpScene("main_menu");
            GlobalData.state = GameState.MAIN_MENU;
        } else if (GlobalData.state == GameState.SELECT_OPPONENT) {
            jumpScene("select_team");
            GlobalData.state = GameState.SELECT_TEAM;
        } else if (GlobalData.state == GameState.EUROCUP_SELECT_TEAM) {
            jumpScene("create_competition");
            GlobalData.state = GameState.EUROCUP;
        }
    }

    override public void buttonUpdate(Rect r) {
        base.buttonUpdate(r);
    }
    

}
