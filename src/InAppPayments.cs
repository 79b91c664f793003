/*
 * Sells in-app products through one of two backends and writes results into the shared
 * GlobalPayments product list. On Amazon builds, purchase and price requests go to an
 * AmazonIAPManager found in the scene. Otherwise they go through mobileIntegration, and Update
 * polls its response state about once per second. Each finished purchase or restored product is
 * handed to GlobalPayments.inAppbillingCallback. Start loads prices first and then, on non-Amazon
 * builds, asks for restored purchases.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class InAppPayments : MonoBehaviour {
    public static int responseCode;

    static bool response_received = true;
    static InAppPayments instance;

    public static string skuCode = string.Empty;
    public static string last_product_id = string.Empty;

    bool has_paused = true;

    static AmazonIAPManager amazon;

    public int previousTime = 0;

    public static InAppPayments GetInstance() {
        return instance;
    }

    public const int STATE_COMPLETE_OK = 0;

    public const int STATE_PENDING = 1;

    public const int STATE_COMPLETE_CANCEL = 2;

    public const int STATE_COMPLETE_FAIL = 3;

    public const int STATE_COMPLETE_RESTORE = 4;

    public static bool extra_games_awarded = false;

    public static bool is_enabled = false;

    public static bool query_products_received;

    /// <summary>
    /// Keeps one instance across scene loads: a later copy destroys its own GameObject, and the
    /// first one survives loads through DontDestroyOnLoad.
    /// </summary>
    public void Awake() {
        if (instance != null && instance != this) {
            //If we're awake and there's already an object set to "instance", we need to destroy this
            Destroy(this.gameObject);
        } else {
            //Otherwise, we can set our instance as the current object and make sure it doesn't get destroyed
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    //stuff that handles coming out of app and back in 

    public void OnApplicationPause() {
        has_paused = true;
    }

    /// <summary>
    /// The Amazon branch returns before responseCode is set, so the polling in Update does not
    /// track Amazon purchases.
    /// </summary>
    public static void requestPurchase(string name) {
        if (GlobalData.isAmazon) {
            amazon.initiatePurchaseRequest(name);
            return;
        }


        response_received = false;
        responseCode = STATE_PENDING;

        Debug.Log("start purchasing in app! " + name);

        mobileIntegration.startPurchaseInApp(name);
    }

    public void purchaseCompleteCallback(string productId) {
        response_received = true;
        mobileIntegration.unityMessageRead();

        GlobalPayments.inAppbillingCallback(productId, 0);
    }

    /// <summary>
    /// Sets responseCode back to STATE_PENDING, the same state requestPurchase uses while waiting.
    /// </summary>
    public void purchaseCancelledCallback(string productId) {
        response_received = true;

        mobileIntegration.unityMessageRead();

        responseCode = STATE_PENDING;
    }

    public void purchaseErrorCallback(string productId) {
        response_received = true;

        mobileIntegration.unityMessageRead();

        responseCode = STATE_PENDING;
    }

    public void purchaseRestoreCallbackSingleProduct(string product) {
        GlobalPayments.inAppbillingCallback(product, 0);
    }

    /// <summary>
    /// productList is JSON text holding an array of product ids, and each id is credited like a
    /// completed purchase.
    /// </summary>
    public void purchaseRestoreCallback(string productList) {
        mobileIntegration.unityMessageRead();

        var array = (JSONParse.JSONParse(productList)) as UnityScript.Lang.Array;

        for (int i = 0; i < array.Count; ++i) {
            GlobalPayments.inAppbillingCallback((string) array[i], 0);
        }
    }

    public void productsLoadedCallback() {}

    /// <summary>
    /// Linear search of GlobalPayments.ProductsList that returns the first product whose name_id
    /// matches, or null when none does.
    /// </summary>
    public static InAppProduct getInAppProduct(string productId) {
        foreach (var obj in GlobalPayments.ProductsList) {
            if (obj.name_id == productId) {
                return obj;
            }
        }
        return null;
    }

    public void Start() {
        if (GlobalData.isAmazon) {
            // Assumes a scene object named exactly "AmazonIAPManager"; amazon stays null on
            // non-Amazon builds.
            GameObject gameObj = GameObject.Find("AmazonIAPManager");

            amazon = (AmazonIAPManager) gameObj.GetComponent(typeof (AmazonIAPManager));
        }

        retrieveInAppPrices();

        if (!GlobalData.isAmazon) {
            mobileIntegration.restorePurchases();
        }
    }

    public void OnApplicationFocus(bool focusStatus) {
        if (focusStatus == true) {
            if (has_paused) {
                has_paused = false;
            }
        }
    }

    public void Update() {
        // Runs the poll only when the whole-second count of real time grows. For example, at 3.4 s
        // the floor is 3, which is greater than a previousTime of 2, so it polls and stores 3; the
        // next poll is at 4.0 s.
        if (Mathf.Floor(Time.realtimeSinceStartup) > previousTime) {
            previousTime = (int) Mathf.Floor(Time.realtimeSinceStartup);

            responseCode = mobileIntegration.getResponseState();
            skuCode = mobileIntegration.getSKU();
            // Nothing is dispatched while the native side is still pending; the state is read
            // again on the next second.
            if (responseCode == STATE_PENDING) return;

            switch (responseCode) {
            case STATE_COMPLETE_OK:
                purchaseCompleteCallback(skuCode);
                break;
            case STATE_COMPLETE_CANCEL:
                purchaseCancelledCallback(skuCode);
                break;
            case STATE_COMPLETE_FAIL:
                purchaseErrorCallback(skuCode);
                break;
            case STATE_COMPLETE_RESTORE:
                // For a restore, the SKU string holds the JSON list of restored ids.
                purchaseRestoreCallback(skuCode);
                break;
            }
        }
    }

    /// <summary>
    /// Same first-match lookup as getInAppProduct, done with an index loop; it returns null when no
    /// product matches.
    /// </summary>
    public static InAppProduct getProductByNameID(string name_id) {
        for (int i = 0; i < GlobalPayments.ProductsList.Length; i++)
        if (GlobalPayments.ProductsList[i].name_id == name_id) return GlobalPayments.ProductsList[i];
        return null;
    }


    public static void retrieveAmazon() {
        Debug.Log("ProductsList " + GlobalPayments.ProductsList);
        Debug.Log("ProductsList " + GlobalPayments.ProductsList.Length);

        // Copies every product's name_id, in list order, into the array AmazonIAPManager requests
        // item data for.
        string[] productIds = new string[GlobalPayments.ProductsList.Length];

        for (int i = 0; i < GlobalPayments.ProductsList.Length; i++) {
            productIds[i] = GlobalPayments.ProductsList[i].name_id;
            Debug.Log(GlobalPayments.ProductsList[i].name_id);
        }

        AmazonIAPManager.products = productIds;
        AmazonIAPManager.initiateItemDataRequest();
    }

    public static void retrieveInAppPrices() {
        if (GlobalData.isAmazon) {
            retrieveAmazon();
            return;
        }

        // tosend1 collects every product id and tosend2 only the permanent ones, each as a JSON
        // string array. A comma is added once the text holds more than "[". For example, a
        // permanent "a" and a non-permanent "b" give ["a","b"] and ["a"].
        string tosend1 = "[";
        string tosend2 = "[";

        //prepare information for requesting the JSON prices
        for (int i = 0; i < GlobalPayments.ProductsList.Length; i++) {
            if (tosend1.Length > 2) tosend1 += ",";
            tosend1 = tosend1 + "\"" + GlobalPayments.ProductsList[i].name_id + "\"";

            if (GlobalPayments.ProductsList[i].permanent) {
                if (tosend2.Length > 2) tosend2 += ",";
                tosend2 = tosend2 + "\"" + GlobalPayments.ProductsList[i].name_id + "\"";
            }
        }

        tosend1 += "]";
        tosend2 += "]";

        //get JSON prices
        string pr = mobileIntegration.initInapps(tosend1, tosend2);

        // An empty reply leaves all prices unchanged; otherwise the reply is a JSON object mapping
        // product ids to price strings.
        if (pr != string.Empty) {
            var aObject = (JSONParse.JSONParse(pr) as System.Collections.Hashtable);
            for (int i = 0; i < GlobalPayments.ProductsList.Length; i++)
            if (aObject.Contains(GlobalPayments.ProductsList[i].name_id)) {
                GlobalPayments.ProductsList[i].price = aObject[GlobalPayments.ProductsList[i].name_id] as string;
                // Products missing from the reply keep their old price; each price found has its
                // euro sign written out as "EUR".
                GlobalPayments.ProductsList[i].price = GlobalPayments.ProductsList[i].price.Replace("€", "EUR");
            }
        }
    }

}
