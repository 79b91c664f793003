using UnityEngine;
using System.Runtime.InteropServices;

public class AdMob : MonoBehaviour
{
    public static bool adMobInitialized = false;

    public enum BANNER_POSITION
    {
        kBannerPositionTopCenter,       // X: center, Y: top
        kBannerPositionBottomCenter,    // X: center, Y: bottom
        kBannerPositionCustom           // X: custom, Y: custom
    }

    #region iOS Importable Methods
#if UNITY_IOS

	[DllImport("__Internal")]
	private static extern void initAdsC(string _bannerID, string _interstitialID);

	[DllImport("__Internal")]
	private static extern void showBannerAdC(int pos, int x, int y);

	[DllImport("__Internal")]
	private static extern void precacheInterstitialC();

	[DllImport("__Internal")]
	private static extern void hideAdC();

	[DllImport("__Internal")]
	private static extern void disableAdsC();

	[DllImport("__Internal")]
	private static extern bool isBannerLoadedC();

	[DllImport("__Internal")]
	private static extern float getBannerHeightC();

	[DllImport("__Internal")]
	private static extern bool isThereInterstitialC();

	[DllImport("__Internal")]
	private static extern void showInterstitialC();
#endif
    #endregion

    #region public Methods
    public static void initAds(string _bannerID, string _interstitialID)
    {
    }

    public static void showBannerAd(BANNER_POSITION pos, Vector2 customPos)
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
					// NO SCALING FOR THE COORDINATES SO GET THE PIXELS ON RETINA
					showBannerAdC((int)pos, (int)customPos.x, (int)customPos.y);
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                pluginClass.CallStatic("showBannerAd", (int)pos, (int)customPos.x, (int)customPos.y);
            }
#endif
        }
    }

    public static void precacheInterstitial()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				precacheInterstitialC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                pluginClass.CallStatic("precacheInterstitial");
            }
#endif
        }
    }

    public static void hideAd()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				hideAdC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                pluginClass.CallStatic("hideBannerAd");
            }
#endif
        }
    }

    public static void disableAds()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				disableAdsC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                pluginClass.CallStatic("disableAds");
            }
#endif
        }
    }

    public static bool isThereBannerAd()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				return isBannerLoadedC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                return pluginClass.CallStatic<bool>("isThereBannerAd");  //DESTRUCTIBLE ON API LEVEL > 5
            }
#endif
        }
        return false;
    }

    public static float getBannerHeight()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				return getBannerHeightC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                return pluginClass.CallStatic<float>("getBannerHeight");  //DESTRUCTIBLE ON API LEVEL > 8
            }
#endif
        }
        return 0;
    }

    public static bool isBannerVisible()
    {
        if (adMobInitialized)
        {
        }
        return false;
    }

    public static bool isThereInterstitial()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				return isThereInterstitialC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                return pluginClass.CallStatic<bool>("isThereInterstitial");
            }
#endif
        }
        return false;
    }

    public static void showInterstitial()
    {
        if (adMobInitialized)
        {
#if UNITY_IOS
				showInterstitialC();
#elif UNITY_ANDROID
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.calvilin.AdMob"))
            {
                pluginClass.CallStatic("showInterstitial");
            }
#endif
        }
    }

    #endregion
}
