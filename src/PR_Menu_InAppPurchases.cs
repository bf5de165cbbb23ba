/*
 * A test screen that opens the store billing session when it starts and closes it when its object
 * is destroyed. In between it offers one button per purchase, one to request products and one to
 * restore transactions, with the shared log shown on the right.
 */
using UnityEngine;
using NorlaNo;

public class PR_Menu_InAppPurchases : MonoBehaviour
{
    /// <summary>
    /// Store product IDs. The buttons index this array by position, so the order matters: 0 to 2
    /// are the coin packs, 3 and 4 the Google sandbox test items.
    /// </summary>
    static string[] productsIDs = 
    {
        "ntp_coins_small_pack",
        "ntp_coins_medium_pack",
        "ntp_coins_large_pack",
        "android.test.purchased", // google sandbox purchasable test item
        "android.test.item_unavailable", // google sandbox purchasable test item 
    };


    private float btnHeight = 40;

	// Use this for initialization
	void Start () 
    {
        // Paired with StopInAppBilling in OnDestroy, so billing stays open only while this object
        // exists; loading another scene destroys it.
        PlayRivals.StartInAppBilling();
	}

    void OnDestroy()
    {
        PlayRivals.StopInAppBilling();
    }
	
	void OnGUI()
    {
        GUILayout.BeginArea(new Rect(100, 50, 200, 800));
        if (GUILayout.Button("Buy Small Pack", GUILayout.Height(btnHeight)))
        {
            PlayRivals.PurchaseItem(productsIDs[0]);
        }
        if (GUILayout.Button("Buy Medium Pack", GUILayout.Height(btnHeight)))
        {
            PlayRivals.PurchaseItem(productsIDs[1]);
        }
        if (GUILayout.Button("Buy Large Pack", GUILayout.Height(btnHeight)))
        {
            PlayRivals.PurchaseItem(productsIDs[2]);
        }
        GUILayout.Space(20);
        if (GUILayout.Button("Android purchased test", GUILayout.Height(btnHeight)))
        {
            PlayRivals.PurchaseItem(productsIDs[3]);
        }
        if (GUILayout.Button("Android Item unavailable test", GUILayout.Height(btnHeight)))
        {
            PlayRivals.PurchaseItem(productsIDs[4]);
        }
        GUILayout.Space(20);
        if (GUILayout.Button("Request Products", GUILayout.Height(btnHeight))) 
        {
            PlayRivals.RequestProducts();
        }
        if (GUILayout.Button("Restore Transactions", GUILayout.Height(btnHeight)))
        {
            PlayRivals.RestoreTransaction();
        }
        GUILayout.Space(50);
        if (GUILayout.Button("Go Back", GUILayout.Height(btnHeight)))
        {
            Application.LoadLevel("PR_Menu_Main");
        }
        GUILayout.EndArea();
        

        GUILayout.BeginArea(new Rect(320, 10, 600, 500));

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Clear", GUILayout.Width(150)))
        {
            // Empties the shared PR_Config.Results log, which the other test screens show as well.
            PR_Config.Results = string.Empty;
        }
        GUILayout.EndHorizontal();

        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));

        GUILayout.EndArea();
    }
}
