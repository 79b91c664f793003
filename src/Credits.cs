/*
 * Plays an endless slideshow of credit cards over a background box. The titles and credits arrays
 * are parallel, one entry per card, and drawText prints both entries of the current index into the
 * same rect, the title in red. Two iTween value tweens drive it: one moves anim_pos from 1 to 0 to
 * slide the card in from the right, the other fades anim_alpha from 0 to 1. When the slide
 * finishes, startAnimComplete picks the next index and schedules both tweens again after a
 * three-second hold.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Credits : DefaultGUI
{	
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject player;
	public Rect r;			
	public GUIStyle gs;
	public float anim_pos, anim_alpha;
	public int current, next;
	private GameObject playerobject;
	private string[] titles;
	private string[] credits;
		
	public Credits ()
	{	
		// Each title and the credit at the same index have the same number of lines: the title
		// fills the first line and pads with breaks, while the credit leaves its first line blank
		// when the title has text. Centered in one rect, the title therefore sits above the names;
		// the programming entry, for example, is three lines, the title on top and two names under
		// it.
		titles = new string[] {"", "Game Design:\n", "Programming:\n\n", "2D art:\n", "3D art:\n", "Animation:\n\n", "Music & sound effects:\n", "Database:\n\n", "QA Testers:\n\n\n\n\n", "Marketing:\n", "Community & support:\n\n", "", "Special Thanks:\n", "Dedicated to our kids:\n", ""};
		credits = new string[] {
			"a RenmeTra online production",
			"\nAlan Brook",
			"\nBen Carter\nAlan Brook",
			"\nChris Dale",
			"\nDan Evans",
			"\nEric Foster\nFrank Gale",
			"\nGary Hunt",
			"\nChris Dale\nHenry Irwin",			
			"\nIan Jones\nJack Kent\nHenry Irwin\nKevin Lane\nLeo Moss",
			"\nMark Nash",
			"\nNina Owen\nOlga Price",
			"Powered by Unity3D",
			"\nto all our Striker products fans",
			"\nTom, Ann, Sam, Sam, Max, Ned & Ray",
			"2010-2012 RenmeTra online"};
	}
	
	public override void CustomStart ()
	{
		has_bg = true;
		title_anim = true;
		bg = new GUIObject ("newGUI/pastilla_tria_camisetas", TextAnchor.MiddleCenter, 0,0, null);

		logo = new GUIObject ("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0,-30, null);

		player = new GUIObject (TextAnchor.MiddleRight, 60,0,300,600,false);
		playerobject = GameObject.Find ("player 1/player_normal_mesh");

		gs = new GUIStyle();
		gs.font = default_skin.font; gs.wordWrap = true;	
		r = new Rect (0,0,10,10);		
		anim_pos = 1;
		// The slide tween calls startAnimUpdate every step and startAnimComplete at its end, which
		// keeps the cycle going; the fade tween starts half a second later and lasts one second.
		iTween.ValueTo(gameObject, iTween.Hash("from",(1.0f), "to",(0.0f), "onupdate", "startAnimUpdate", "onstart", "start2AnimAlpha", "oncomplete", "startAnimComplete", "time", 2,"delay",0,"easetype","easeOutElastic"));										
		anim_alpha = 0;
		iTween.ValueTo(gameObject, iTween.Hash("from",(0.0f), "to",(1.0f), "onstart", "start2AnimAlpha", "onupdate", "startAnimAlpha", "time", 1,"delay",0.5f,"easetype","easeOutQuad"));
		buttons.Add(botPrev);		
	}		
	
	public override void startAnimUpdate (float size)
	{		
		// Copying next into current on every tween step makes the shown card change on the first
		// step of the slide, while anim_pos is near 1 and the card is drawn a full box width to
		// the right.
		current = next;
		anim_pos = size;
	}

	public override void start2AnimAlpha ()
	{
		anim_alpha = 0;
	}

	public override void startAnimAlpha (float size)
	{
		anim_alpha = size;
	}

	public override void startAnimComplete ()
	{	
		// Wraps back to the first card after the last, so with 15 entries index 14 is followed by
		// 0.
		next = current+1;
		if (next >= credits.Length) next = 0;
		// Both follow-up tweens wait three seconds, which is how long each card stays in place
		// before the next one slides in.
		iTween.ValueTo(gameObject, iTween.Hash("from",(1.0f), "to",(0.0f), "onupdate", "startAnimUpdate", "oncomplete", "startAnimComplete", "onstart", "start2AnimAlpha", "time", 2,"delay",3,"easetype","easeOutElastic"));
		iTween.ValueTo(gameObject, iTween.Hash("from",(0.0f), "to",(1.0f), "onupdate", "startAnimAlpha", "onstart", "start2AnimAlpha", "time", 1,"delay",3,"easetype","easeOutQuad"));
	}
	
	public override void CustomUpdate () {}
		
	public override void CustomGUI()
	{		
		bg.draw();
		logo.drawShrink(40);
		// anim_pos scales the x offset: at 1 the text starts one box width to the right of the
		// box, at 0 it is in place.
		drawText(0 + bg.rect.width*anim_pos, bg.rect.y, bg.rect.width,bg.rect.height,current, Color.black, TextAnchor.MiddleCenter);	
		player.draw ();
		if ((botPrev.button()) == true) goBack();
	}

	public override void drawText(float x, float y, float w, float h, int t, Color c, TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;
		gs.alignment = a;
		// Only the alpha of GUI.color is changed for the two labels and then put back, so controls
		// drawn afterwards keep their own alpha.
		Color alphacolor = GUI.color;
		float lastAlpha = alphacolor.a;
		alphacolor.a = anim_alpha;
		GUI.color = alphacolor;
		gs.normal.textColor = Color.red;
		GUI.Label(r, titles[t], gs);
		gs.normal.textColor = c;
		GUI.Label(r, credits[t], gs);
		alphacolor.a = lastAlpha;
		GUI.color = alphacolor;
	}

	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);		
		jumpScene("main_menu");
		GlobalData.state = GameState.MAINMENU;
	}
}
