/*
 * Turns a short-lived access token, pasted from the Graph API Explorer, into an extended one
 * through the Graph API token exchange. It then shows the result for copying into PR_Config.
 */
using UnityEngine;
using NorlaNo;

public class PR_Menu_Utilities : MonoBehaviour
{
    private string strTempAccessToken = string.Empty;
    private string accessToken = string.Empty;

    void OnGUI()
    {
        GUILayout.Label("Temp Access token from Graph API Explorer");
        strTempAccessToken = GUILayout.TextField(strTempAccessToken, GUILayout.Width(1000));

        GUILayout.Space(20);

        if (GUILayout.Button("Generate extended access token"))
        {
            string url = string.Format("https://graph.facebook.com/oauth/access_token?client_id={0}&client_secret={1}&grant_type=fb_exchange_token&fb_exchange_token={2}", PR_Config.FBAppID, PR_Config.FBAppSecret, strTempAccessToken);

            PR_Connector.Instance.HttpGetWithUrl(url, null, CallbackToken); 
        }

        GUILayout.Space(20);

        GUILayout.Label("Extended access token.. Copy this and paste in PR_Config -> fb_AccessToken for testing inside Editor");
        GUILayout.TextField(accessToken, GUILayout.Width(1000));
    }

    private int CallbackToken(WWW www)
    {
        if (www.error == null)
        {
            string strText = www.text;
            // Takes the text between the first '=' and the first '&'. For
            // "access_token=ABC&expires=5183", pos is 12 and secondPos 16, giving Substring(13, 3)
            // = "ABC". Without an '&', the length comes out negative and Substring throws.
            int pos = strText.IndexOf("=");
            int secondPos = strText.IndexOf("&");
            accessToken = strText.Substring(pos + 1, secondPos - pos - 1);

            Debug.Log("Access Token received");
        }
        else
        {
            Debug.Log(www.error);
        }

        return 0;
    }

}
