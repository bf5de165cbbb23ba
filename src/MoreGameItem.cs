/*
 * One entry in the more-games list. It shows the app's name and description, loads its icon when a
 * URL is given, and opens the store page on install.
 */
using UnityEngine;

public class MoreGameItem : MonoBehaviour
{
    public GameObject Icon;
    public tk2dTextMesh txtName;
    public tk2dTextMesh txtDescription;
    public QuadButton btnInstall;
    private RaldeVio.PelteRia_App app;

#region MonoBehaviour
    // Use this for initialization
    void Start()
    {
        btnInstall.SetListenerObject(gameObject);
        btnInstall.AddEventListener("OnInstall");
    }
#endregion

    public void Initialise(RaldeVio.PelteRia_App app)
    {
        this.app = app;

        txtName.text = app.Name;
        txtDescription.text = app.Description;

        // Commit applies the new text to the tk2d meshes.
        txtName.Commit();
        txtDescription.Commit();
        if (app.IconURL != string.Empty)
        {
            // The icon arrives later through CallbackPicture.
            PelteRia_Connector.Instance.DownloadPicture(app.IconURL, CallbackPicture);
        }
    }

    void OnInstall()
    {
        print("Store URL : " + app.StoreURL);
        if (app.StoreURL != string.Empty)
        {
            Application.OpenURL(app.StoreURL);
        }
        // The click is counted even when there is no store URL to open.
        RaldeVio.PelteRia_Analytics analytics = new RaldeVio.PelteRia_Analytics();
        analytics.IncreaseClickedCount(null);
    }


    /// <summary>
    /// Runs when the download ends, possibly after this item is gone. A missing Icon returns
    /// without touching it, and a failed download only logs the error. It returns 0 on every path.
    /// </summary>
    int CallbackPicture(WWW www)
    {
        if (Icon == null)
        {
            return 0;
        }

        if (www.error == null)
        {
            Icon.renderer.material.mainTexture = www.texture;
        }
        else { Debug.Log(www.error); }

        return 0;
    }
}
