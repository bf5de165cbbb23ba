/*
 * Bridges in-app purchase events to the game: while enabled it runs billing and subscribes to the
 * store's static events, and on success credits coins according to the purchase type recorded
 * beforehand in GlobalVariables. Every outcome hides the busy indicator, and successes and errors
 * pop up a MessageBox whose OK click comes back here to close it.
 */
using NorlaNo;
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	private GameObject objMessageBox;
	void OnEnable()
    {
		PlayRivals.StartInAppBilling();
        
        PR_StoreKitManager.responseSuccessfulEvent += responseSuccessfulEvent;
        PR_StoreKitManager.responseErrorEvent += responseErrorEvent;
        PR_StoreKitManager.transactionErrorEvent += transactionErrorEvent;
        PR_StoreKitManager.restoreTransactionEvent += restoreTransactionEvent;
    }
    void OnDisable()
    {
        // Removing the handlers means a re-enable does not add them twice and the static events
        // keep no reference to a disabled component.
        PR_StoreKitManager.responseSuccessfulEvent -= responseSuccessfulEvent;
        PR_StoreKitManager.responseErrorEvent -= responseErrorEvent;
        PR_StoreKitManager.transactionErrorEvent -= transactionErrorEvent;
        PR_StoreKitManager.restoreTransactionEvent -= restoreTransactionEvent;
		
		PlayRivals.StopInAppBilling();
    }
    
	//Purchase success
    void responseSuccessfulEvent(string message)
    {
        BusyIndicatorBox.instance.Hide();
		Debug.Log("StoreKit Purchase success event : " + GlobalVariables.lastPurchaseType);
		
		// For example a medium pack raises a balance of 1,200 to 6,200; any other type credits
		// nothing but still broadcasts ItemBought.
		if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsSmallPack)
		{
			PlayerProfile.Coins += 2000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!", "Your account has been credited 2,000 coins.", MessageBoxType.OK);
		}
		else if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsMediumPack)
		{
			PlayerProfile.Coins += 5000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!", "Your account has been credited 5,000 coins.", MessageBoxType.OK);
		}
		else if(GlobalVariables.lastPurchaseType == PurchaseType.CoinsLargePack)
		{
			PlayerProfile.Coins += 10000;
			PlayerInfoBox.instance.UpdateCoins();
			PopupMessage("Congratulations!", "Your account has been credited 10,000 coins.", MessageBoxType.OK);
		}
		
		Messenger<bool>.Invoke("ItemBought", true);
		BusyIndicatorBox.instance.Hide();
		// Clearing the type stops a later success event from crediting the same pack again.
		GlobalVariables.lastPurchaseType = PurchaseType.None;
    }
    void responseErrorEvent(string message)
    {
		BusyIndicatorBox.instance.Hide();
		PopupMessage("Error!", "Error while purchasing item.", MessageBoxType.OK);
    }
    void transactionErrorEvent(string message)
    {
		BusyIndicatorBox.instance.Hide();
		PopupMessage("Error!", "Error while purchasing item.", MessageBoxType.OK);
		
		Debug.Log("StoreKit Purchase transaction error event : " + message);
    }
    void restoreTransactionEvent(string message)
    {
		BusyIndicatorBox.instance.Hide();
		Debug.Log("Restore the previous transaction : " + message);
    }
	
	void PopupMessage(string title, string message, MessageBoxType type = MessageBoxType.OK)
	{
		// Only the latest box is kept; passing this object as receiver routes its OK click to the
		// handler below.
		objMessageBox = MessageBox.Create(gameObject, title, message,type, 2.0f);
	}
	
	void OnMessageBoxOKClicked()
	{
		objMessageBox.GetComponent<MessageBox>().Hide();
	}
}
