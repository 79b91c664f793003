/*
 * Runs the main menu. CustomStart builds the panels and buttons and restores the saved audio
 * setting. On the first start of a run it also records launch counts and dates, starts the ad
 * services and schedules reminders; on some later starts it shows an interstitial ad. CustomGUI
 * draws a fading, spinning backdrop and the panels, then handles the buttons, disabling them while
 * one of three overlays is open: the exit confirmation, a downloaded promotion banner, or a rating
 * prompt. Each press starts an animation whose rect comes back through buttonUpdate, and most
 * presses set GlobalData before jumping to another scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : DefaultGUI {
	public GUIObject top,bot,tit,rik,bar,arare,logo,
	bot_friendly,bot_eurocup,bot_penalty,bot_kids,fb,twitter, credits;
	public GUIObject banda,botexit,botcontinue;

	private Texture asTexture;
	private Rect asRect,backRect;
	private bool es_AS,goingBack,votando;
	[System.NonSerialized]public static int asState=1;
	/// <summary>
	/// Static, so the first-run block in CustomStart runs once per application run, not once per
	/// visit to the menu.
	/// </summary>
	[System.NonSerialized]public static bool fistTime=true;
	/// <summary>
	/// Counts menu starts across scene loads and drives the every-third-start ad.
	/// </summary>
	[System.NonSerialized]public static int menuscount=0;

	public GUIObject options, sound;
	public float alpharik;
	public int audio_active;

	private Texture txtBanner;
	private Rect rectBanner;
	private Rect rectTextBanner;

	private GUIObject bot_banner_ok;
	private GUIObject bot_banner_cancel;
	private float start_time;


	public override void CustomStart(){

		GlobalData.checkVersionComplete();//Aqui porque estamos seguros que se ejecutará, al primer lanzamiento del juego

		GlobalData.Control="NORMAL";

		start_time=Time.time;

		// Check Joystick
		if(Input.GetJoystickNames().Length==0)
			joysticks_available=false;
		else
			joysticks_available=true;


		asTexture=(Texture)Resources.Load("newGUI/logo_as");
		if(asState==1)
		{
			es_AS=esAS();
			if(es_AS)
			{
				// Fits the texture to the full screen width, keeping its aspect, and centres it
				// vertically. For example, a 1024x256 texture on an 800x480 screen gives h=200 and
				// y=140.
				float w=Screen.width;
				float h=w*asTexture.height/asTexture.width;
				float y=(Screen.height-h)/2;
				asRect=new Rect(0,y,w,h);
			}
		}


		banda=new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0,null);


		botcontinue=new GUIObject("newGUI/boto_play",TextAnchor.MiddleCenter,-80,20,null);
		botexit=new GUIObject("newGUI/boto_exit",TextAnchor.MiddleCenter,80,20,null);


		// Full-width strip 20 scaled units below the top of banda, used for the overlay labels.
		backRect=new Rect(0,banda.rect.yMin+(20)*yp,Screen.width,40*yp);
		
		
		top=new GUIObject("newGUI/fons_menu_esq",TextAnchor.UpperLeft,0,0,null);
		bot=new GUIObject("newGUI/fons_menu_dret",TextAnchor.LowerRight,0,0,null);
		tit=new GUIObject("newGUI/fondo_menu_options",TextAnchor.UpperRight,0,12,null);
		bar=new GUIObject("newGUI/fons_menu_bottom",TextAnchor.LowerRight,94,17,null);
		rik=new GUIObject("newGUI/richard",TextAnchor.LowerRight,80,-30,null);
		arare=new GUIObject("newGUI/fons_richard",TextAnchor.UpperRight,0,0,null);
		logo=new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperLeft,12,12,null);
		
		bot_friendly=new GUIObject("FRIENDLY",TextAnchor.LowerRight,520,24,default_skin.GetStyle("homeminibutton"));
		buttons.Add(bot_friendly);
		bot_eurocup=new GUIObject("OLYMPIC CUP",TextAnchor.LowerRight,320,24,default_skin.GetStyle("homeminibutton"));
		buttons.Add(bot_eurocup);
		bot_penalty=new GUIObject("PENALTIES",TextAnchor.LowerRight,120,24,default_skin.GetStyle("homeminibutton"));
		buttons.Add(bot_penalty);
		bot_kids=new GUIObject("KIDS",TextAnchor.LowerRight,720,24,default_skin.GetStyle("homeminibutton"));
		buttons.Add(bot_kids);
		fb=new GUIObject("",TextAnchor.UpperRight,25,22,default_skin.GetStyle("facebookbutton"));
		buttons.Add(fb);
		twitter=new GUIObject("",TextAnchor.UpperRight,90,22,default_skin.GetStyle("twitterbutton"));
		buttons.Add(twitter);
		options=new GUIObject("",TextAnchor.UpperRight,156,22,default_skin.GetStyle("optionsbutton"));
		buttons.Add(options);
		sound=new GUIObject("",TextAnchor.UpperRight,222,22,default_skin.GetStyle("soundbutton"));
		buttons.Add(sound);

		// Holds the muted icon as the second texture; setTexture(1) and setTexture(2) switch
		// between the two.
		sound.loadTexture2("newGUI/boton_nosound");

		credits=new GUIObject("",TextAnchor.UpperRight,288,22,default_skin.GetStyle("creditsbutton"));
		buttons.Add(credits);

		buttons.Add(botcontinue);
		buttons.Add(botexit);


		// Slides the panels in over one second; the second tween starts half a second later and
		// drives alpharik.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"onupdate","startAnimUpdate","time",1.0f,"easetype","easeOutCubic"));
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"onupdate","startAnimUpdate2","time",1.0f,"delay",0.5f,"easetype","easeOutCubic"));
		
		// Defaults to 1 (sound on) when nothing is saved; 0 both zeroes the volume and pauses the
		// listener.
		audio_active=PlayerPrefs.GetInt("GameAudio",1);
		if(audio_active==0)
		{
			AudioListener.volume=0;
			AudioListener.pause=true;
			sound.setTexture(2);
		}
		else
		{
			AudioListener.volume=1;
			AudioListener.pause=false;
			sound.setTexture(1);
		}
		
		mobileIntegration.DisplayMetricsAndroid();
		
		menuscount++;
		
		bot_banner_ok=new GUIObject("newGUI/boton_cargar",TextAnchor.MiddleRight,120,90,null);
		buttons.Add(bot_banner_ok);
		
		bot_banner_cancel=new GUIObject("newGUI/boton_borrar",TextAnchor.MiddleRight,220,90,null);
		buttons.Add(bot_banner_cancel);
		
		// Covers the right part of the screen, next to the banner image that downloadTexture
		// places 5% in from the left.
		rectTextBanner=new Rect(Screen.width/2,banda.rect.yMin+20*yp,Screen.width*0.45f,60*yp);
		
		if(fistTime)
		{
			// NumExecutions starts at 0, so only the very first launch writes FirstExecutionDate;
			// later launches overwrite LastExecutionDate.
			int num_exec=PlayerPrefs.GetInt("NumExecutions",0);
			if(num_exec==0)
			{
				//Primera ejecución, guardasmos la fecha en FirstExecutionDate
				PlayerPrefs.SetString("FirstExecutionDate",System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
			}
			else
			{
				//Guardamos la fecha en LastExecutionDate
				PlayerPrefs.SetString("LastExecutionDate",System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
				
			}
			num_exec++;
			PlayerPrefs.SetInt("NumExecutions",num_exec);
			
			PlayerPrefs.Save();
			
			
			mobileIntegration.GetCrossPromotion();
			
			button_selected=buttons.Count-2;



			AdColony.Configure("1.6","YOUR_ADCOLONY_APP_ID",
				                   
				                   "YOUR_ADCOLONY_ZONE_ID"
				                   
				                   );
			UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			
			// Delays are in milliseconds: 60*60*24*1000*7 = 604,800,000 (7 days), and the second
			// is 1,209,600,000 (14 days), which still fits in an int.
			mobileIntegration.createNotification("Time for a quick match?","Do you want to start a new soccer competition?",60*60*24*1000*7,"weekly_london");
			mobileIntegration.createNotification("Remember Striker Soccer?","It's time to be olympic again! Did you already get the gold medal?",60*60*24*1000*7*2,"2weekly_london");
			
			fistTime=false;
		}
		else if(menuscount%3==1)
		{
			// Reached when menuscount mod 3 is 1 on a later start, i.e. the 4th, 7th, 10th start,
			// since the first start takes the branch above. Integer Random.Range returns 0 to 9,
			// so the first provider gets 7 chances in 10.
			if(Random.Range(0,10)<7)
				TappxManagerUnity.instance.interstitialShow();
			else
				ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
		}
		// A nonempty id_banner opens the banner overlay in CustomGUI; the image loads in the
		// background and is drawn only once txtBanner is set.
		if(mobileIntegration.id_banner!=string.Empty)
			StartCoroutine(downloadTexture());
		
		// Given the Add order above, index 1 is bot_eurocup, provided buttons starts out empty.
		button_selected=1;
		
	}
	public override IEnumerator downloadTexture()
	{
		WWW www=new WWW("http://www.gamestudio.example/images/banners/banner"+mobileIntegration.id_banner+".png");
		
		// Yielding the WWW suspends the coroutine until the request ends; the loop re-checks
		// isDone before reading the texture.
		while(!www.isDone)
			yield return www;
		
		txtBanner=www.texture;
		
		// Makes the banner 1.4 times banda's height with matching width, centred on banda. For
		// example, with banda 100 high, h=140 and the top sits 20 above banda's top.
		float h=banda.rect.height*1.4f;
		float w=txtBanner.width*h/txtBanner.height;
		
		//x=Screen.width*0.05f ya que el texto a su lado es un 45% de screen.width
		rectBanner=new Rect(Screen.width*0.05f,banda.rect.y-(h-banda.rect.height)/2,w,h);
	}
	public override void startAnimUpdate(float size) {
		top.animAppearLeft(size);
		bot.animAppearRight(size);
		rik.animAppearBottom(size);
		tit.animAppearRight(size);
	}
	public override void startAnimUpdate2(float size) {
		alpharik=size;
	}
	public override void CustomUpdate()
	{
		
	}
	
	public override void CustomGUI()
	{
		
		float previousAlpha=GUI.color.a;
		
		// Draws the spinning backdrop and, from the end of this block on, the buttons at alpharik,
		// so they fade in with the second tween.
		GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpharik);
		{
			// Sets the rotation pivot as a fixed fraction of arare's rect.
			float xc=0.5762926f*arare.rect.width+arare.rect.xMin;
			float yc=0.65625f*arare.rect.height+arare.rect.yMin;
		
			// Moves the pivot to the origin, rotates by Time.time*10 degrees (one turn every 36
			// s), then scales by 2.5 about the pivot. The backdrop spins and is drawn larger than
			// its rect.
			GUI.matrix =Matrix4x4.TRS(new Vector3(xc,yc,0), Quaternion.identity, Vector3.one*2.5f)*
				Matrix4x4.TRS(Vector3.zero,Quaternion.AngleAxis(Time.time*10,new Vector3(0,0,1)),Vector3.one)*
					Matrix4x4.TRS(new Vector3(-xc,-yc,0), Quaternion.identity, Vector3.one);
			
			arare.draw();
			
			// Resets the matrix so the panels and buttons drawn after this are not rotated.
			GUI.matrix = Matrix4x4.identity;
			
			GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,previousAlpha);
			
			tit.draw();
			
			top.draw();
			rik.draw();
			bot.draw();
			bar.draw();
			logo.draw();
			
			GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpharik);
		}
		
		// Disables the menu buttons while any overlay is open, so only the overlay's own buttons
		// respond.
		if(goingBack||mobileIntegration.id_banner!=string.Empty||votando)
			GUI.enabled=false;
		
		if(fb.button())
		{
			fireButtonAnim("facebook",fb.rect);
			Application.OpenURL("http://www.facebook.com/gamestudio");
		}
		
		if(twitter.button())
		{
			fireButtonAnim("twitter",twitter.rect);
			Application.OpenURL("http://www.twitter.com/gamestudio");
		}

		if(options.button())
		{
			fireButtonAnim("options",options.rect);
			GlobalData.state=GameState.OPTIONS;
			jumpScene("match_options");
		}

		if (sound.button())
		{
			fireButtonAnim("sound",sound.rect);
			// Flips the texture between 1 and 2, assuming state holds the current texture index.
			sound.setTexture((3-sound.state));
			if(audio_active==0)
				audio_active=1;
			else
				audio_active=0;
			PlayerPrefs.SetInt("GameAudio",audio_active);
			PlayerPrefs.Save();
			if(audio_active==0)
			{
				AudioListener.volume=0;
				AudioListener.pause=true;
			}
			else
			{
				AudioListener.volume=1;
				AudioListener.pause=false;
			}
		}
		
		if(credits.button())
		{
			fireButtonAnim("credits",credits.rect);
			GlobalData.state=GameState.CREDITS;
			jumpScene("credits");
		}
		
		if(bot_friendly.button())
		{
			fireButtonAnim("friendly",bot_friendly.rect);
			// With a joystick present, the player chooses controllers; otherwise team 1 uses touch
			// and team 2 gets no controller.
			if(joysticks_available==true)
				jumpScene("select_controler");
			else{
				GlobalData.controller_team1 = "touch";
				GlobalData.controller_team2 = string.Empty;
				jumpScene("select_team");
			}
			GlobalData.state=GameState.CONTROLLER;
		}
		
		if(bot_eurocup.button())
		{
			fireButtonAnim("eurocup",bot_eurocup.rect);
			GlobalData.controller_team1 = "touch";
			GlobalData.controller_team2 = string.Empty;
			jumpScene("create_competition");
			GlobalData.state=GameState.CREATE_COMPETITION;
		}
		
		if(bot_penalty.button())
		{
			fireButtonAnim("penalty",bot_penalty.rect);
			jumpScene("PenaltiesLevel");
			GlobalData.state=GameState.PENALTIES_LEVEL;
		}
		
		
		if(bot_kids.button()&&Time.time-start_time>1)//Por el error en los botones de iPAD 2
		{
			GlobalData.controller_team1 = "touch";
			GlobalData.controller_team2 = string.Empty;
			GlobalData.Control="KIDS";
			jumpScene("select_team");
			GlobalData.state=GameState.CONTROLLER;
			fireButtonAnim("kids",bot_kids.rect);
		}

		// Re-enables the GUI so the overlay buttons below can be pressed.
		GUI.enabled=true;
		// Shows at most one overlay, in this priority: exit confirmation, then banner, then rating
		// prompt.
		if(goingBack)
		{
			GUI.color=Color.black;
			float backAlpha=0.8f;
			GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,backAlpha);
			// Dims the whole screen with a black tint at 0.8 alpha behind the overlay.
			GUI.DrawTexture(DefaultGUI.fullWindowRect,asTexture,ScaleMode.StretchToFill);
			GUI.color=Color.white;
			
			banda.draw();
			GUI.Label(backRect,"Leaving so soon?","centeredlabel");
			if(botcontinue.button())
				goingBack=false;
			// goingBack is already true here, so goBack takes its quit branch.
			if(botexit.button())
				goBack();
		}
		else if(mobileIntegration.id_banner!=string.Empty)
		{
			GUI.color=Color.black;
			float backAlpha=0.8f;
			GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,backAlpha);
			GUI.DrawTexture(DefaultGUI.fullWindowRect,asTexture,ScaleMode.StretchToFill);
			GUI.color=Color.white;
			
			banda.draw();
			
			if(txtBanner!=null)
				GUI.DrawTexture(rectBanner,txtBanner);
			
			GUI.Label(rectTextBanner,mobileIntegration.titulo+"\n\n"+mobileIntegration.descripcion,"upperleftlabelblack");


			if(bot_banner_ok.button())
			{
				Application.OpenURL("http://www.gamestudio.example/banner_server.php?id_producto="+mobileIntegration.PRODUCT_ID+"&accion=click"+"&id_banner="+mobileIntegration.id_banner+"&platform="+mobileIntegration.GetCrossPromotionPlatform());
				
				// Clearing id_banner closes the overlay and re-enables the menu buttons on the
				// next frame.
				mobileIntegration.id_banner=string.Empty;
			}
			if(bot_banner_cancel.button())
				mobileIntegration.id_banner=string.Empty;
		}
		else if(votando)
		{
			GUI.color=Color.black;
			float backAlpha=0.8f;
			GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,backAlpha);
			GUI.DrawTexture(DefaultGUI.fullWindowRect,asTexture,ScaleMode.StretchToFill);
			GUI.color=Color.white;
			
			banda.draw();
			
			float y=backRect.y;
			
			// Moves the shared backRect down 40 scaled units for this longer text and restores it
			// after, so the exit label keeps its place.
			backRect.y=backRect.y+40*yp;
			
			GUI.Label(backRect,"If you like this game, you can help us rating it in iTunes Store. Do you want to rate it now?","centeredlabel");
			
			backRect.y=y;
			
			if(bot_banner_ok.button())
			{
				// Saves GameVoted as 1 when the player accepts the rating prompt.
				PlayerPrefs.SetInt("GameVoted",1);
				PlayerPrefs.Save();
				votando=false;
				Application.OpenURL(GlobalData.getUrlCurrent());
			}
			if(bot_banner_cancel.button())
				votando=false;
		}
	}
	public override void DoMyWindow(int wid)
	{
	}
	public override void goBack()
	{
		// Makes leaving a two-step action: the first call opens the confirmation, and a second
		// call while it is open stops tracking, pauses the music and quits.
		if(!goingBack)
			goingBack=true;
		else
		{
			mobileIntegration.trackStop();
			MyUnitySingleton.pauseMusic();
			Application.Quit();
		}
	}
	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		
		// Maps each name passed to fireButtonAnim in CustomGUI to its button, so the animated rect
		// is written back to the button that was pressed.
		if(anim_button_name=="friendly")
			bot_friendly.rect=r;
		else if(anim_button_name=="eurocup")
			bot_eurocup.rect=r;
		else if(anim_button_name=="facebook")
			fb.rect=r;
		else if(anim_button_name=="twitter")
			twitter.rect=r;
		else if(anim_button_name=="options")
			options.rect=r;
		else if(anim_button_name=="sound")
			sound.rect=r;
		else if(anim_button_name=="credits")
			credits.rect=r;
		else if(anim_button_name=="penalty")
			bot_penalty.rect=r;
		else if(anim_button_name=="kids")
			bot_kids.rect=r;
	}
	
}
