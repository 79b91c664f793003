/*
 * Bridges the game to native Android code through JNI: it starts an analytics tracker and, in the
 * lite build, banner and interstitial ads; it reads the screen metrics; it fetches a
 * cross-promotion banner; and it forwards in-app billing calls to the current activity.
 * inicializar must run first, because it stores the activity and tracker that most other methods
 * call. The ad methods share ad_time, bannerHidden and interstitial_time, so showAd, autoHideAd
 * and showInterstitial time and throttle each other.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Advertisements.Optional;
using UnityEngine.SocialPlatforms;
using fastJSON;

public class mobileIntegration : MonoBehaviour
{
	public const string PREFS_NAME = "StrikerSoccerOlympicPrefs";
	public const string ANALYTICS_KEY = "UA-XXXXXXX-X";
	public static string MARKET_URL = "market://details?id=com.melrotia.strikersoccerolympic";
	public static string PRODUCT_ID = "21";
	public const string BANNERS_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public const string INTERSITIALS_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public static AndroidJavaObject androidTracker;
	public static AndroidJavaObject currentActivity;
	public static bool initialized = false;
	public static bool banners_initialized = false;    
	public static float ad_time = 0f;

	public static bool bannerHidden = false;        
	public static bool isLite = false;

	public static string id_banner = string.Empty;
	public static string titulo = string.Empty;
	public static string descripcion = string.Empty;

	static float interstitial_time = 0;

	/// <summary>
	/// Runs once per process, because the initialized flag blocks repeat calls. The activity is
	/// fetched before the tracker is built because the tracker's constructor takes it. initGame
	/// runs after that construction since it calls the tracker. Ads are set up only when lite is
	/// true.
	/// </summary>
	public static void inicializar (string url, bool lite) {		
		if (!initialized) {
			MARKET_URL = url;
			isLite = lite;
			AndroidJNI.AttachCurrentThread ();
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic <AndroidJavaObject> ("currentActivity");		
			androidTracker = new AndroidJavaObject("com.melrotia.androidtracker.Alerts",currentActivity, PREFS_NAME, ANALYTICS_KEY);
			
			if (isLite) {
				currentActivity.Call("setupAds",BANNERS_KEY, "BR");
				currentActivity.Call("createInterstitial",INTERSITIALS_KEY);
				banners_initialized = true;
			}

			initGame ();
			initialized = true;
		}		
	}

	public static void initGame () {	
		//android		
		androidTracker.Call("initialize","","","","","","","");		
	}

	public static void trackPageView (string page) {
		//android
		if (androidTracker != null)
			androidTracker.Call("trackPageView",page);
	}

	public static void trackStop () {
		//android
		if (androidTracker != null)
			androidTracker.Call("trackStop");
	}

	public static void showAd () {		
		//android
		if (currentActivity != null && isLite) {
			// The flag is also set here, so the banner counts as initialized even if inicializar
			// skipped the ad setup.
			if (!banners_initialized) {
				banners_initialized = true;
			}
			
			// Stamping the show time and clearing bannerHidden re-arms autoHideAd for this banner.
			ad_time = Time.realtimeSinceStartup;
			bannerHidden = false;
			currentActivity.Call("showAd");
		}
	}
	
	public static void createNotification (string tickerText, string contentTitle, int time, string id) {
		if (currentActivity != null) {
			currentActivity.Call("createNotification",tickerText, contentTitle, time, id);
		}
	}
	
	/// <summary>
	/// After an interstitial is dismissed, this asks AdMob to precache the next one so it is ready
	/// for the following showInterstitial.
	/// </summary>
	static void OnInterstitialDidDismiss(){
		Debug.Log ("mobileIntegration -> interstitial dismissed");
		AdMob.precacheInterstitial ();
	}
	
	/// <summary>
	/// Throttled to one interstitial per five seconds of real time. If the last one was shown at
	/// 10s, a call at 14s is skipped (4 ≤ 5) and a call at 16s shows one. interstitial_time starts
	/// at 0, so any call in the first five seconds after startup is also skipped.
	/// </summary>
	public static void showInterstitial () {		
		//android
		if (currentActivity != null && isLite && Time.realtimeSinceStartup - interstitial_time > 5f) {
			Debug.Log("interstitial");
			
			interstitial_time = Time.realtimeSinceStartup;
			currentActivity.Call<bool>("showInterstitial");
		}
	}

	/// <summary>
	/// Call this repeatedly, for example once per frame. If showAd ran at 30s and this is called
	/// with 10 at 41s, the 11s elapsed exceeds 10, so the banner is hidden once. bannerHidden then
	/// stops further hides until showAd runs again.
	/// </summary>
	public static void autoHideAd (float time_hide) {    	
		if (currentActivity != null && isLite) {
			float disp_time = Time.realtimeSinceStartup- ad_time;
			if (disp_time > time_hide && !bannerHidden) {
				bannerHidden = true;
				hideAd ();
			}
		}
	}
	
	public static void hideAd () {
		//android
		if (currentActivity != null && isLite) {
			currentActivity.Call("hideAd");
		}
	}
		
	public static void disableAds () {
		//android
		if (currentActivity != null && isLite) {
			currentActivity.Call("disableAds");
		}
	}

	public static float Density {
		get;
		protected set;
	}
	
	public static int DensityDPI {
		get;
		protected set;
	}
	
	public static int HeightPixels {
		get;
		protected set;
	}
	
	public static int WidthPixels {
		get;
		protected set;
	}
	
	public static float ScaledDensity {
		get;
		protected set;
	}
	
	public static float XDPI {
		get;
		protected set;
	}
	
	public static float YDPI {
		get;
		protected set;
	}
	
	// additional values that will be set:
	public static float RealSizeX {
		get { return WidthPixels / XDPI; } 
		protected set {}
	}
	
	public static float RealSizeY {
		get { return HeightPixels / YDPI; } 
		protected set {}
	}
	
	/// <summary>
	/// On platforms other than Android this returns at once, so every metric property keeps its
	/// default of zero. Each JNI object is disposed by its using block once the values have been
	/// copied into the static properties.
	/// </summary>
	public static void DisplayMetricsAndroid() {
		if (Application.platform != RuntimePlatform.Android) 
		    {
		      return;
		    }
	
	    using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	    using(AndroidJavaClass cls_DisplayMetrics = new AndroidJavaClass("android.util.DisplayMetrics"))
	    using(AndroidJavaObject obj_DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
	    using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
	    using(AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject>("getWindowManager"))
	    using (AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
        {
          obj_Display.Call("getMetrics", obj_DisplayMetrics);
		  Density = obj_DisplayMetrics.Get<float>("density");
		  DensityDPI = obj_DisplayMetrics.Get<int>("densityDpi");
		  HeightPixels = obj_DisplayMetrics.Get<int>("heightPixels");
		  WidthPixels = obj_DisplayMetrics.Get<int>("widthPixels");
		  ScaledDensity = obj_DisplayMetrics.Get<float>("scaledDensity");
		  XDPI = obj_DisplayMetrics.Get<float>("xdpi");
		  YDPI = obj_DisplayMetrics.Get<float>("ydpi");
        }
	}

	/// <summary>
	/// The store flags are checked in a fixed order, so Amazon wins over OUYA and OUYA wins over
	/// China. Otherwise the platform enum is lowercased, for example Android becomes "android".
	/// </summary>
	public static string GetCrossPromotionPlatform () {
		if (GlobalData.isAmazon)
			return "amazon";
		if (GlobalData.isOUYA)
			return "ouya";
		if (GlobalData.isChinos)
			return "china";
		return Application.platform.ToString ().ToLower ();
	}

	public static void GetCrossPromotion () {
		try {
			string response = HTTPRequest.getResponse ("http://www.melrotia.example/banner_server.php?id_producto="+PRODUCT_ID+"&accion=impresion&platform="+mobileIntegration.GetCrossPromotionPlatform());
			
			
			bool fail = false;
			Dictionary<string, object> dict = (Dictionary<string, object>)JsonParser.JsonDecode (response, ref fail);
			if (fail && dict ["codigo"].ToString () == "1") {
				id_banner = dict ["id_banner"].ToString ();
				titulo = dict ["titulo"].ToString ();
				descripcion = dict ["descripcion"].ToString ();
				
				// A PlayerPrefs key per banner id makes each banner shown only once per install.
				// The first fetch marks the key and keeps id_banner; later fetches of the same id
				// clear id_banner.
				int banner_time = PlayerPrefs.GetInt ("CrossPromoShown"+id_banner, 0);
				if (banner_time == 0) {
					PlayerPrefs.SetInt ("CrossPromoShown"+id_banner, 1);
					PlayerPrefs.Save ();
				}else {
					id_banner = string.Empty;	
				}
			}
		} catch (Exception) {
			id_banner = string.Empty;
		}
	}

	public static void OnVideoFinished () {
		Debug.Log ("video finished");
	}

	/// <summary>
	/// Fetches the activity itself if inicializar has not run, so billing can start independently
	/// of analytics and ads. It returns whatever string the native setProductsIAB call produces.
	/// </summary>
	public static string initInapps (string ent, string permanent) {
		string json = string.Empty;
		if (currentActivity == null) {
			Debug.Log ("json");
			Debug.Log (ent);
			Debug.Log (permanent);
			AndroidJNI.AttachCurrentThread ();
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic <AndroidJavaObject> ("currentActivity");		
		}
		
		json = currentActivity.Call <string> ("setProductsIAB",ent, permanent);
		return json;
	}
	
	public static void initIOSInApps () {
		
	}
	
	/// <summary>
	/// This and the following billing methods assume currentActivity is already set, normally by
	/// initInapps or inicializar. They only forward the call to the activity.
	/// </summary>
	public static void startPurchaseInApp (string name) {
		currentActivity.Call ("purchaseIAB", name);
	}
	
	public static int getResponseState () {
		int r = -1;
		r = currentActivity.Call<int> ("getResponseStateIAB");
		return r;
	}
	
	public static string getSKU () {
		string sku = string.Empty;
		sku = currentActivity.Call<string>("getSKU");
		return sku;
	}
	
	public static void restorePurchases () {
		currentActivity.Call ("restorePurchasesIAB", string.Empty);
	}
	
	public static void unityMessageRead () {
		currentActivity.Call ("unityMessageReadIAB");
	}
	
	public static bool purchased (string idProduct) {
		return currentActivity.Call<bool> ("purchased", idProduct);
	}

	public static bool purchasedConsume (string idProduct) {
		return currentActivity.Call<bool> ("ConsumePurchase", idProduct);
	}
	
	public static bool receivedQueryProducts () {
		return currentActivity.Call<bool> ("receivedQueryProducts");
	}
}
