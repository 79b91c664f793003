/*
 * Options screen where the player picks difficulty, match length and, in the cup flow only, a
 * competition type, then moves to the next scene chosen by GlobalData.state. The same screen
 * serves three states: MatchOptions, EXHIBITION_MATCH_OPTIONS and CUP_BOT_OPTIONS. CustomStart
 * builds the selectors from PlayerPrefs defaults and registers the buttons. CustomGUI draws them
 * on each GUI pass and handles next/prev, while goBack and saveState branch on the same states.
 * The cup state shows the extra type selector and writes its choices into the current cup, where
 * the other states write them through saveState.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MatchOptions : DefaultGUI
{
    public DefaultGUI.GUIObject bar;

    public Rect rtitle;

    public DefaultGUI.GUISelect dificultat;

    public DefaultGUI.GUISelect duracion;

    public DefaultGUI.GUISelect tipo;

    public DefaultGUI.GUIObject bot_restore;

    public override void CustomStart()
    {
        base.has_bg = true;
        base.title = "Options";
        base.title_anim = true;
        this.bar = new DefaultGUI.GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0f, 0f, null);
        // The title sits at a fixed offset below the bar's top edge, scaled by the same xp/yp
        // factors as every rect on this screen.
        this.rtitle = new Rect(160 * DefaultGUI.xp, 350 * DefaultGUI.yp + this.bar.rect.yMin, 600 * DefaultGUI.xp, 40 * DefaultGUI.yp);
        // These are stored option indexes, not values: duration defaults to 1, which is "5 min" in
        // the list below, and difficulty defaults to 0, which is "easy".
        int difficulty = PlayerPrefs.GetInt("DifficultyLevel", 0);
        int duration = PlayerPrefs.GetInt("Duration", 1);
        float difficultyTop = 430f;
        float durationTop = 500f;
        // Outside the cup state typeTop stays 0, but that selector is neither drawn nor added to
        // buttons there, so its position does not matter.
        float typeTop = 0f;
        if (GlobalData.state == GameState.CUP_BOT_OPTIONS)
        {
            difficultyTop = 410f;
            durationTop = 470f;
            typeTop = 530f;
        }
        this.dificultat = new DefaultGUI.GUISelect(new Rect(220 * DefaultGUI.xp, this.bar.rect.yMin + difficultyTop * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), new string[]
        {
            "easy",
            "medium",
            "hard"
        }, difficulty, "Difficulty");
        this.duracion = new DefaultGUI.GUISelect(new Rect(220 * DefaultGUI.xp, this.bar.rect.yMin + durationTop * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), new string[]
        {
            "3 min",
            "5 min",
            "10 min",
            "15 min"
        }, duration, "Match length");
        // The competition type is not read from PlayerPrefs, so it starts at index 0, "Official",
        // each time the screen opens.
        this.tipo = new DefaultGUI.GUISelect(new Rect(220 * DefaultGUI.xp, this.bar.rect.yMin + typeTop * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), new string[]
        {
            "Official",
            "Random"
        }, 0, "Competition type");
        // Tweens 0 to 1 over one second and calls startAnimUpdate by name at each step, which
        // fades the bar in.
        iTween.ValueTo(base.gameObject, new Hashtable
        {
            {
                "from", 
                0f
            }, 
            {
                "to", 
                1f
            }, 
            {
                "onupdate", 
                "startAnimUpdate"
            }, 
            {
                "time", 
                1
            }, 
            {
                "easetype", 
                "easeOutCubic"
            }
        });
        base.back_button = "main_menu";
        base.buttons.Add(DefaultGUI.botNext);
        base.buttons.Add(this.dificultat.bnext);
        base.buttons.Add(this.dificultat.bprev);
        base.buttons.Add(this.duracion.bnext);
        base.buttons.Add(this.duracion.bprev);
        // The type arrows are registered only in the cup state, matching the only state in which
        // CustomGUI draws that selector.
        if (GlobalData.state == GameState.CUP_BOT_OPTIONS)
        {
            base.buttons.Add(this.tipo.bnext);
            base.buttons.Add(this.tipo.bprev);
        }
        base.buttons.Add(DefaultGUI.botPrev);
    }

    public override void startAnimUpdate(float size)
    {
        this.bar.animAlpha(size);
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
        this.bar.draw();
        GUI.Label(this.rtitle, "Options", "centeredlabelwhite");
        this.dificultat.draw();
        this.duracion.draw();
        if (GlobalData.state == GameState.CUP_BOT_OPTIONS)
        {
            this.tipo.draw();
        }
        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }
        if (DefaultGUI.botNext.button())
        {
            base.fireButtonAnim("next", DefaultGUI.botNext.rect);
            // The match and exhibition branches persist the choices through saveState, while the
            // cup branch stores them on GlobalData.currenteurocup and leaves PlayerPrefs
            // untouched.
            if (GlobalData.state == GameState.MatchOptions)
            {
                base.jumpScene("select_tactic");
                this.saveState();
                GlobalData.state = GameState.SELECT_TACTIC1;
            }
            else if (GlobalData.state == GameState.EXHIBITION_MATCH_OPTIONS)
            {
                base.jumpScene("main_menu");
                this.saveState();
                GlobalData.state = GameState.MAIN_MENU;
            }
            else if (GlobalData.state == GameState.CUP_BOT_OPTIONS)
            {
                base.jumpScene("group_list");
                GlobalData.currenteurocup.dificultad = this.dificultat.selectval;
                GlobalData.currenteurocup.tiempo_partidos = this.duracion.selectval;
                // Type index 1 is "Random", so any other index sets the competition to non-random.
                GlobalData.setCompetitionRandom(this.tipo.selectval == 1);
                GlobalData.state = GameState.SELECT_BOT_GROUP;
            }
        }
    }

    /// <summary>
    /// Only the exhibition branch saves on the way back; leaving the match or cup flow backwards
    /// keeps none of the choices made here.
    /// </summary>
    public override void goBack()
    {
        base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        if (GlobalData.state == GameState.MatchOptions)
        {
            base.jumpScene("select_team");
            GlobalData.state = GameState.MatchSelectTeam;
        }
        else if (GlobalData.state == GameState.EXHIBITION_MATCH_OPTIONS)
        {
            base.jumpScene("main_menu");
            this.saveState();
            GlobalData.state = GameState.MAIN_MENU;
        }
        else if (GlobalData.state == GameState.CUP_BOT_OPTIONS)
        {
            base.jumpScene("select_team");
            GlobalData.state = GameState.SELECT_BOT_TEAM;
        }
    }

    public override void saveState()
    {
        // Uses the same keys that CustomStart reads, so the saved indexes become the next
        // defaults, and it passes the same indexes on to GlobalData.
        PlayerPrefs.SetInt("DifficultyLevel", this.dificultat.selectval);
        PlayerPrefs.SetInt("Duration", this.duracion.selectval);
        PlayerPrefs.Save();
        GlobalData.setDifficult(this.dificultat.selectval);
        GlobalData.setDuration(this.duracion.selectval);
    }
}
