using UnityEngine;
using System.Runtime.InteropServices;

public class GAConnect
{
    #region iOS Importable Methods

	[DllImport ("__Internal")]
	private static extern void initAnaliticsC (string PREFS_NAME, string ANALYTICS_KEY);

	[DllImport ("__Internal")]
	private static extern void trackPageviewC (string page);

	[DllImport ("__Internal")]
	private static extern void trackEventC (string cat, string action, string label, int val);
    #endregion

    public static void init (string prefs_name, string analitics_key)
    {
#if UNITY_IOS
		initAnaliticsC (prefs_name, analitics_key);
#endif

#if UNITY_ANDROID
        ///android -> Settings in AnalitycsInterface
#endif
    }

    public static void trackPage (string page)
    {
#if UNITY_IOS
		trackPageviewC (page);
#endif
    }

    public static void trackEvent (string category, string action, string label, int value)
    {
#if UNITY_IOS
		trackEventC (category, action, label, value);
#endif
    }
}
