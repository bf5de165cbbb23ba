using System;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Receives the native billing plug-in's results and hands them on as events.
	/// </summary>
	public class PR_StoreKitManager : MonoBehaviour
	{
		public static event Action<string> responseSuccessfulEvent;
		public static event Action<string> responseErrorEvent;
		public static event Action<string> transactionErrorEvent;
		public static event Action<string> restoreTransactionEvent;
		
		/// <summary>
		/// The product was paid.
		/// </summary>
		public void PurchaseSucceeded(string productID)
		{
			Results("Purchase succeeded : " + productID);
			if (responseSuccessfulEvent != null)
				responseSuccessfulEvent(productID);
		}
		
		/// <summary>
		/// The purchase was not paid.
		/// </summary>
		public void PurchaseFailed(string message)
		{
			Results("Purchase failed : " + message);
			if (transactionErrorEvent != null)
				transactionErrorEvent(message);
		}
		
		/// <summary>
		/// A request to the store failed.
		/// </summary>
		public void ResponseFailed(string message)
		{
			Results("Store response error : " + message);
			if (responseErrorEvent != null)
				responseErrorEvent(message);
		}
		
		/// <summary>
		/// The products bought before, comma separated.
		/// </summary>
		public void TransactionsRestored(string productIDs)
		{
			Results("Transactions restored : " + productIDs);
			if (restoreTransactionEvent != null)
				restoreTransactionEvent(productIDs);
		}
		
		void Results(string text)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log(text);
			}
			PR_Config.Results += text + "\n";
		}
	}
}
