/*
 * Gives in-app purchases a static front, inApp, and a product record, inAppProduct, filled in one
 * call by initProduct. The inApp calls shown here return false or null or do nothing, and no shown
 * code assigns products.
 */
using System.Collections.Generic;
using UnityEngine;


/***
 * INAPP COMMON FUNCTIONS TO IOS AND ANDROID
 **/
public class inApp
{
	public static List<inAppProduct> products =  null;
	private static bool goodInit;

	/// <summary>
	/// Returns false whatever ids or colours are passed, so callers see setup as not done.
	/// </summary>
	public static bool initInApp (string[] in_app_ids, bool showLoadingView, float[] loadingViewBackgroundRGBA, float[] loadingViewBorderRGBA, float[] loadingViewTextRGBA, float[] loadingViewSpinnerRGBA)
	{
		return false;
	}

	public static bool purchased (string idProduct)
	{
		return false;
	}
	public static void purchase (string idProduct)
	{
	}
	public static void recover () 
	{
	}
	
	public static void requestProducts () 
	{
	}
	
	public static bool productsLoaded () 
	{
		return false;
	}
	
	public static void getProducts () 
	{
	}

	/// <summary>
	/// Returns null for any id, so callers must check for null before reading product fields.
	/// </summary>
	public static inAppProduct getProductForId(string _id){
		return null;
	}
}

public class inAppProduct {
    public string id;           //SKU on app config
    public string title;        //user-visible product name from playstore
    public string description;  //user-visible product info from playstore
    public string price_formatted;    //user-visible product price
    /// <summary>
    /// Numeric amount, kept apart from price_formatted, which is the display text.
    /// </summary>
    public float price;

    public void initProduct(string _id, string _title, string _des, string _price_formatted, float _price){
        id = _id;
        title = _title;
        description = _des;
        price_formatted = _price_formatted;
        price = _price;
    }
}
