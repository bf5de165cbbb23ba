/*
 * Registers or unregisters this device with the native push plug-in and then tells the backend.
 * Both posts carry the app key, the game id and PR_Config.DeviceTokenAndroid. Registering also
 * sends the loaded gamer's Facebook id, or an empty string when no gamer is loaded.
 */
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Push notifications: registers the device with the push service and with the backend, for the signed-in gamer.
	/// </summary>
	public static class PlayRivals_Push
	{
		public static void RegisterDevice(string senderID)
		{
			PushNative.Register(senderID);
			
			// The token is read from PR_Config when DeviceData runs, right after Register returns.
			Hashtable data = DeviceData();
			data.Add("facebook_id", PR_Facebook.prGamer != null ? PR_Facebook.prGamer.FacebookID : string.Empty);
			data.Add("platform", "android");
			
			PR_Connector.Instance.HttpPost("push/register_device", data, CallbackDevice);
		}
		
		public static void UnRegisterDevice()
		{
			PushNative.Unregister();
			
			PR_Connector.Instance.HttpPost("push/unregister_device", DeviceData(), CallbackDevice);
		}
		
		static Hashtable DeviceData()
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("device_token", PR_Config.DeviceTokenAndroid);
			return data;
		}
		
		static int CallbackDevice(WWW www)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Push device : " + www.text);
			}
			PR_Config.Results += www.text;
			return 0;
		}
	}
}
