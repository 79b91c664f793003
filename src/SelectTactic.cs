/*
 * Formation picker that loads the available tactics and makes one button per tactic. It draws the
 * selected tactic's ten positions as pins on a pitch image. sel_tactic indexes both tactics and
 * botons, so the highlighted button and the drawn pins always refer to the same tactic. The choice
 * is remembered in PlayerPrefs under "TacticSelected" and published to GlobalData.TacticTeam0 on
 * next. Back routes depend on the state and on the current cup phase.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SelectTactic : DefaultGUI
{
    public DefaultGUI.GUIObject bg;

    public DefaultGUI.GUIObject box;

    public DefaultGUI.GUIObject map;

    public DefaultGUI.GUIObject pin;

    public DefaultGUI.GUIObject[] botons;

    public Rect rtitle;

    public Tactic[] tactics;

    public int sel_tactic;

    public override void CustomStart()
    {
        this.tactics = Tactic.loadTactics();
        base.title = "Select your tactic";
        base.has_bg = true;
        base.title_anim = true;
        this.bg = new DefaultGUI.GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0f, 0f, null);
        this.box = new DefaultGUI.GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, -225f, 0f, null);
        this.map = new DefaultGUI.GUIObject("newGUI/camp_futbol", TextAnchor.MiddleCenter, 144f, 16f, null);
        this.pin = new DefaultGUI.GUIObject("newGUI/fitxa_tactica", TextAnchor.UpperLeft, 0f, 0f, null);
        this.rtitle = new Rect(this.box.rect.xMin, this.box.rect.yMin + 5f * DefaultGUI.yp, 310f * DefaultGUI.xp, 40f * DefaultGUI.yp);
        this.botons = new DefaultGUI.GUIObject[this.tactics.Length];
        // The box position is divided by xp and yp, so the button origin is in the same unscaled
        // units as the literal offsets 76 and 54.
        float left = this.box.rect.xMin / DefaultGUI.xp + 76f;
        float top = this.box.rect.yMin / DefaultGUI.yp + 54f;
        base.buttons.Add(DefaultGUI.botNext);
        for (int i = 0; i < this.tactics.Length; i++)
        {
            // The buttons are stacked 50 units apart, so tactic 2 sits at top + 100, and each is
            // registered between the next and prev buttons.
            this.botons[i] = new DefaultGUI.GUIObject(this.tactics[i].name, TextAnchor.UpperLeft, left, top + i * 50f, DefaultGUI.default_skin.GetStyle("buttontactic"));
            base.buttons.Add(this.botons[i]);
        }
        base.buttons.Add(DefaultGUI.botPrev);
        // The stored index is used directly, so it must stay below tactics.Length.
        this.sel_tactic = PlayerPrefs.GetInt("TacticSelected", 0);
        // The selected tactic is marked by swapping its button style, not by a separate flag.
        this.botons[this.sel_tactic].st = DefaultGUI.default_skin.GetStyle("buttontactic_select");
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
    }

    public override void startAnimUpdate(float size)
    {
        this.bg.animAlpha(size);
        this.box.animAlpha(size);
        this.map.animAlpha(size);
        DefaultGUI.botNext.animAppearRight(size);
        DefaultGUI.botNext.animAlpha(size);
        DefaultGUI.botPrev.animAppearLeft(size);
        DefaultGUI.botPrev.animAlpha(size);
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
        this.bg.draw();
        this.box.draw();
        this.map.draw();
        // Exactly ten pins are drawn, so each tactic needs at least ten entries in positionsx and
        // positionsy.
        for (int i = 0; i < 10; i++)
        {
            // x maps 0 to 14 onto 252 scaled units, so 7 becomes 126 times xp. y is inverted over
            // 0 to 15 across the map height, so 15 is the top edge and 0 the bottom; the pin is
            // then shifted 23 units right of the map edge.
            float x = this.tactics[this.sel_tactic].positionsx[i] / 14f * 252f * DefaultGUI.xp;
            float y = (15 - this.tactics[this.sel_tactic].positionsy[i]) / 15f * this.map.rect.height;
            // A single pin object is moved and drawn once for each position.
            this.pin.moveToTop(x + this.map.rect.xMin + 23f * DefaultGUI.xp, y + this.map.rect.yMin);
            this.pin.draw();
        }
        for (int j = 0; j < this.botons.Length; j++)
        {
            if (this.botons[j].button())
            {
                // Restyling the old button before the new one keeps exactly one button
                // highlighted; clicking the current tactic just restores its own highlight.
                this.botons[this.sel_tactic].st = DefaultGUI.default_skin.GetStyle("buttontactic");
                this.botons[j].st = DefaultGUI.default_skin.GetStyle("buttontactic_select");
                this.sel_tactic = j;
            }
        }
        GUI.Label(this.rtitle, "Formations", "centeredlabelwhite");
        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }
        if (DefaultGUI.botNext.button() && !base.jumpingScene)
        {
            // The selection is persisted only when moving forward, so browsing and then going back
            // keeps the previous stored tactic.
            PlayerPrefs.SetInt("TacticSelected", this.sel_tactic);
            PlayerPrefs.Save();
            base.fireButtonAnim("next", DefaultGUI.botNext.rect);
            if (GlobalData.state == GameState.SELECT_TACTIC1)
            {
                GlobalData.state = GameState.MATCH_PREVIEW1;
            }
            else if (GlobalData.state == GameState.SELECT_TACTIC2)
            {
                GlobalData.state = GameState.MATCH_PREVIEW2;
            }
            base.jumpScene("match_preview");
            // GlobalData receives a path made by prefixing the tactic's name with "newTactics/".
            GlobalData.TacticTeam0 = "newTactics/" + this.tactics[this.sel_tactic].name;
        }
    }

    public override void goBack()
    {
        base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        if (GlobalData.state == GameState.SELECT_TACTIC1)
        {
            base.jumpScene("match_options");
            GlobalData.state = GameState.MatchOptions;
        }
        else if (GlobalData.state == GameState.SELECT_TACTIC2)
        {
            // Going back from the cup flow depends on the cup phase: phase 1 returns to the group
            // board, and any other phase returns to the finals screen. States other than the two
            // tactic states only play the button animation.
            if (GlobalData.currenteurocup.fase == 1)
            {
                base.jumpScene("group_board");
                GlobalData.state = GameState.CUP_BOT_GROUPS;
            }
            else
            {
                base.jumpScene("finals_games");
                GlobalData.state = GameState.SELECT_BOT_LEVELS;
            }
        }
    }
}
