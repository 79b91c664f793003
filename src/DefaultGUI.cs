/*
 * Draws and drives menu screens built on Unity's immediate-mode GUI, with subclasses filling in
 * the Custom hooks. Start loads one static skin and a set of layout objects shared by every
 * screen, sizes the background, then runs iTween fades. Update handles back keys, horizontal
 * drag-to-page scrolling and keyboard or joystick focus movement. OnGUI draws the background, the
 * subclass content, the title and the scene-change overlay. Layout works in a 960-unit-wide
 * virtual space scaled by the static xp and yp factors, which getRectSize and GUIObject use to
 * turn anchors and offsets into pixel rects, while focus and selection reach each GUIObject
 * through its has_focus and selected flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DefaultGUI : MonoBehaviour
{
	/// <summary>
	/// Null until the first loadSkin call; its null check makes the loading in loadSkin happen
	/// once, since all these static fields are shared by every screen.
	/// </summary>
	protected static GUISkin default_skin;
	private static Texture textfondo;
	protected static Texture textoverlay;
	protected static GUIObject botNext;
	protected static GUIObject botPrev;
	protected static GUIObject cornerTop;
	protected static GUIObject cornerBottom;
	protected static GUIObject headerBar;

	protected static GUIObject ouya_o;
	protected static GUIObject ouya_u;
	protected static GUIObject ouya_y;
	protected static GUIObject ouya_a;
	
	protected static bool joysticks_available;
	
	/// <summary>
	/// Both are filled in Start from the background texture's aspect ratio; only fullRect is used
	/// by showBG.
	/// </summary>
	protected Rect bgRect = new Rect();
	protected Rect fullRect = new Rect();
	/// <summary>
	/// Whole screen in pixels, captured only on the first loadSkin call; it covers the overlay and
	/// the Loading label.
	/// </summary>
	protected static Rect fullWindowRect;
	/// <summary>
	/// Virtual canvas size: loadSkin keeps the width at 960 and derives the height from the screen
	/// aspect, so xp and yp end up equal.
	/// </summary>
	protected static float finalw = 960;
	protected static float finalh = 480;
	/// <summary>
	/// When non-null, OnGUI draws it in the header bar at full opacity.
	/// </summary>
	protected string title;
	/// <summary>
	/// Reset to false in Start just before CustomStart, so a subclass sets it there to get the
	/// header and corner slide-in.
	/// </summary>
	protected bool title_anim;
	/// <summary>
	/// Global GUI opacity, eased from 0 to 1 over one second after Start by alphaUpdate.
	/// </summary>
	private float alpha;
	protected static float xp;
	protected static float yp;
	protected float startTime;
	protected float diffTime;

	/// <summary>
	/// Holds prev or next while fireButtonAnim's pulse runs, steering buttonUpdate to the matching
	/// shared button; empty otherwise.
	/// </summary>
	protected string anim_button_name = "";
	protected Rect anim_button_rect; 
	protected Rect anim_button_init;
	protected Rect anim_button_final;
	
	/// <summary>
	/// Subclasses set has_scrolling, scrollWidth (page width in virtual units) and scrollCount
	/// (number of pages) to enable paging in Update; scrollOffset is in pixels, and page n settles
	/// at -n*scrollWidth*xp.
	/// </summary>
	protected bool has_scrolling = false;
	protected bool scrolling;
	private float scrollStart;
	protected float scrollOffset = 0.0f;
	protected float scrollCurrent = 0.0f;
	/// <summary>
	/// Page index as a non-positive number: 0 for the first page and -(scrollCount-1) for the last.
	/// </summary>
	protected int scrollCurrentSelection = 0;
	protected float scrollWidth;
	protected float scrollDest;
	protected float scrollCount;
	protected Rect scrollRect;
	private float lastCw;

	protected string back_button = "exit";
	protected bool has_bg;
	/// <summary>
	/// Real time of the last accepted navigation input; navigate ignores input until 0.2 s have
	/// passed since it.
	/// </summary>
	public float last_move_time;
	/// <summary>
	/// Extra margin in virtual units, 20 when the isOUYA flag is set and 0 otherwise, added to the
	/// back, next and header offsets.
	/// </summary>
	public static float ouya_offset;
	
	/// <summary>
	/// Worked numbers for a 1280x720 screen: proportion 1.778, finalh 540, xp = yp = 1.333.
	/// Everything inside the null check runs once; the two button rects after it are recomputed on
	/// every call from the current xp and yp.
	/// </summary>
	public static void loadSkin() {
		if(default_skin == null) {
			mobileIntegration.inicializar(GlobalData.getUrlCurrent(), GlobalData.isLite);
			LocaleManager.loadCurrentLocale();
			float proportion = (float)Screen.width / Screen.height;
			finalw = 960;
			finalh = (finalw) / proportion;
			
			xp = Screen.width / finalw;
			yp = Screen.height / finalh;
		
			default_skin  = (GUISkin)Resources.Load("newGUI/default");			
			// Picks one of four fonts by pixel width: up to 640, up to 900, up to 1024, then
			// anything wider; for example an 800-wide screen takes font800.
			if(Screen.width <= 640)
				default_skin.font = (Font)Resources.Load("newGUI/font640");
			else if(Screen.width <= 900)
				default_skin.font = (Font)Resources.Load("newGUI/font800");
			else if(Screen.width <= 1024)
				default_skin.font = (Font)Resources.Load("newGUI/font1024");
			else
				default_skin.font = (Font)Resources.Load("newGUI/font1280");
		
			if(esAS())
				textfondo = (Texture)Resources.Load("newGUI/fondo_strikersoccer_blanco02");
			else
				textfondo = (Texture)Resources.Load("newGUI/fondo_strikersoccer_blanco02");
			
			textoverlay = (Texture)Resources.Load("newGUI/overlay");
			fullWindowRect = new Rect(0,0, Screen.width, Screen.height);
			
			ouya_offset = 0;
			if(GlobalData.isOUYA)
				ouya_offset += 20;
			
			// Back and next take their texture from the style's normal background, anchored to the
			// bottom corners 15 and 17 units in plus ouya_offset; the style name gets an _ouya
			// suffix when the flag is set.
			botPrev = new GUIObject("", TextAnchor.LowerLeft, 15 + ouya_offset, 17 + ouya_offset, default_skin.GetStyle("backbutton"+(!GlobalData.isOUYA?"":"_ouya")));
			botNext = new GUIObject("", TextAnchor.LowerRight, 15 + ouya_offset, 17 + ouya_offset, default_skin.GetStyle("nextbutton"+(!GlobalData.isOUYA?"":"_ouya")));
			
			cornerTop = new GUIObject("newGUI/corner_top", TextAnchor.UpperLeft, 0, 0, null);
			cornerBottom = new GUIObject("newGUI/corner_bot", TextAnchor.LowerRight, 0, 0, null);
			
			headerBar = new GUIObject("", TextAnchor.UpperLeft, 0, 12 + ouya_offset, default_skin.GetStyle("header"));

			// These glyphs exist only when the flag is set, so showOUYAButton must only be called
			// in that case.
			if(GlobalData.isOUYA)
			{
				ouya_o = new GUIObject("newGUI/ouya_o", TextAnchor.UpperLeft, 0, 0, null);
				ouya_u = new GUIObject("newGUI/ouya_u", TextAnchor.UpperLeft, 0, 0, null);
				ouya_y = new GUIObject("newGUI/ouya_y", TextAnchor.UpperLeft, 0, 0, null);
				ouya_a = new GUIObject("newGUI/ouya_a", TextAnchor.UpperLeft, 0, 0, null);
			}
		}
		
		botPrev.rect = getRectText(botPrev.tx, TextAnchor.LowerLeft, 15 + ouya_offset, 17 + ouya_offset);
		botNext.rect = getRectText(botNext.tx, TextAnchor.LowerRight, 15 + ouya_offset, 17 + ouya_offset);
	}
	
	/// <summary>
	/// Maps O, U, Y or A to the matching glyph, moves its rect's top-left corner to the given pixel
	/// position and draws it shrunk by a 20-unit margin.
	/// </summary>
	public static void showOUYAButton(float x, float y, string button)
	{
		GUIObject obj = null;
		
		if(button == "O")
			obj = ouya_o;
		else if(button == "U")
			obj = ouya_u;
		else if(button == "Y")
			obj = ouya_y;
		else if(button == "A")
			obj = ouya_a;
		
		obj.rect.x = x;
		obj.rect.y = y;
		
		obj.drawShrink(20);
	}
	
	public static bool esAS() {
		return false;
	}

	public virtual void showBG() {
		GUI.DrawTexture(fullRect, textfondo);
	}

	/// <summary>
	/// iTween onupdate target taking 0 to 1: fades the header bar in and slides it from off the
	/// left edge to its offset; iTween finds it by its string name.
	/// </summary>
	public virtual void headerUpdate(float size) {
		headerBar.animAlpha(size);
		headerBar.animAppearLeft(size);
	}

	public virtual void cornerUpdate(float size) {
		cornerTop.animAppearLeft(size);
		cornerBottom.animAppearRight(size);
	}

	public virtual void alphaUpdate(float size) {
		alpha = size;
	}

	protected bool jumpingScene = false;
	private string jumpDestScene = "";
	private float jumpSceneAlpha  = 0.0f;

	/// <summary>
	/// Fades the overlay from 0 to 1 over 0.25 s, then jumpSceneComplete loads dest; iTween calls
	/// jumpSceneUpdate and jumpSceneComplete by these string names on the GameObject, so renaming
	/// either breaks the fade.
	/// </summary>
	public virtual void jumpScene(string dest) {
		jumpDestScene = dest;
		jumpingScene = true;
		iTween.ValueTo(gameObject, new Hashtable {{"from",0.0f},{"to",1.0f},{"onupdate","jumpSceneUpdate"},{"oncomplete","jumpSceneComplete"},{"time",0.25f},{"easetype","easeOutQuad"}});
	}

	public virtual void jumpSceneUpdate(float size) {
		jumpSceneAlpha = size;
	}

	/// <summary>
	/// Shared by both fades: after jumpScene the destination is set and the level loads, while
	/// after the opening fade from Start it is still empty, so the overlay is just switched off.
	/// </summary>
	public virtual void jumpSceneComplete() {
		if(jumpDestScene != "") {
			Application.LoadLevel(jumpDestScene);
		} else {
			jumpingScene = false;
		}
	}

	/// <summary>
	/// Order matters: loadSkin must run before the textfondo size is read, and title_anim is
	/// cleared before CustomStart so the subclass can turn on the header animation.
	/// </summary>
	public virtual void Start() {
		Application.targetFrameRate = 30;
		Input.ResetInputAxes();
		// Pushes the last move half a second ahead, so with navigate's 0.2 s gap no focus input is
		// accepted for about 0.7 s after the screen starts.
		last_move_time = Time.realtimeSinceStartup+0.5f;
		
		mobileIntegration.trackPageView(Application.loadedLevelName);
		
		scrollRect = new Rect(0,0,Screen.width,Screen.height);
		
		loadSkin();

		// Scales the background to the screen width keeping its aspect: a 1024x512 texture on
		// 1280x720 gives h = 640 and y = 40, so bgRect starts at 40 and fullRect at 80.
		float w = Screen.width;
		float h = w*textfondo.height/ textfondo.width;
		float y = (Screen.height-h)/2;
		
		bgRect = new Rect(0, y, w,h);
		fullRect = new Rect(0, y*2, w,h);
		
		title_anim = false;
		
		CustomStart();

		if(title_anim)
		{
			iTween.ValueTo(gameObject, new Hashtable {{"from",0.0f},{"to",1.0f},{"onupdate","headerUpdate"},{"time",1},{"easetype","easeInQuint"}});
			iTween.ValueTo(gameObject, new Hashtable {{"from",0.0f},{"to",1.0f},{"onupdate","cornerUpdate"},{"time",0.5f},{"easetype","easeInQuint"}});
		}

		iTween.ValueTo(gameObject, new Hashtable {{"from",0.0f},{"to",1.0f},{"onupdate","alphaUpdate"},{"time",1},{"easetype","easeOutCubic"}});

		// The screen opens under a fully opaque overlay that fades to 0 in 0.25 s;
		// jumpSceneComplete then clears jumpingScene because no destination is set.
		jumpingScene = true;
		jumpSceneAlpha = 1;
		iTween.ValueTo(gameObject, new Hashtable {{"from",1.0f},{"to",0.0f},{"onupdate","jumpSceneUpdate"},{"oncomplete","jumpSceneComplete"},{"time",0.25f},{"easetype","easeOutQuad"}});

		mobileIntegration.hideAd();
		
		startTime = Time.realtimeSinceStartup;
	}
	
	public virtual void goBack() {
	}

	/// <summary>
	/// Runs back keys first, then drag scrolling, then focus navigation, then the subclass hook.
	/// </summary>
	public virtual void Update() {
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
				goBack();
		}
		
		if(has_scrolling)
		{
			// A press inside scrollRect (the full screen) starts a drag; scrollCurrent holds the
			// live horizontal displacement in pixels until release.
			if(Input.GetMouseButtonDown(0) && scrollRect.Contains(Input.mousePosition))
			{
				scrolling = true;
				scrollStart = Input.mousePosition.x;
			}
			
			if(scrolling)
			{
				if(Input.GetMouseButton(0))
					scrollCurrent = Input.mousePosition.x - scrollStart;
				else
				{
					scrolling = false;
					// On release the drag is folded into scrollOffset and snapped to the nearest
					// page: with scrollWidth 300 and xp 1.333 a page is 400 px, an offset of -650
					// rounds to page -2, and with scrollCount 2 it is clamped to -1, giving
					// scrollDest -400.
					scrollOffset += scrollCurrent;
					scrollCurrent = 0;
					
					lastCw = Mathf.Round(scrollOffset/((scrollWidth)*xp));
					
					if(lastCw > 0)
						lastCw = 0;
					
					if(lastCw < -(scrollCount - 1))
						lastCw = -(scrollCount - 1);
					
					scrollCurrentSelection = (int)lastCw;
										
					scrollDest = lastCw*(scrollWidth*xp);
				}
			}
			else
			{
				// Eases toward scrollDest by 5*deltaTime of the remaining gap each frame, about a
				// sixth at 30 fps, and stops once within 1 px.
				if(Mathf.Abs(scrollDest - scrollOffset) > 1)
					scrollOffset += Time.deltaTime*50*(scrollDest - scrollOffset)/10;
			}
		}
		
		navigate();

		CustomUpdate();
	}
	
	/// <summary>
	/// Translates all following GUI drawing so page 0 is centred on screen and shifted by the
	/// settled and live drag offsets; endScroll must follow to restore the identity matrix before
	/// other GUI is drawn.
	/// </summary>
	public virtual void startScroll()
	{
		Vector3 cscroll = new Vector3(scrollOffset+scrollCurrent+(Screen.width/2 - (scrollWidth*xp)/2), 0, 0);
		GUI.matrix = Matrix4x4.TRS(cscroll, Quaternion.identity, Vector3.one);
	}
	
	public virtual void endScroll()
	{
		GUI.matrix = Matrix4x4.identity;
	}

	public virtual void OnGUI() {
		// Nothing is drawn while the promoPanel GameObject of that singleton is active.
		if(RenmeTraCrosspromo.Instance.promoPanel.activeSelf)
			return;
		
		diffTime = Time.realtimeSinceStartup - startTime;
		
		GUI.skin = default_skin;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		if(has_bg)
		{
			showBG();
			cornerTop.draw();
			cornerBottom.draw();
		}

		// Re-asserts focus on the selected button every GUI pass before CustomGUI draws the
		// buttons, because buttonFocus clears has_focus each time it draws.
		if(buttons.Count > 0)
			highlightButton();

		CustomGUI();

		// The alpha is reset after CustomGUI, which may have changed GUI.color, and the title then
		// draws fully opaque regardless of the fade.
		col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		if(title != null) {
			col = GUI.color;
			col.a = 1;
			GUI.color = col;
			headerBar.draw(title);
		}

		if(jumpingScene)
		{
			col = GUI.color;
			col.a = jumpSceneAlpha;
			GUI.color = col;
			GUI.DrawTexture(fullWindowRect, textoverlay, ScaleMode.StretchToFill);
			
			// The Loading label fades in over the top half of the overlay's range: overlay alpha
			// 0.75 gives label alpha 0.5, and 1 gives 1.
			if(jumpSceneAlpha > 0.5f)
			{
				col = GUI.color;
				col.a = (jumpSceneAlpha-0.5f)*2;
				GUI.color = col;
				GUI.Label(fullWindowRect, "Loading...", "centeredlabel");
			}
		}
	}

	/// <summary>
	/// Empty hooks for subclasses: CustomStart runs inside Start, CustomUpdate at the end of
	/// Update, CustomGUI in the middle of OnGUI.
	/// </summary>
	public virtual void CustomStart() {}
	public virtual void CustomUpdate() {}
	public virtual void CustomGUI() {}
	public virtual void startAnimUpdate(float size) {}
	public virtual void startAnimUpdate2(float size) {}
	public virtual void startSkipUpdate(float size) {}
	public virtual void startAnimAlpha(float size) {}
	public virtual void start2AnimAlpha() {}
	public virtual void startAnimComplete() {}
	public virtual void saveState() {}
	public virtual void DoMyWindow(int wid) {}
	public virtual IEnumerator downloadTexture() { yield break; }
	public virtual void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a) {}
	public virtual void drawText(float x, float y, float w, float h, int t, Color c, TextAnchor a) {}
	public virtual void showPartido(Partido p, Rect r, float extra, int fase, int pos) {}

	public static Rect getRectText(Texture tex, TextAnchor anchor) {
		return getRectText(tex, anchor, 0, 0);
	}

	/// <summary>
	/// Sizes the rect from the texture's pixel size times xp and yp, or 350x40 virtual units when
	/// the texture is null, then positions it with getRectSize.
	/// </summary>
	public static Rect getRectText(Texture tex, TextAnchor anchor, float offsetx, float offsety) {
		float width;
		float height;
		
		if(tex == null)
		{
			width = 350*xp;
			height = 40*yp;
		}
		else
		{
			width = tex.width*xp;
			height = tex.height*yp;
		}


		return getRectSize(anchor, offsetx, offsety, width, height);
	}

	/// <summary>
	/// Offsets are virtual units scaled by xp and yp and measured inward from the anchored edge,
	/// while w and h are already pixels. LowerCenter and UpperCenter ignore offsetx, and the Middle
	/// anchors add their offsets to the centred position. Example at xp = yp = 1.333 on 1280x720:
	/// LowerRight with w 100, h 50 and offsets 15, 17 gives x = 1280-100-20 = 1160 and y =
	/// 720-50-22.7 = 647.3.
	/// </summary>
	public static Rect getRectSize(TextAnchor anchor, float offsetx, float offsety, float w, float h) {
		float x = 0;
		float y = 0;

		switch(anchor)
		{
			case TextAnchor.LowerCenter:
				x = Screen.width/2-w/2; 
				y = (Screen.height-h-offsety*yp); 
			break;

			case TextAnchor.LowerLeft:
				x = offsetx*xp; 
				y = (Screen.height-h-offsety*yp); 
			break;

			case TextAnchor.LowerRight:
				x = Screen.width-w-offsetx*xp; 
				y = (Screen.height-h-offsety*yp); 
			break;

			case TextAnchor.MiddleCenter:
				x = Screen.width/2-w/2+offsetx*xp; 
				y = Screen.height/2-h/2+offsety*yp; 
			break;

			case TextAnchor.MiddleLeft:
				x = offsetx*xp; 
				y = Screen.height/2-h/2+offsety*yp; 
			break;

			case TextAnchor.MiddleRight:
				x = Screen.width-w-offsetx*xp; 
				y = Screen.height/2-h/2+offsety*yp; 
			break;

			case TextAnchor.UpperCenter:
				x = Screen.width/2-w/2; 
				y = offsety*yp;
			break;

			case TextAnchor.UpperLeft:
				x = offsetx*xp; 
				y = offsety*yp;
			break;

			case TextAnchor.UpperRight:
				x = Screen.width-w-offsetx*xp; 
				y = offsety*yp;
			break;
		}

		return new Rect(x, y, w, h);
	}

	/// <summary>
	/// iTween onupdate target receiving the interpolated Rect; writes it into the shared back or
	/// next button so the pulse shows on the next draw.
	/// </summary>
	public virtual void buttonUpdate(Rect r) {
		anim_button_rect = r;

		if(anim_button_name == "prev")
			botPrev.rect = r;
		else if (anim_button_name == "next")
			botNext.rect = r;
	}

	/// <summary>
	/// Pulses a button: grows the rect by 15 units on every side over 0.1 s, then buttonFase2
	/// shrinks it back over 0.1 s and buttonComplete clears the name. For a 100x50 px rect at xp =
	/// yp = 1 the peak is 130x80, shifted 15 px up and left.
	/// </summary>
	public virtual void fireButtonAnim(string bname, Rect initrect) {
		anim_button_name = bname;
		anim_button_rect = initrect;
		anim_button_init = initrect;
		float amm = 15;
		anim_button_final = new Rect(initrect.xMin-amm*xp, initrect.yMin-amm*yp, initrect.width+2*amm*xp, initrect.height+2*amm*yp);

		iTween.ValueTo(gameObject, new Hashtable {{"from",anim_button_init},{"to",anim_button_final},{"onupdate","buttonUpdate"},{"oncomplete","buttonFase2"},{"time",0.1f},{"easetype","easeInQuad"}});
	}

	public virtual void buttonFase2() {
		iTween.ValueTo(gameObject, new Hashtable {{"from",anim_button_final},{"to",anim_button_init},{"onupdate","buttonUpdate"},{"oncomplete","buttonComplete"},{"time",0.1f},{"easetype","easeOutQuad"}});
	}

	public virtual void buttonComplete() {
		anim_button_name = "";
	}
	
	//controls
	public List<GUIObject> buttons = new List<GUIObject>();
	/// <summary>
	/// Index into buttons of the focused entry; goMoveButton only moves it to an object whose
	/// is_button flag is set.
	/// </summary>
	public int button_selected = 0;
	/// <summary>
	/// Becomes true only in a navigate pass where no direction, select or back input fires, so
	/// holding select calls selectButton once.
	/// </summary>
	public bool navigateReleased = true;

	/// <summary>
	/// Checks inputs in a fixed priority (left, right, up, down, select, back) and accepts at most
	/// one every 0.2 s; axes count once past 0.4 in either direction, read for both GetAxis calls.
	/// </summary>
	public virtual void navigate() {
		if(buttons.Count <= 0)
			return;

		if(Time.realtimeSinceStartup - last_move_time <= 0.2f)
			return;
			
		if(Input.GetKeyDown(KeyCode.LeftArrow) || CustomInputManager.GetAxis("X") < -0.4f || CustomInputManager.GetAxis("X",1) < -0.4f)
		{
			last_move_time = Time.realtimeSinceStartup;
			goLeftButton();
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow) || CustomInputManager.GetAxis("X") > 0.4f || CustomInputManager.GetAxis("X",1) > 0.4f)
		{
			last_move_time = Time.realtimeSinceStartup;
			goRightButton();
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow) || CustomInputManager.GetAxis("Y") < -0.4f || CustomInputManager.GetAxis("Y",1) < -0.4f)
		{
			last_move_time = Time.realtimeSinceStartup;
			goUpButton();
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow) || CustomInputManager.GetAxis("Y") > 0.4f || CustomInputManager.GetAxis("Y",1) > 0.4f)
		{
			last_move_time = Time.realtimeSinceStartup;
			goDownButton();
		}
		else if (navigateSelect())
		{
			if(navigateReleased)
			{
				navigateReleased = false;
				last_move_time = Time.realtimeSinceStartup;
				selectButton();
			}
		}
		else if (navigateBack())
		{
			last_move_time = Time.realtimeSinceStartup;
			goBack();
		}
		else
		{
			navigateReleased = true;
		}
	}
	
	public virtual bool navigateSelect()
	{
		bool value = Input.GetKeyDown(KeyCode.Return);
		
		if(!value)
		{
			value = CustomInputManager.GetButton("O");
		}
		
		if(!value)
		{
			value = CustomInputManager.GetButton("O",1);
		}
		
		return value;
	}
	
	public virtual bool navigateBack()
	{
		bool value = Input.GetKeyDown(KeyCode.Tab);
					
		if(!value)
		{
			value = Input.GetKeyDown(KeyCode.Backspace);
		}
		
		if(!value)
		{
			value = CustomInputManager.GetButton("A");
		}
		
		if(!value)
		{
			value = CustomInputManager.GetButton("A",1);
		}
		
		return value;
	}
	
	public virtual bool navigateAny()
	{	
		bool value = Input.anyKeyDown;
		
		if(!value)
		{
			value = CustomInputManager.GetButton("O");
		}
		
		if(!value)
		{
			value = CustomInputManager.GetButton("O",1);
		}
		
		return value;
	}
	
	public virtual bool navigateStart()
	{
		bool value = Input.GetKeyDown(KeyCode.Escape);
		
		if(!value)
		{
			value = CustomInputManager.GetButton("A");
		}
		
		if(!value)
		{
			value = CustomInputManager.GetButton("A",1);
		}
		
		return value;
	}

	/// <summary>
	/// Quantises a pixel coordinate into 20 bands across the given screen dimension, so nearby
	/// buttons compare equal: x = 500 on a 1280-wide screen gives round(500/64) = 8.
	/// </summary>
	private float valorate(float val1, float val2) {
		return Mathf.Round(val1/(val2/20));
	}

	private float getCoordinateValue(GUIObject but, bool vertical_axis) {
		return (vertical_axis ? valorate(but.cy(), Screen.height) : valorate(but.cx(), Screen.width));
	}
	
	/// <summary>
	/// Picks the next focus in two passes over band coordinates. The first finds the nearest band
	/// along the move axis among other is_button objects that lie ahead and whose distance along
	/// the axis exceeds their distance across it, roughly a 45-degree cone. The second looks at
	/// every button in that band and keeps the one closest across the axis. Vertical moves use GUI
	/// coordinates, where y grows downward, so up is a negative move.
	/// </summary>
	private void goMoveButton(bool positive_move, bool vertical_axis) {
		int button_destNear = -1;
		// Best band along the axis so far: it starts at 9999 for forward moves and 0 for backward,
		// and each accepted candidate tightens it.
		float limit_feasible_distance_near = positive_move ? 9999 : 0.0f;
		float button_this_horizontal_value = getCoordinateValue(buttons[button_selected], vertical_axis);
		float button_this_vertical_value = getCoordinateValue(buttons[button_selected], !vertical_axis);

		for(int i = 0; i < buttons.Count; i++)
		{
			if((i != button_selected && buttons[i].is_button))
			{
				float button_other_horizontal_value = getCoordinateValue(buttons[i], vertical_axis);
				if((!positive_move && button_this_horizontal_value > button_other_horizontal_value && limit_feasible_distance_near < button_other_horizontal_value) || (positive_move && button_this_horizontal_value < button_other_horizontal_value && limit_feasible_distance_near > button_other_horizontal_value))
				{
					float button_other_vertical_value = getCoordinateValue(buttons[i], !vertical_axis);

					if(Mathf.Abs(button_this_horizontal_value-button_other_horizontal_value) > Mathf.Abs(button_this_vertical_value-button_other_vertical_value))
					{
						button_destNear = i;
						limit_feasible_distance_near = button_other_horizontal_value;
					}
				}
			}
		}

		if(button_destNear >= 0)
		{
			float limit_feasible_vertical_distance_far = 10000;
			for(int i = 0; i < buttons.Count; i++)
			{
				if((i != button_selected && buttons[i].is_button) && getCoordinateValue(buttons[i], vertical_axis) == limit_feasible_distance_near)
				{
					float button_other_vertical_value2 = Mathf.Abs(getCoordinateValue(buttons[i], !vertical_axis) - button_this_vertical_value);

					// The not-greater-or-equal test keeps the first button at the smallest cross
					// distance; later ties are not taken.
					if(!(button_other_vertical_value2 >= limit_feasible_vertical_distance_far))
					{
						button_destNear = i;
						limit_feasible_vertical_distance_far = button_other_vertical_value2;
					}
				}
			}
			
			button_selected = button_destNear;
			CustomNavigation();
		}
	}

	public virtual void goUpButton() {
		goMoveButton(false, true);
	}
	
	public virtual void goDownButton() {
		goMoveButton(true, true);
	}
	
	public virtual void goRightButton() {
		goMoveButton(true, false);
	}

	public virtual void goLeftButton() {
		goMoveButton(false, false);
	}

	public virtual void highlightButton() {
		buttons[button_selected].has_focus = true;
	}

	/// <summary>
	/// Marks the focused button; its buttonFocus returns true once on its next draw and clears the
	/// flag.
	/// </summary>
	public virtual void selectButton() {
		buttons[button_selected].selected = true;
	}
	
	public virtual void CustomNavigation() {}

	
	/// <summary>
	/// Holds one texture or style element in pixel space: a rect built from an anchor and virtual
	/// offsets, an optional alternate texture, its own alpha and the flags that navigation sets.
	/// </summary>
	[Serializable]	
	public class GUIObject
	{
		public Texture tx;
		public Texture tx2;
		public Rect rect;
		public GUIStyle st;
		/// <summary>
		/// Last value passed to setTexture; 1 means the primary texture.
		/// </summary>
		public int state = 1;
		public string label;
		public Rect rect_shrink;
		/// <summary>
		/// Constructor offsets kept in virtual units so the animAppear methods can rebuild the
		/// rect.
		/// </summary>
		public float offx;
		public float offy;

		public float alpha = 1;
		
		public bool has_focus;
		public bool selected;
		public bool is_button;

		/// <summary>
		/// width and height are virtual units scaled here by xp and yp; the texture is one of two
		/// fixed render textures chosen by big, and st is an empty style.
		/// </summary>
		public GUIObject(TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big) {
			st = new GUIStyle();
			rect = getRectSize(anchor, offsetx, offsety, width*xp, height*yp);
			offx = offsetx;
			offy = offsety;
	
			if(big)
				tx = (Texture)Resources.Load("newGUI/renderTextBig");
			else
				tx = (Texture)Resources.Load("newGUI/renderText");
				
			renderRect = new Rect(0,0,tx.width,tx.height);
			rect_shrink = new Rect(0, 0, 0, 0);
		}
	
		/// <summary>
		/// With no style the given texture becomes the normal background; with a style the texture
		/// comes from the style instead and tex goes unused.
		/// </summary>
		public GUIObject(Texture2D tex, TextAnchor anchor, float offsetx, float offsety, GUIStyle style) {
			label = "";
			if(style == null)
			{
				tx = tex;
				label = "";
				st = new GUIStyle();
				st.normal.background = (Texture2D)tx;
			}
			else
			{
				st = style;
				tx = style.normal.background;
			}
	
			rect = getRectText(tx, anchor, offsetx, offsety);
			offx = offsetx;
			offy = offsety;
	
			// A style named soundbutton has all four state backgrounds replaced by one loaded
			// texture, which also becomes tx; the rect was already sized from the style's earlier
			// background.
			if(st.name == "soundbutton") {
				tx = (Texture)Resources.Load("newGUI/boton_sound");
				st.normal.background = (Texture2D)tx;
				st.hover.background = (Texture2D)tx;
				st.active.background = (Texture2D)tx;
				st.focused.background = (Texture2D)tx;
			}
		}
	
		/// <summary>
		/// label keeps tname only when a style is given; without one tname is loaded as the texture
		/// and the label is cleared.
		/// </summary>
		public GUIObject(string tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style) {
			label = tname;
			if(style == null)
			{
				tx = (Texture)Resources.Load(tname);
				label = "";
				st = new GUIStyle();
				st.normal.background = (Texture2D)tx;
			}
			else
			{
				st = style;
				tx = style.normal.background;
			}
	
			rect = getRectText(tx, anchor, offsetx, offsety);
			offx = offsetx;
			offy = offsety;
	
			if(st.name == "soundbutton") {
				tx = (Texture)Resources.Load("newGUI/boton_sound");
				st.normal.background = (Texture2D)tx;
				st.hover.background = (Texture2D)tx;
				st.active.background = (Texture2D)tx;
				st.focused.background = (Texture2D)tx;
			}
		}
	
		/// <summary>
		/// Loads the alternate texture and resets tx to the style's current normal background,
		/// which setTexture(1) later restores.
		/// </summary>
		public virtual void loadTexture2(string tname) {
			tx2 = (Texture)Resources.Load(tname);
			tx = st.normal.background;
		}
	
		/// <summary>
		/// 1 selects tx and any other value tx2, for all four style states.
		/// </summary>
		public virtual void setTexture(int i) {
			if(i == 1) {
				st.normal.background = (Texture2D)tx;
				st.hover.background = (Texture2D)tx;
				st.active.background = (Texture2D)tx;
				st.focused.background = (Texture2D)tx;
			}else{
				st.normal.background = (Texture2D)tx2;
				st.hover.background = (Texture2D)tx2;
				st.active.background = (Texture2D)tx2;
				st.focused.background = (Texture2D)tx2;
			}
			state = i;
		}
	
		/// <summary>
		/// Draws with this object's alpha and puts only the previous alpha back; colour channels
		/// are left as they were.
		/// </summary>
		public virtual void draw() {
			float lastA = GUI.color.a;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;
			
			GUI.DrawTexture(rect, tx, ScaleMode.ScaleToFit);
			
			col = GUI.color;
			col.a = lastA;
			GUI.color = col;
		}
		
		private Rect renderRect;
		/// <summary>
		/// Insets the rect by marg units at the top-left and scales width and height by one ratio,
		/// keeping the aspect: a 200x100 px rect with marg 20 at xp 1 gives ratio 0.8 and a 160x80
		/// rect moved 20 px in.
		/// </summary>
		public virtual void drawShrink(float marg) {
			float proporcion = ((rect.width - 2*marg*xp)/rect.width);
			rect_shrink.xMin = rect.xMin+marg*xp; 
			rect_shrink.yMin = rect.yMin+marg*yp;
			rect_shrink.width = rect.width * proporcion;
			rect_shrink.height = rect.height * proporcion;
			float lastA = GUI.color.a;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;
			GUI.DrawTexture(rect_shrink, tx);
			col = GUI.color;
			col.a = lastA;
			GUI.color = col;
		}
	
		public virtual void drawlabel() {
			float lastA = GUI.color.a;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;
			GUI.Label(rect, label, st);
			col = GUI.color;
			col.a = lastA;
			GUI.color = col;
		}
	
		/// <summary>
		/// Draws tit as a label over tx by pushing tx into the style's normal background first.
		/// </summary>
		public virtual void draw(string tit) {
			float lastA = GUI.color.a;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;
			st.normal.background = (Texture2D)tx;
			GUI.Label(rect, tit, st);
			col = GUI.color;
			col.a = lastA;
			GUI.color = col;
		}
	
		/// <summary>
		/// Registers the object as navigable and, when focused with joysticks available, hands off
		/// to buttonFocus; otherwise draws a GUI.Button tinted 0.9 grey when joysticks are
		/// available. Afterwards the colour is reset to white with the saved alpha, so any tint set
		/// before the call is lost.
		/// </summary>
		public virtual bool button() {
		
			is_button = true;
			
			if(has_focus && joysticks_available)
				return buttonFocus();
			else
			{
				//Si no dibuja en negro por algun motivo
				float lastA = GUI.color.a;
				Color col = GUI.color;
				col.a = alpha;
				GUI.color = col;
				
				//Uso branding en negro porque si no al tener un color multiplica con el alpha
				if(joysticks_available)
				{
					col = GUI.color;
					col.r = 0.9f;
					col.g = 0.9f;
					col.b = 0.9f;
					GUI.color = col;
				}
				bool r = GUI.Button(rect, label, st);
				//La ultima vez que use el branding asi que lo devuelvo al color de siempre
				col = GUI.color;
				col.a = lastA;
				col.r = 1;
				col.g = 1;
				col.b = 1;
				GUI.color = col;
				
				return r;
			}
		}
		/// <summary>
		/// Like button but draws into the rect inset by marg units, with the 0.9 tint applied
		/// whether or not joysticks are available.
		/// </summary>
		public virtual bool buttonShrink(float marg) {
		
			is_button = true;
			
			if(has_focus && joysticks_available)
				return buttonFocus();
			else
			{
				rect_shrink.width = rect.width - 2*marg*xp;
				rect_shrink.height = rect.height - 2*marg*xp;
				rect_shrink.xMin = rect.xMin+marg*xp; 
				rect_shrink.yMin = rect.yMin+marg*xp;
				
				//Si no dibuja en negro por algun motivo
				float lastA = GUI.color.a;
				Color col = GUI.color;
				col.a = alpha;
				GUI.color = col;
				
				//Uso branding en negro porque si no al tener un color multiplica con el alpha
				col = GUI.color;
				col.r = 0.9f;
				col.g = 0.9f;
				col.b = 0.9f;
				GUI.color = col;
				bool r = GUI.Button(rect_shrink, label, st);
				//La ultima vez que use el branding asi que lo devuelvo al color de siempre
				col = GUI.color;
				col.a = lastA;
				col.r = 1;
				col.g = 1;
				col.b = 1;
				GUI.color = col;
				
				return r;
			}
		}
		
		/// <summary>
		/// Draws the button enlarged by a pulsing margin: sin(Time.time*10) swings amount between 2
		/// and 10 units, a full cycle about every 0.63 s. has_focus is cleared so focus lasts one
		/// pass unless re-asserted, and a pending selected flag is consumed and reported as a
		/// click.
		/// </summary>
		public virtual bool buttonFocus() {
			float dif = (Mathf.Sin(Time.time*10)+1);
			
			float amount = dif*4+2;
			
			rect_shrink.width = rect.width + 2*amount*xp;
			rect_shrink.height = rect.height + 2*amount*xp;
			
			rect_shrink.xMin = rect.xMin - amount*xp; 
			rect_shrink.yMin = rect.yMin - amount*xp;
			
			
			
			//Si no dibuja en negro por algun motivo
			float lastA = GUI.color.a;
			Color col = GUI.color;
			col.a = alpha;
			GUI.color = col;

			bool r = GUI.Button(rect_shrink, label, st);
			//La ultima vez que use el branding asi que lo devuelvo al color de siempre
			col = GUI.color;
			col.a = lastA;
			col.r = 1;
			col.g = 1;
			col.b = 1;
			GUI.color = col;
	
			has_focus = false;
			
			if(selected)
			{
				selected = false;
				return true;
			}
			return r;
		}
	
		/// <summary>
		/// size 0 puts the rect one texture width left of its offset and size 1 puts its left edge
		/// at the offset; the width stays one texture width throughout.
		/// </summary>
		public virtual void animAppearLeft(float size) {
			rect.xMin = (-1+size)*tx.width*xp + offx*xp;
			rect.xMax = size*tx.width*xp + offx*xp;   
		}
	
		/// <summary>
		/// Mirror of animAppearLeft: size 1 puts the right edge offx units in from the screen edge,
		/// size 0 one texture width further right.
		/// </summary>
		public virtual void animAppearRight(float size) {
			rect.xMin = (Screen.width-size*tx.width*xp - offx*xp);
			rect.xMax = Screen.width+(1-size)*tx.width*xp - offx*xp;
		}
	
		public virtual void animAppearTop(float size) {
			rect.yMin = (-1+size)*tx.height*yp + offy*yp;
			rect.yMax = size*tx.height*yp + offy*yp;   
		}
	
		public virtual void animAppearBottom(float size) {
			rect.yMin = (Screen.height-size*tx.height*yp - offy*yp);
			rect.yMax = Screen.height+(1-size)*tx.height*yp - offy*yp;
		}
	
		/// <summary>
		/// Centres the texture-sized rect on (x, y); tx.width/2 is integer division, so odd widths
		/// lose half a pixel before scaling.
		/// </summary>
		public virtual void moveTo(float x, float y) {
			rect.xMin = x - tx.width/2*xp;   
			rect.xMax = rect.xMin + tx.width*xp;   
			rect.yMin = y - tx.height/2*yp;   
			rect.yMax = rect.yMin + tx.height*yp;   
		}
	
		/// <summary>
		/// Places the top-left corner at (x, y) in pixels with a texture-sized rect.
		/// </summary>
		public virtual void moveToTop(float x, float y) {
			rect.xMin = x;   
			rect.xMax = rect.xMin + tx.width*xp;   
			rect.yMin = y;   
			rect.yMax = rect.yMin + tx.height*yp;   
		}
	
		public virtual void animAlpha(float size) {
			alpha = size;
		}
		
		/// <summary>
		/// Centre in pixels, which navigation quantises with valorate.
		/// </summary>
		public virtual float cx()
		{
			return rect.xMin + rect.width/2;
		}
		
		public virtual float cy()
		{
			return rect.yMin + rect.height/2;
		}
	}

	/// <summary>
	/// A labelled picker laid out on one row as label, previous arrow, current value, next arrow.
	/// Its constructor reads default_skin, so loadSkin must have run first.
	/// </summary>
	[Serializable]	
	public class GUISelect
	{
		public GUIObject bprev;
		public GUIObject bnext;
		public string[] values;
		public int selectval;
		public string label;

		public Rect rlabel;
		public Rect rval;
		public GUIStyle st;

		/// <summary>
		/// initsel is clamped into the values range. Layout example: r 600 px wide with 50 px
		/// arrows leaves w 500, so the label gets 275, a 50 px gap precedes the previous arrow, and
		/// the value gets 175 before the next arrow.
		/// </summary>
		public GUISelect(Rect r, string[] vals, int initsel, string lab) {
			values = vals;
			selectval = initsel;
			label = lab;
			if(selectval < 0)
				selectval = 0;

			if(selectval >= values.Length)
				selectval = values.Length-1;

			bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.UpperLeft, 0, 0, null);
			bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.UpperLeft, 0, 0, null);

			float w = r.width - bprev.rect.width - bnext.rect.width;

			rlabel = new Rect(r.xMin, r.yMin, w*0.55f, bnext.rect.height);
			bprev.moveToTop(rlabel.xMax+w*0.1f, rlabel.yMin);

			rval = new Rect(bprev.rect.xMax, r.yMin, w*0.35f, bnext.rect.height);
			bnext.moveToTop(rval.xMax, rval.yMin);

			st = new GUIStyle();
			st.normal.textColor = Color.black;
			st.font = default_skin.font;
			st.fontSize = default_skin.label.fontSize;
		}

		/// <summary>
		/// Returns true in a pass where either arrow was clicked; both arrows wrap, so previous
		/// from 0 goes to the last value and next from the last goes to 0.
		/// </summary>
		public virtual bool draw() {
			bool ret = false;

			st.alignment = TextAnchor.MiddleRight;
			GUI.Label(rlabel, label, st);

			if(bprev.button()) {
				selectval-=1;
				if(selectval < 0)
					selectval = values.Length-1;

				ret = true;
			}

			st.alignment = TextAnchor.MiddleCenter;
			GUI.Label(rval, values[selectval], st);

			if(bnext.button()) {
				selectval+=1;
				if(selectval >= values.Length)
					selectval = 0;

				ret = true;
			}
			return ret;
		}
	}
}
