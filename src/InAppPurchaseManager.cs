/*
 * Sells Google Play in-app products through the Prime31 GoogleIAB plugin and applies their rewards
 * to saved game state. Start initialises billing, subscribes handlers to the GoogleIABManager
 * events, and queries the product list five seconds later. Every product is consumed right after
 * purchase, so purchaseSucceededEvent grants cash and unlocks, while consumePurchaseSucceededEvent
 * applies the non-cash unlocks again. The inventory query also consumes any owned purchases it
 * finds and caches each product's price in PlayerPrefs under its product id.
 */
using UnityEngine;
using System.Collections.Generic;


public class InAppPurchaseManager : MonoBehaviour
{

    /// <summary>
    /// PlayerPrefsX key for the string array that Start writes.
    /// </summary>
    public static string pricesArrayKey = "pricesArrayKey";


    // Item SKU is the product is assigned to you by Google when you create a new item in the Developer Console
    public static string[] allSkus = new string[] { "com.timuzsolutions.wingsuitsimulator3d.1000",
                                                    "com.timuzsolutions.wingsuitsimulator3d.5000",
                                                    "com.timuzsolutions.wingsuitsimulator3d.12500" ,
                                                    "com.timuzsolutions.wingsuitsimulator3d.30000" ,
                                                    "com.timuzsolutions.wingsuitsimulator3d.75000" ,
                                                    "com.timuzsolutions.wingsuitsimulator3d.unlocklevels",
                                                    "com.timuzsolutions.wingsuitsimulator3d.unlocksuits",
                                                  };

    /// <summary>
    /// Filled by the last successful inventory query; it stays null until one succeeds.
    /// </summary>
    public static List<GoogleSkuInfo> storeProducts;
    public static List<string> prices = new List<string>();  

    void Start()
    {
        // Overwrites the stored array with these three entries on every start, before any prices
        // are known.
        PlayerPrefsX.SetStringArray(pricesArrayKey, new string[] { "1", "2", "3" });

#region FillInYourInfo
		string key = "your public key from the Android developer portal here";
		key =	"YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
#endregion FillInYourInfo


        GoogleIAB.init (key);

        // The events are static, so every instance that runs Start adds its own handlers, and each
        // of them reacts to every purchase.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;

        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;


        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;


        // Delayed five seconds through a name-based Invoke, so renaming initQueryInventory stops
        // the query.
        Invoke("initQueryInventory", 5f);
    }


    void initQueryInventory()
    {
		
		GoogleIAB.queryInventory (allSkus);
	}
    void billingSupportedEvent()
    {
        Debug.Log( "IAPLog billingSupportedEvent" );
    }


    void billingNotSupportedEvent( string error )
    {
        Debug.Log( "IAPLog billingNotSupportedEvent: " + error );
    }




    /// <summary>
    /// Grants by position in allSkus: indexes 0 to 4 add 1000, 5000, 12500, 30000 and 75000 cash, 5
    /// sets unlocked levels to 15, and 6 writes "11111" to the upgrade unlock key. Every known
    /// product also sets NoAdsDone. Cash is granted only here and never on consume.
    /// </summary>
    void purchaseSucceededEvent( GooglePurchase purchase )
    {
        if (purchase.productId == allSkus[0])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Storepage.Addcash(1000);
            // Consuming at once lets the same product be bought again; the result arrives in
            // consumePurchaseSucceededEvent or consumePurchaseFailedEvent.
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[1])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Storepage.Addcash(5000);
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[2])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Storepage.Addcash(12500);
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[3])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Storepage.Addcash(30000);
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[4])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Storepage.Addcash(75000);
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[5])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            PlayerPrefs.SetInt(Menupage.Totallevelsunlocked, 15);
            GoogleIAB.consumeProduct(purchase.productId);
        }
        else if (purchase.productId == allSkus[6])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            PlayerPrefs.SetString(Menupage.Totalupgradeunlocked, "11111");
            GoogleIAB.consumeProduct(purchase.productId);

        }
        else
        {
            // Unknown product ids grant nothing but are still consumed.
            GoogleIAB.consumeProduct(purchase.productId);


        }
    }


    void purchaseFailedEvent( string error, int response )
    {
        Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response);
        // Querying again after a failure means any product that ended up owned anyway is consumed
        // through queryInventorySucceededEvent.
        GoogleIAB.queryInventory(allSkus);

    }

    /// <summary>
    /// Leaves storeProducts and the cached prices as they were.
    /// </summary>
    void queryInventoryFailedEvent( string error )
    {
    }


    void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        storeProducts = skus;
        // Owned purchases found here are consumed without any cash. consumePurchaseSucceededEvent
        // then sets only NoAdsDone and the level or suit unlocks.
        foreach ( var purchase in purchases )
        {
            Debug.Log("IAPLog found owned Item Warning..###" +  purchase.productId);

            GoogleIAB.consumeProduct(purchase.productId);
        }

        foreach ( var sku in skus )
        {
            // Caches the store's price string under the product id, so the key allSkus[0] holds
            // that product's price, which can be read later without the store list.
            PlayerPrefs.SetString(sku.productId, sku.price);

            Debug.Log("-- Found items prices " + PlayerPrefs.GetString(sku.productId) + " " + sku.productId); 
        }
    }

    /// <summary>
    /// Applies again the non-cash grants of purchaseSucceededEvent, and also runs for consumes
    /// started by the inventory query, which never passed through the purchase handler.
    /// </summary>
    void consumePurchaseSucceededEvent( GooglePurchase purchase )
    {
        if (purchase.productId == allSkus[0])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[1])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[2])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[3])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[4])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[5])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            PlayerPrefs.SetInt(Menupage.Totallevelsunlocked, 15);
        }
        else if (purchase.productId == allSkus[6])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            PlayerPrefs.SetString(Menupage.Totalupgradeunlocked, "11111");

        }

    }

    void consumePurchaseFailedEvent( string error )
    {
        // A failed consume is only logged, so the product stays owned until a later inventory
        // query consumes it.
        Debug.Log( "consumePurchaseFailedEvent: " + error );
    }




}
