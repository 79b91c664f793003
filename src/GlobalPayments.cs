/*
 * Lists the products on sale and handles the billing result. A success code of 0 for the
 * ad-removal product unlocks the full version and stores the device-bound string that
 * GlobalData.checkVersionComplete checks on later runs.
 */
using UnityEngine;
public static class GlobalPayments
{
	public static string remove_ads = "com.melrotia.strikersoccerolympic.removeadds";	
	public static InAppProduct[] ProductsList = {
			new InAppProduct(1, remove_ads, "Remove ads", "Remove all ads in the game!", "0.50 EUR", string.Empty, true), 
	};
	public static void inAppbillingCallback(string code, int result){
		if (result == 0) {
			if (code == remove_ads){
				Debug.Log ("Awarding remove_ads");
				mobileIntegration.isLite = false;
				GlobalData.isLite = false;
				PlayerPrefs.SetString("VersionComplete", EncDec.getChain("completeVersion","SECRET_SALT", SystemInfo.deviceUniqueIdentifier));
				PlayerPrefs.Save();
			}
		}
	}
}
