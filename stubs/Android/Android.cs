// Stand-in for the Android side of the game: the activity behind UnityPlayer.currentActivity (with the screen's
// metrics) and the tracker that mobileIntegration creates. Ads, notifications and tracking print what they were asked. Billing answers
// unpaid: a purchase is reported cancelled once, restore finds nothing, and no prices are offered.
using System;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new GameActivity();
	}

	public class GameActivity
	{
		public const int STATE_COMPLETE_OK = 0, STATE_PENDING = 1, STATE_COMPLETE_CANCEL = 2;
		// Only a test sets this: the store then reports a purchase as completed.
		public static bool paid;
		int response = STATE_PENDING;
		string sku = string.Empty;

		static void Print(string what) { Console.WriteLine("[android] " + what); }

		public void setupAds(string key, string position) { Print("setupAds " + position); }
		public void createInterstitial(string key) { Print("createInterstitial"); }
		public void showAd() { Print("showAd"); }
		public void hideAd() { Print("hideAd"); }
		public bool showInterstitial() { Print("showInterstitial"); return false; }
		public void createNotification(string ticker, string title, int time, string id) { Print("createNotification " + id + " in " + time + " ms: " + ticker); }

		public string setProductsIAB(string products, string permanent) { Print("setProductsIAB " + products); return "{}"; }
		public void purchaseIAB(string product)
		{
			Print("purchaseIAB " + product);
			sku = product;
			response = paid ? STATE_COMPLETE_OK : STATE_COMPLETE_CANCEL;
		}
		public int getResponseStateIAB()
		{
			int r = response;
			response = STATE_PENDING;
			return r;
		}
		public string getSKU() { return sku; }
		public void restorePurchasesIAB(string products) { Print("restorePurchasesIAB: nothing to restore"); }
		public void unityMessageReadIAB() { }
		public WindowManager getWindowManager() { return new WindowManager(); }
	}

	// The phone's screen: the engine stand-in's size at 160 dots per inch.
	public class WindowManager
	{
		public Display getDefaultDisplay() { return new Display(); }
	}

	public class Display
	{
		public void getMetrics(android.util.DisplayMetrics metrics)
		{
			metrics.widthPixels = UnityEngine.Screen.width;
			metrics.heightPixels = UnityEngine.Screen.height;
			metrics.density = metrics.scaledDensity = 1;
			metrics.densityDpi = 160;
			metrics.xdpi = metrics.ydpi = 160;
		}
	}
}

namespace android.util
{
	public class DisplayMetrics
	{
		public float density, scaledDensity, xdpi, ydpi;
		public int densityDpi, widthPixels, heightPixels;
	}
}

namespace com.melrotia.androidtracker
{
	public class Alerts
	{
		public Alerts(object activity, string prefsName, string analyticsKey) { }
		public void initialize(string a, string b, string c, string d, string e, string f, string g) { Console.WriteLine("[tracker] initialize"); }
		public void trackPageView(string page) { Console.WriteLine("[tracker] page " + page); }
		public void trackStop() { Console.WriteLine("[tracker] stop"); }
	}
}
