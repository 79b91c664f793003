/*
 * Shows a static controls tutorial and then starts a match. After a short delay, a tap or
 * navigation input loads one of three stadium scenes at random. CustomGUI draws the background,
 * logo, energy bar and instruction text. The joystick help is hidden when GlobalData.Control is
 * "KIDS", and the start prompt blinks.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial : DefaultGUI {
    public DefaultGUI.GUIObject bg;
    public DefaultGUI.GUIObject logo;
    public DefaultGUI.GUIObject joystick;
    public DefaultGUI.GUIObject aureola;
    public DefaultGUI.GUIObject barra;
    public Rect r;
    public GUIStyle gs;
    private float start_time;

    override public void CustomStart() {
        start_time = Time.time;

        has_bg = true;
        title_anim = true;

        bg = new DefaultGUI.GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0, null);
        logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0, -100, null);

        joystick = new DefaultGUI.GUIObject("newGUI/joystick", TextAnchor.MiddleLeft, 90, 0, null);
        aureola = new DefaultGUI.GUIObject("newGUI/joystick_aureola", TextAnchor.MiddleLeft, 30, 0, null);

        barra = new DefaultGUI.GUIObject("strikerGui/strikerHUD/barra_energia", TextAnchor.MiddleRight, 20, 0, null);

        gs = new GUIStyle();
        gs.font = default_skin.font;
        gs.wordWrap = true;

        r = new Rect(0, 0, 10, 10);

        // Sets main_menu as the screen the back button returns to.
        back_button = "main_menu";
    }


    override public void startAnimUpdate(float size) {
        bg.animAlpha(size);
    }

    override public void CustomUpdate() {
        if (Input.GetMouseButton(0)||navigateAny())
        if (!(Time.time - start_time <= 0.5f)) {
            // The int overload's upper bound is exclusive, so this picks 0, 1 or 2 with equal
            // chance, for day, night or dawn.
            int r = Random.RandomRange(0, 3);
            if (r == 0) jumpScene("dayStadiumLevel");
            else if (r == 1) jumpScene("nightStadiumLevel");
            else  jumpScene("dawnStadiumLevel");
        }
    }

    override public void CustomGUI() {
        bg.draw();

        logo.drawShrink(110);
        if (GlobalData.Control != "KIDS") {
            joystick.draw();
            aureola.draw();
        }
        barra.draw();

        if (GlobalData.Control != "KIDS") {
            drawText(aureola.rect.xMax + 10 * xp, aureola.rect.yMin, 300 * xp, 300 * yp, "DIRECTION CONTROL", Color.red, TextAnchor.UpperLeft);
            drawText(aureola.rect.xMax + 10 * xp, aureola.rect.yMin + 30 * yp, 200 * xp, 300 * yp, "Use the direction control to move your player", Color.black, TextAnchor.UpperLeft);
        }

        // This text sits 250 scaled units left of the energy bar, on the same line as the halo.
        drawText(barra.rect.xMin - 250 * xp, aureola.rect.yMin, 240 * xp, 300 * yp, "Use a short tap to pass, tackle or jump, do a long tap for goal shoot", Color.black, TextAnchor.UpperRight);

        drawText(aureola.rect.xMax + 90 * xp, aureola.rect.yMin + 150 * yp, 400 * xp, 300 * yp, "ACTION", Color.red, TextAnchor.UpperLeft);
        drawText(aureola.rect.xMax + 90 * xp, aureola.rect.yMin + 180 * yp, 400 * xp, 300 * yp, "Press the right side of the screen to pass, jump, shoot or tackle", Color.black, TextAnchor.UpperLeft);

        // Shows the prompt in every other half unit of diffTime. For example, 0.7 gives floor(1.4)
        // = 1, which is odd, so the prompt is shown, and 1.2 gives 2, so it is hidden.
        if (Mathf.Floor(diffTime * 2) % 2 != 0) {
            drawText(0, bg.rect.yMax + 30 * yp, Screen.width, 30 * yp, "Touch the screen to start the game!", Color.red, TextAnchor.UpperCenter);
        }
    }

    /// <summary>
    /// Reuses the single rect r and style gs for every label, setting their bounds, color and
    /// alignment on each call.
    /// </summary>
    override public void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a) {
        r.xMin = x;
        r.yMin = y;
        r.xMax = x + w;
        r.yMax = y + h;
        gs.normal.textColor = c;
        gs.alignment = a;
        GUI.Label(r, t, gs);
    }

}
