/*
 * Draws labels with one shared GUI style that scales with screen width. The font is loaded on the
 * first call, and the anchor and colour can be overridden for a single call.
 */
using UnityEngine;

public class GuiStaticFunctions : MonoBehaviour {
	public static TextAnchor default_anchor = TextAnchor.MiddleCenter;
	public static GUIStyle textstyle = new GUIStyle();
	public static Color shadowColor = new Color(0.1f,0.1f,0.1f,0.7f);
	public static Color default_color = Color.white;
	public static Font font = null;
	public static Rect r = new Rect(0,0,10,10);
	
	public static void showLabel(float x, float y, float w, float h, float fs, string text, bool color){

		if (font == null){
			font = (Font)Resources.Load("newGUI/fontATope");
			textstyle.font = font;
			textstyle.wordWrap = true;
		}
		textstyle.normal.textColor = default_color;
		textstyle.alignment = default_anchor;		
		textstyle.wordWrap = true;		

		// The scale is fs/120 at an 800-pixel-wide screen and grows with the width; for example,
		// fs 60 on a 1600-pixel screen gives 0.5*2 = 1. The rect is divided by the scale because
		// GUI.matrix multiplies it back, so the position stays in screen pixels while the text
		// grows.
		float fontSize = fs/120.0f * (Screen.width/800.0f);
		r.x = x/fontSize;
		r.y = y/fontSize;
		r.width =  w/fontSize;
		r.height = h/fontSize;

		Matrix4x4 m = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, Vector3.one*fontSize);	

		if (color) textstyle.normal.textColor = Color.black;
		else textstyle.normal.textColor = Color.white;
		
		
		GUI.Label (r,text, textstyle);	
		
		// Restores the caller's matrix and resets the anchor and colour, so any override of
		// default_anchor or default_color lasts only one call.
		GUI.matrix = m;
		default_anchor = TextAnchor.MiddleCenter;
		default_color = Color.white;
	}
}
