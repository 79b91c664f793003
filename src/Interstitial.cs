/*
 * Shows an ad-removal screen between scenes, but only on some visits. Each CustomStart raises the
 * static show_counter and jumps straight to GlobalData.nextScene unless the counter mod 3 is 2,
 * and CustomGUI draws nothing in that case either. When the screen is shown, one tween fades in
 * the bar and buy button at once, and a second fades in the skip button after four seconds.
 * Pressing buy sets the static justGoneToPay flag and requests the purchase, so the next
 * CustomStart passes straight through.
 */
using UnityEngine;

[System.Serializable]
public class Interstitial : DefaultGUI {
	public GUIObject bg,logo,bar,rik,
	screen,bot_skip,bot_buy;
	public Rect r;
	public GUIStyle gs;
	/// <summary>
	/// Static, so it outlives the scene reload; set by the buy button and cleared by the next
	/// CustomStart.
	/// </summary>
	[System.NonSerialized]private static bool justGoneToPay=false;
	/// <summary>
	/// Starting from 0, starts that leave the counter at 2, 5, 8 display the screen and the rest
	/// pass through; the after-purchase path also counts.
	/// </summary>
	public static int show_counter=0;
	public override void CustomStart(){
		if(justGoneToPay)
		{
			jumpScene(GlobalData.nextScene);
			justGoneToPay=false;
			show_counter++;
			return;
		}
		
		has_bg=true;
		
		title_anim=true;
		bg=new GUIObject("newGUI/fons_tutorial",TextAnchor.MiddleCenter,0,0,null);
		logo=new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-100,null);
		bar=new GUIObject("newGUI/fons_menu_bottom",TextAnchor.LowerLeft,-70,17,null);
		rik=new GUIObject("newGUI/richard",TextAnchor.LowerRight,-40,-50,null);
		screen=new GUIObject("newGUI/screen_06",TextAnchor.MiddleCenter,310,80,null);
		
		bot_skip=new GUIObject("SKIP",TextAnchor.LowerRight,120,24,default_skin.GetStyle("homebutton"));
		bot_buy=new GUIObject("REMOVE ADS",TextAnchor.LowerRight,490,24,default_skin.GetStyle("homebutton"));
		
		bot_skip.alpha=0;
		bot_buy.alpha=0;
		bar.alpha=0;
		
		buttons.Add(bot_skip);
		buttons.Add(bot_buy);
		
		gs=new GUIStyle();
		gs.font=default_skin.font;
		gs.wordWrap=true;
		r=new Rect(0,0,10,10);
		
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"onupdate","startAnimUpdate","time",1.0f,"delay",0.0f,"easetype","easeOutCubic"));	
		// CustomGUI ignores skip until its alpha passes 0.8, which easeOutCubic reaches about 0.42
		// s into this fade, so about 4.4 s after start.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"onupdate","startSkipUpdate","time",1.0f,"delay",4.0f,"easetype","easeOutCubic"));				
		
		back_button="main_menu";
		// Puts a nonempty message on its own line ahead of the fixed appeal text in CustomGUI.
		if(GlobalData.interstitialMsg!=string.Empty)
			GlobalData.interstitialMsg+="\n";
		
		mobileIntegration.showInterstitial();
		
		show_counter++;
		if(show_counter%3!=2)
			jumpScene(GlobalData.nextScene);
		
	}
	public override void startAnimUpdate(float size) {
		bar.animAlpha(size);
		bot_buy.animAlpha(size);
		bar.animAppearLeft(size);
	}
	public override void startSkipUpdate(float size) {
		
		bot_skip.animAlpha(size);
	}
	public override void CustomUpdate()
	{
		
	}
	public override void CustomGUI()
	{
		if(show_counter%3!=2)
			return;
		
		bg.draw();
		logo.drawShrink(110);
		
		rik.alpha=0.8f;
		rik.draw();
		bar.draw();
		
		
		if(bot_skip.button()&&bot_skip.alpha>0.8f)
		{
			fireButtonAnim("skip",bot_skip.rect);
			
			jumpScene(GlobalData.nextScene);
		}
		if(bot_buy.button())
		{
			justGoneToPay=true;
			
			fireButtonAnim("buy",bot_buy.rect);
			
			InAppPayments.requestPurchase(GlobalPayments.remove_ads);
				
		}
		
		drawText(bg.rect.xMin+60*xp,bg.rect.yMin+40*yp,350*xp,300*yp,GlobalData.interstitialMsg+("Help us to continue developing this product!\n\nDo you want to remove this screen and all the ads in the game?"),Color.black,TextAnchor.MiddleLeft);
	}
	public override void drawText(float x,float y,float w,float h,string t,Color c,TextAnchor a)
	{
		// Overwrites the shared r and gs fields on each call, so they keep the last call's values.
		r.xMin=x;
		r.yMin=y;
		
		r.xMax=x+w;
		r.yMax=y+h;
		gs.normal.textColor=c;
		gs.alignment=a;
		
		GUI.Label(r,t,gs);
		
	}
	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		
		// Matches the names this class passes to fireButtonAnim and writes the animated rect back
		// to that button.
		if(anim_button_name=="skip")
			bot_skip.rect=r;
		else if(anim_button_name=="buy")
			bot_buy.rect=r;
		
		
	}
}
