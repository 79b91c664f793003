/*
 * A persistent singleton that asks a banner server for a cross-promotion, downloads its image and
 * shows a panel, then records clicks and dismissals in PlayerPrefs. Start sends the request, and a
 * banner is offered only if it was never clicked and both the install-time and last-shown time
 * caps allow it. The OK and Cancel handlers hide the panel and stamp the last-shown time that
 * later checks read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using fastJSON;
using System;
 
 public class RenmeTraCrosspromo : MonoBehaviour{
 
	
	public static string PLATFORM = "android";

	public int gameID;
	public bool show_auto = true;
	[HideInInspector] public bool isReadyToShow;
	public Image promoImage;
	public GameObject promoPanel;
	public int hour_cap = 1;
	public int first_session_hours_cap = 2;
	
	public static RenmeTraCrosspromo Instance;
	
	string id_banner;
	string titulo;
	string descripcion;
	DateTime install_start_time;
	
	
	 /// <summary>
	 /// A duplicate instance destroys itself, so only the first survives scene loads. The install
	 /// time is stored once, on the first run.
	 /// </summary>
	 void Awake () {	
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		
		string install_time_string = PlayerPrefs.GetString("first_install_time",string.Empty);
		if (install_time_string == string.Empty)
		{	
			install_start_time = DateTime.Now;
			PlayerPrefs.SetString("first_install_time",install_start_time.ToString("yyyy/MM/dd HH:mm:ss"));
		}
		else
		{
			install_start_time = DateTime.Parse(install_time_string);
		}
	 }
	
	// Use this for initialization
	void Start () {
		preloadPromo();
	}
	
	void preloadPromo()
	{
		try
		{
			// This is a blocking request, and the seen parameter carries the comma-separated ids
			// of banners clicked before.
			string response = HTTPRequest.getResponse("http://www.crosspromo.example/banner_server.php?id_producto="+gameID+"&accion=impresion&platform="+PLATFORM+"&version=2&lang="+Application.systemLanguage.ToString()+"&seen="+PlayerPrefs.GetString("CrossPromoBannersSeen",string.Empty));
			bool success = false;
			Dictionary<string, object> parsedResponse = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode(response,ref success);
			if (success)
			{
				// Any missing key or failed cast throws and lands in the catch, which clears the
				// banner id.
				if (parsedResponse["codigo"].ToString() == "1")
				{
					id_banner = parsedResponse["id_banner"].ToString();
					titulo = parsedResponse["titulo"].ToString();
					descripcion = parsedResponse["descripcion"].ToString();
					int shown = PlayerPrefs.GetInt("CrossPromoShown"+id_banner,0);
					// A banner clicked before, or one blocked by the time caps, is dropped without
					// its image being loaded.
					if (( shown == 0) && CanSeePromoTimeRestriction())
						StartCoroutine(fetchImageAsyncTask ("http://www.crosspromo.example/images/banners/banner"+id_banner+".png"));
					else
						id_banner = string.Empty; // don't show this promo
				}
			}
		}
		catch (Exception)
		{
			id_banner = string.Empty;
		}
	}
	
	IEnumerator fetchImageAsyncTask(string url){
		
		WWW connector = new WWW(url);
		
		yield return connector;
		bool success = string.IsNullOrEmpty(connector.error);
		Texture2D tex = null;
		
		if(success)
		{
			tex = connector.texture;
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero, 128f);
			promoImage.sprite = sp;
			// The panel becomes showable only once the image arrives. With show_auto off, callers
			// must call showPanel themselves.
			isReadyToShow = true;
			if (show_auto)
				showPanel();
		}
		
		connector.Dispose();
	}
	
	public void showPanel()
	{
		if (isReadyToShow)
			promoPanel.SetActive(true);
	}
	
	public void buttonOKClicked()
	{
		Application.OpenURL("http://www.crosspromo.example/banner_server.php?id_producto="+gameID+"&accion=click&id_banner="+id_banner+"&platform="+PLATFORM);		
		PlayerPrefs.SetInt("CrossPromoShown"+id_banner,1);
		PlayerPrefs.Save();
		// Appends this id to the comma-separated seen list, so that "4" becomes "4,7".
		string idBanners = PlayerPrefs.GetString("CrossPromoBannersSeen",string.Empty);
		if (idBanners != string.Empty )
			idBanners+=",";
		idBanners+=string.Empty+id_banner;
		PlayerPrefs.SetString("CrossPromoBannersSeen",idBanners);
		//————— reset of the data to call for a next preload
		id_banner = string.Empty;
		promoPanel.SetActive(false);	
		isReadyToShow = false;
		RegisterPromoSeen();
	}
	
	public void buttonCancelClicked()
	{
		promoPanel.SetActive(false);	
		isReadyToShow = false;
		RegisterPromoSeen();
	}
	
	public void RegisterPromoSeen()
	{
		PlayerPrefs.SetString("CrossPromoShown-lasttime",DateTime.Now.ToString());
	}
	
	public bool FirstSessionCap()
	{
		// Compares minutes since install with the cap in minutes, so a cap of 2 needs 120 minutes.
		// The absolute value means a clock set back also passes.
		if (Mathf.Abs((int)(DateTime.Now.Subtract(install_start_time)).TotalMinutes) >= (first_session_hours_cap*60))
			return true;
		return false;
	}
	
	public bool CanSeePromoTimeRestriction()
	{
		string firstTime = PlayerPrefs.GetString("CrossPromoShown-lasttime",string.Empty);
		if (!string.IsNullOrEmpty(firstTime)){
			DateTime parsedTime = DateTime.Parse(firstTime);
			int minutes_diff = Mathf.Abs((int)(DateTime.Now.Subtract(parsedTime)).TotalMinutes);
			// With hour_cap 1, a banner needs more than 60 minutes since the last dismissal, and
			// the install cap must pass as well.
			if ( minutes_diff > (hour_cap*60))
			{
				return FirstSessionCap();
			}
			return false;
		}
		return FirstSessionCap();
	}
	 
 }
