/*
 * Screen that assigns input devices (touch, first pad, second pad) to team 1 and team 2, storing
 * each choice in GlobalData.controller_team1/2 as "touch", "pad1", "pad2" or an empty string for
 * none. Each device is drawn as a button in its own row. While a device is unassigned its button
 * sits at the screen centre, and once assigned it moves into the left box for team 1 or the right
 * box for team 2. Its x position therefore mirrors the stored string, and every change must update
 * both together. CustomStart clears the assignments and lays out the rows. When there is nothing
 * to choose, meaning no joysticks, or an OUYA with one, it assigns a device itself and jumps on at
 * once. CustomGUI handles touch clicks, stick pushes with a short debounce, and next/back. The
 * scene that follows depends on GlobalData.state.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SelectController : DefaultGUI
{
    public DefaultGUI.GUIObject bg;

    public DefaultGUI.GUIObject box;

    public DefaultGUI.GUIObject box2;

    public Rect rtitle;

    public Rect rtit1;

    public Rect rtit2;

    public Rect rbg1;

    public Rect rbg2;

    public Rect rbg3;

    public Color rbgcol;

    public Texture rbgtex;

    public DefaultGUI.GUIObject button_tactile;

    public DefaultGUI.GUIObject button_pad1;

    public DefaultGUI.GUIObject button_pad2;

    /// <summary>
    /// Real time of the last stick-driven assignment change, compared against changetimeout to
    /// debounce stick input.
    /// </summary>
    private float last_change;

    private float changetimeout;

    private bool two_joysticks;

    public SelectController()
    {
        // With a gap of 0.2 seconds, holding the stick over consecutive GUI passes cannot flip an
        // assignment back and forth.
        this.changetimeout = 0.2f;
    }

    public override void CustomStart()
    {
        this.rbgtex = Resources.Load("newGUI/blackBackGround") as Texture;
        this.rbgcol = new Color(0f, 0f, 0f, 0.4f);
        GlobalData.controller_team1 = string.Empty;
        GlobalData.controller_team2 = string.Empty;
        this.two_joysticks = false;
        // More than one reported joystick enables the second pad row in CustomGUI.
        if (Input.GetJoystickNames().Length > 1)
        {
            this.two_joysticks = true;
        }
        base.has_bg = true;
        base.title = "Select controls";
        base.title_anim = true;
        this.bg = new DefaultGUI.GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0f, 0f, null);
        this.box = new DefaultGUI.GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, -225f, 0f, null);
        this.box2 = new DefaultGUI.GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, 220f, 0f, null);
        this.rtitle = new Rect(this.box.rect.xMin, this.box.rect.yMin + 5f * DefaultGUI.yp, 310f * DefaultGUI.xp, 40f * DefaultGUI.yp);
        this.rtit1 = new Rect(this.box.rect.x + 20f * DefaultGUI.xp, this.box.rect.y, this.box.rect.width, 44f * DefaultGUI.yp);
        this.rtit2 = new Rect(this.box2.rect.x + 20f * DefaultGUI.xp, this.box2.rect.y, this.box2.rect.width, 44f * DefaultGUI.yp);
        this.button_tactile = new DefaultGUI.GUIObject("newGUI/boto_tactil", TextAnchor.MiddleCenter, 0f, -95f, null);
        this.button_pad1 = new DefaultGUI.GUIObject("newGUI/boto_pad", TextAnchor.MiddleCenter, 0f, 25f, null);
        this.button_pad2 = new DefaultGUI.GUIObject("newGUI/boto_pad", TextAnchor.MiddleCenter, 0f, 145f, null);
        // The touch row is not drawn on OUYA, so both pad rows move up 120 units, which is exactly
        // the gap between the 25 and -95 offsets; pad1 then takes the touch row's place.
        if (GlobalData.isOUYA)
        {
            this.button_pad1.rect.y = this.button_pad1.rect.y - 120f * DefaultGUI.yp;
            this.button_pad2.rect.y = this.button_pad2.rect.y - 120f * DefaultGUI.yp;
        }
        // Each dark strip runs from 20 units inside the left box to 20 units inside the right box
        // and is inset 5 units above and below its button row.
        this.rbg1 = new Rect(this.box.rect.xMin + 20f * DefaultGUI.xp, this.button_tactile.rect.yMin + 5f * DefaultGUI.yp, this.box2.rect.xMax - this.box.rect.xMin - 40f * DefaultGUI.xp, this.button_tactile.rect.height - 10f * DefaultGUI.yp);
        this.rbg2 = new Rect(this.box.rect.xMin + 20f * DefaultGUI.xp, this.button_pad1.rect.yMin + 5f * DefaultGUI.yp, this.box2.rect.xMax - this.box.rect.xMin - 40f * DefaultGUI.xp, this.button_pad1.rect.height - 10f * DefaultGUI.yp);
        this.rbg3 = new Rect(this.box.rect.xMin + 20f * DefaultGUI.xp, this.button_pad2.rect.yMin + 5f * DefaultGUI.yp, this.box2.rect.xMax - this.box.rect.xMin - 40f * DefaultGUI.xp, this.button_pad2.rect.height - 10f * DefaultGUI.yp);
        if (GlobalData.state != GameState.SELECT_CONTROL_TEAM2 && GlobalData.state != GameState.SELECT_CONTROL_TEAM2_PENALTIS)
        {
            GlobalData.controller_team2 = string.Empty;
        }
        if (GlobalData.controller_team1.Equals("touch"))
        {
            // Centres the button horizontally in the box: box.x + box.width/2 - button.width/2.
            // The team 2 branches use the same formula with box2.
            this.button_tactile.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_tactile.rect.width * 0.5f;
        }
        else if (GlobalData.controller_team1.Equals("pad1"))
        {
            this.button_pad1.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_pad1.rect.width * 0.5f;
        }
        else if (GlobalData.controller_team1.Equals("pad2"))
        {
            this.button_pad2.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_pad2.rect.width * 0.5f;
        }
        if (GlobalData.controller_team2.Equals("touch"))
        {
            this.button_tactile.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_tactile.rect.width * 0.5f;
        }
        else if (GlobalData.controller_team2.Equals("pad1"))
        {
            this.button_pad1.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_pad1.rect.width * 0.5f;
        }
        else if (GlobalData.controller_team2.Equals("pad2"))
        {
            this.button_pad2.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_pad2.rect.width * 0.5f;
        }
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
        // Auto-assignment happens only when there is no real choice and CustomInputManager.isMOGA
        // is false: touch with zero joysticks, pad1 for an OUYA with one. Team 2 gets nothing, and
        // the screen then takes the same scene route as the next button.
        if (Input.GetJoystickNames().Length == 0 || (GlobalData.isOUYA && Input.GetJoystickNames().Length == 1))
        {
            if (!CustomInputManager.isMOGA)
            {
                if (Input.GetJoystickNames().Length == 0)
                {
                    GlobalData.controller_team1 = "touch";
                }
                else
                {
                    GlobalData.controller_team1 = "pad1";
                }
                GlobalData.controller_team2 = string.Empty;
                if (GlobalData.state == GameState.SELECT_CONTROL_TEAM2)
                {
                    base.jumpScene("select_team");
                }
                else if (GlobalData.state == GameState.SELECT_CONTROL_TEAM2_PENALTIS)
                {
                    base.jumpScene("PenaltiesLevel");
                }
                else
                {
                    base.jumpScene("match_preview");
                }
            }
        }
    }

    public override void startAnimUpdate(float size)
    {
        this.bg.animAlpha(size);
        this.box.animAlpha(size);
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
        // Once a jump has started the screen neither draws nor handles input.
        if (base.jumpingScene)
        {
            return;
        }
        this.bg.draw();
        this.box.draw();
        this.box2.draw();
        GUI.Label(this.rtit1, "Team 1");
        GUI.Label(this.rtit2, "Team 2");
        // A touch click walks through the cases in order. If team 1 or team 2 holds touch, that
        // team releases it. Otherwise touch goes to team 1 if team 1 is free, or else to team 2.
        // Starting from empty, clicks alternate between assigning touch to team 1 and freeing it,
        // so touch reaches team 2 only while team 1 holds a pad.
        if (!GlobalData.isOUYA)
        {
            GUI.color = this.rbgcol;
            GUI.DrawTexture(this.rbg1, this.rbgtex, ScaleMode.StretchToFill);
            GUI.color = Color.white;
            if (this.button_tactile.button())
            {
                if (GlobalData.controller_team1.Equals("touch"))
                {
                    GlobalData.controller_team1 = string.Empty;
                    this.button_tactile.rect.x = Screen.width * 0.5f - this.button_tactile.rect.width * 0.5f;
                }
                else if (GlobalData.controller_team2.Equals("touch"))
                {
                    GlobalData.controller_team2 = string.Empty;
                    this.button_tactile.rect.x = Screen.width * 0.5f - this.button_tactile.rect.width * 0.5f;
                }
                else if (GlobalData.controller_team1.Equals(string.Empty))
                {
                    GlobalData.controller_team1 = "touch";
                    this.button_tactile.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_tactile.rect.width * 0.5f;
                }
                else if (GlobalData.controller_team2.Equals(string.Empty) && GlobalData.state == GameState.SELECT_CONTROL_TEAM2)
                {
                    GlobalData.controller_team2 = "touch";
                    this.button_tactile.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_tactile.rect.width * 0.5f;
                }
            }
        }
        // Realtime is used, so the 0.2 second gap holds regardless of Time.timeScale, and only
        // branches that change an assignment reset the timer.
        if (this.last_change + this.changetimeout < Time.realtimeSinceStartup)
        {
            // A left push on stick 0 moves pad1 one step leftwards. If team 2 holds pad1 it is
            // released to the centre, or else it is given to team 1 if team 1 is free. Moving pad1
            // from team 2 to team 1 therefore takes two pushes at least 0.2 seconds apart.
            if (CustomInputManager.GetAxis("X", 0) < -0.4f)
            {
                if (GlobalData.controller_team2.Equals("pad1"))
                {
                    GlobalData.controller_team2 = string.Empty;
                    this.button_pad1.rect.x = Screen.width * 0.5f - this.button_pad1.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
                else if (GlobalData.controller_team1.Equals(string.Empty))
                {
                    GlobalData.controller_team1 = "pad1";
                    this.button_pad1.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_pad1.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
            }
            else if (CustomInputManager.GetAxis("X", 0) > 0.4f)
            {
                if (GlobalData.controller_team1.Equals("pad1"))
                {
                    GlobalData.controller_team1 = string.Empty;
                    this.button_pad1.rect.x = Screen.width * 0.5f - this.button_pad1.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
                else if (GlobalData.controller_team2.Equals(string.Empty) && GlobalData.state == GameState.SELECT_CONTROL_TEAM2)
                {
                    GlobalData.controller_team2 = "pad1";
                    this.button_pad1.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_pad1.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
            }
            // Stick 1 drives pad2 with exactly the same rules that stick 0 applies to pad1.
            if (CustomInputManager.GetAxis("X", 1) < -0.4f)
            {
                if (GlobalData.controller_team2.Equals("pad2"))
                {
                    GlobalData.controller_team2 = string.Empty;
                    this.button_pad2.rect.x = Screen.width * 0.5f - this.button_pad2.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
                else if (GlobalData.controller_team1.Equals(string.Empty))
                {
                    GlobalData.controller_team1 = "pad2";
                    this.button_pad2.rect.x = this.box.rect.x + this.box.rect.width * 0.5f - this.button_pad2.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
            }
            else if (CustomInputManager.GetAxis("X", 1) > 0.4f)
            {
                if (GlobalData.controller_team1.Equals("pad2"))
                {
                    GlobalData.controller_team1 = string.Empty;
                    this.button_pad2.rect.x = Screen.width * 0.5f - this.button_pad2.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
                else if (GlobalData.controller_team2.Equals(string.Empty) && GlobalData.state == GameState.SELECT_CONTROL_TEAM2)
                {
                    GlobalData.controller_team2 = "pad2";
                    this.button_pad2.rect.x = this.box2.rect.x + this.box2.rect.width * 0.5f - this.button_pad2.rect.width * 0.5f;
                    this.last_change = Time.realtimeSinceStartup;
                }
            }
        }
        // The pad1 row is always drawn, while the pad2 row appears only when two joysticks were
        // detected in CustomStart.
        GUI.color = this.rbgcol;
        GUI.DrawTexture(this.rbg2, this.rbgtex, ScaleMode.StretchToFill);
        GUI.color = Color.white;
        this.button_pad1.draw();
        if (this.two_joysticks)
        {
            GUI.color = this.rbgcol;
            GUI.DrawTexture(this.rbg3, this.rbgtex, ScaleMode.StretchToFill);
            GUI.color = Color.white;
            this.button_pad2.draw();
        }
        if (DefaultGUI.botPrev.button() || CustomInputManager.GetButton("A", 0) || CustomInputManager.GetButton("A", 1))
        {
            this.goBack();
        }
        // Proceeding requires team 1 to have a device; team 2 may stay empty, which leaves that
        // team without a controller.
        if ((DefaultGUI.botNext.button() || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1)) && !GlobalData.controller_team1.Equals(string.Empty))
        {
            if (GlobalData.state == GameState.SELECT_CONTROL_TEAM2)
            {
                base.jumpScene("select_team");
            }
            else if (GlobalData.state == GameState.SELECT_CONTROL_TEAM2_PENALTIS)
            {
                base.jumpScene("PenaltiesLevel");
            }
            else
            {
                base.jumpScene("match_preview");
            }
        }
    }

    /// <summary>
    /// Back always goes to the main menu, whatever the current state.
    /// </summary>
    public override void goBack()
    {
        base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        base.jumpScene("main_menu");
    }
}
