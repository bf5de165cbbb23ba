/*
 * A slide-in panel that lists other apps. Create spawns it below the screen and slides it up.
 * Start asks for the app list and counts the panel as shown. When the list arrives,
 * CallbackAppList decodes the JSON and stacks one item per entry that has a store URL under
 * SpawnPoint. It then clears the loading text and refreshes the scroll bounds. Closing slides the
 * panel down and destroys it after the transition time.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesBox : MonoBehaviour
{
    bool bCached;
    public bool HasCached
    {
        get { return bCached; }
    }

    public Transform SpawnPoint;
    public tk2dTextMesh txtLoading;
    public QuadButton btnClose;
    private ArrayList pelteRiaItemsList;

    #region General

    public static void Create()
    {
        // Spawned at y = -0.6 of the screen, below the visible area, so Show can slide it up to
        // 0.5.
        GameObject obj = (GameObject)Instantiate(MenuResources.MoreGamesBox, Utility.ScreenToWorldPoint(new Vector3(0.5f, -0.6f, -15f)), Quaternion.identity);
        obj.GetComponent<MoreGamesBox>().Show();
    }
    #endregion

    void Start()
    {
        btnClose.SetListenerObject(gameObject);
        btnClose.AddEventListener("OnClose");

        pelteRiaItemsList = new ArrayList();

        RaldeVio.PelteRia_Campaign campaign = new RaldeVio.PelteRia_Campaign();
        campaign.GetAppList(CallbackAppList);
        RaldeVio.PelteRia_Analytics analytics = new RaldeVio.PelteRia_Analytics();
        analytics.IncreaseShowedCount(null);
    }


    void OnClose()
    {
        Hide();
    }

    public void Show()
    {
        iTweenUtility.MoveObjectTo(gameObject, new Vector3(0.5f, 0.5f, -15f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0f, true);
    }

    public void Hide()
    {
        iTweenUtility.MoveObjectTo(gameObject, new Vector3(0.5f, -0.6f, -15f), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f, true);
        // Destroy is delayed by the transition time so the slide-out tween can finish.
        Destroy(gameObject, GlobalVariables.transitionTime);
    }

    int CallbackAppList(WWW www)
    {
        // The box may have been closed before the list arrived.
        if (this == null)
        {
            return 0;
        }

        if (pelteRiaItemsList != null)
        {
            pelteRiaItemsList.Clear();
        }
        else
        {
            pelteRiaItemsList = new ArrayList();
        }

        if (www.error == null)
        {
            // A reply that is not a JSON array is logged, and the loading text stays as it is.
            if (!(MiniJSON.jsonDecode(www.text) is ArrayList))
            {
                Debug.Log(www.text);
                return 0;
            }

            // Set for any valid array, even one that produces no items.
            bCached = true;
            ArrayList json_list = (ArrayList)(MiniJSON.jsonDecode(www.text));

            Vector3 spawnPos = SpawnPoint.position;
            Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0f, 0.15f, 0f));

            foreach (Hashtable table in json_list)
            {
                RaldeVio.PelteRia_App app = new RaldeVio.PelteRia_App();
                app.SetData(table);
                // Entries without a store URL are skipped and do not move the next position. With
                // three entries and the second having no URL, only two items are stacked.
                if (app.StoreURL != string.Empty)
                {
                    GameObject obj = (GameObject)Instantiate(MenuResources.MoreGamesItem, spawnPos, Quaternion.identity);
                    obj.GetComponent<MoreGameItem>().Initialise(app);
                    obj.transform.parent = SpawnPoint;
                    // Each item sits 0.15 screen heights, converted to world units, from the one
                    // before.
                    spawnPos += offset;
                    pelteRiaItemsList.Add(app);
                }

            }
            txtLoading.text = string.Empty;
            txtLoading.Commit();

            // Recomputed after all items are parented, so the scroll range covers the whole list.
            SpawnPoint.GetComponent<VerticalScroll>().CalculateMaxPosition();
        }
        else
        {
            txtLoading.text = "Error!";
            txtLoading.Commit();
            Debug.Log(www.error);
        }
        return 0;
    }
}
