/*
 * Pre-match screen showing both selected teams: a logo, a band with the two flags, the team names,
 * and the two player models retextured with each team's kit. CustomStart loads these from
 * GlobalData.team1 and team2 and starts a one-second slide and fade tween. CustomGUI draws
 * everything and handles next and back. Next maps MATCH_PREVIEW1 or MATCH_PREVIEW2 to the matching
 * tutorial state and goes through the interstitial to "tutorial". Both directions ignore input
 * once a scene jump is under way.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MatchPreview : DefaultGUI
{
    public DefaultGUI.GUIObject logo;

    public DefaultGUI.GUIObject banda;

    public DefaultGUI.GUIObject bandera1;

    public DefaultGUI.GUIObject bandera2;

    public DefaultGUI.GUIObject player1;

    public Rect labelr;

    public override void CustomStart()
    {
        this.logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0f, 12f, null);
        this.banda = new DefaultGUI.GUIObject("newGUI/pastilla_tria_camisetas", TextAnchor.UpperCenter, 0f, 250f, null);
        // Flag images are resource paths built by appending each team's flag field; team 1 is
        // anchored upper left and team 2 upper right with the same offsets.
        this.bandera1 = new DefaultGUI.GUIObject("newGUI/banderes/" + GlobalData.team1.flag, TextAnchor.UpperLeft, 220f, 280f, null);
        this.bandera2 = new DefaultGUI.GUIObject("newGUI/banderes/" + GlobalData.team2.flag, TextAnchor.UpperRight, 220f, 280f, null);
        this.player1 = new DefaultGUI.GUIObject(TextAnchor.UpperLeft, -140f, 40f, 1200f, 600f, true);
        // The scene must contain objects at these paths, because GameObject.Find returns null when
        // nothing matches and the next line uses the result directly.
        GameObject playerMesh = GameObject.Find("player 1/player_normal_mesh");
        playerMesh.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team1.texture);
        playerMesh = GameObject.Find("player 2/player_normal_mesh");
        playerMesh.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team2.texture);
        // The label spans the full screen width and exactly the band's height, so the three-line
        // "name / VS. / name" text is centred on the band.
        this.labelr = new Rect(0f, this.banda.rect.yMin, Screen.width, this.banda.rect.height);
        base.has_bg = true;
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
        base.buttons.Add(DefaultGUI.botPrev);
    }

    public override void startAnimUpdate(float size)
    {
        // The band slides in from the left while fading; the flags only fade.
        this.banda.animAppearLeft(size);
        this.bandera1.animAlpha(size);
        this.bandera2.animAlpha(size);
        this.banda.animAlpha(size);
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
        this.logo.draw();
        this.banda.draw();
        this.bandera1.draw();
        this.bandera2.draw();
        this.player1.draw();
        GUI.Label(this.labelr, GlobalData.team1.name + "\nVS.\n" + GlobalData.team2.name, "centeredlabel");
        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }
        // The jumpingScene check stops repeated clicks from re-running the transition after a jump
        // has started.
        if (DefaultGUI.botNext.button() && !base.jumpingScene)
        {
            base.fireButtonAnim("next", DefaultGUI.botNext.rect);
            // In any state other than the two preview states, the state is left unchanged but the
            // interstitial still runs.
            if (GlobalData.state == GameState.MATCH_PREVIEW1)
            {
                GlobalData.state = GameState.EXHIBITION_MATCH_TUTORIAL;
            }
            else if (GlobalData.state == GameState.MATCH_PREVIEW2)
            {
                GlobalData.state = GameState.CUP_MATCH_TUTORIAL;
            }
            GlobalData.goToInterstital("tutorial", string.Empty);
        }
    }

    /// <summary>
    /// Every state other than MATCH_PREVIEW2 returns to SELECT_TACTIC1, including states this
    /// screen does not expect.
    /// </summary>
    public override void goBack()
    {
        if (base.jumpingScene) return;
        base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        if (GlobalData.state == GameState.MATCH_PREVIEW1)
        {
            base.jumpScene("select_tactic");
            GlobalData.state = GameState.SELECT_TACTIC1;
        }
        else if (GlobalData.state == GameState.MATCH_PREVIEW2)
        {
            base.jumpScene("select_tactic");
            GlobalData.state = GameState.SELECT_TACTIC2;
        }
        else
        {
            base.jumpScene("select_tactic");
            GlobalData.state = GameState.SELECT_TACTIC1;
        }
    }
}
