// Stand-in for the Amazon in-app purchasing plug-in (used only in the Amazon build): prints each request; never pays.
using System;
using UnityEngine;

public class AmazonIAPManager : MonoBehaviour
{
	public static string[] products;
	public static void initiateItemDataRequest() { Console.WriteLine("[amazon] item data " + string.Join(",", products)); }
	public void initiatePurchaseRequest(string sku) { Console.WriteLine("[amazon] purchase " + sku); }
}
