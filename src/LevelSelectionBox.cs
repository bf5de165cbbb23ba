/*
 * Scrolls the level map sideways and zooms it in on a chosen level group. Drag deltas arrive
 * through Messenger events into deltaPos. Each frame, Update moves the map directly while a delta
 * is present. Otherwise the map coasts on decaying speed, and is eased back inside the x range
 * [-3500, 0] and to y = -1920. A "LevelGroupClicked" message parents the map under a zoom pivot
 * that is tweened and scaled by 2. While zoomed in, all scrolling stops until "ZoomOutClicked"
 * scales the pivot back.
 */
using UnityEngine;

public class LevelSelectionBox : MonoBehaviour 
{
    public Transform SpawnPointLevelGroups;
    private GameObject[] LevelGroups;

    Transform zoomPoint;
    float maxScale;
    float minScale;
    float curScale;
    float scaleoffset;

    Vector3 relativePos;

    private float transSpeed = 10f;
    bool bZoomedIn;

    Vector3 minPos;
    Vector3 maxPos;
    Vector3 startPos;
    Vector3 targetPos;
    Vector3 speed = new Vector3();
    Vector2 deltaPos;

    private static LevelSelectionBox s_Instance = null;
    /// <summary>
    /// Looked up lazily with FindObjectOfType on first access and cached. If none is found it logs
    /// a message and returns null.
    /// </summary>
    public static LevelSelectionBox instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(LevelSelectionBox)) as LevelSelectionBox;

                if (s_Instance == null)
                    Debug.Log("Could not locate an LevelSelectionBox object. \n You have to have exactly one LevelSelectionBox in the scene.");
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // release reference on exit
        s_Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        bZoomedIn = false;

        scaleoffset = 0.02f;
        maxScale = 2f;
        minScale = 1f;
        curScale = maxScale;

        startPos = transform.position;
        targetPos = startPos;
        
        // Only x varies between these two bounds. Both share y = -1920, which the vertical easing
        // pulls the map back to.
        minPos = new Vector3(-3500f, -1920f, -4f);
        maxPos = new Vector3(0f, -1920f, -4f);

        // The scene must contain an object named ZoomStartPoint. The map is parented under it
        // while zooming.
        zoomPoint = GameObject.Find("ZoomStartPoint").transform;

        

        // Collects the direct children of SpawnPointLevelGroups in hierarchy order.
        LevelGroups = new GameObject[SpawnPointLevelGroups.childCount];
        int index = 0;
        foreach (Transform child in SpawnPointLevelGroups)
        {
            LevelGroups[index] = child.gameObject;
            index++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMobileMovement();

        // Once the map has passed either x bound, the drag delta is dropped, so the next frame
        // takes the ease-back branch instead of following the finger.
        if (transform.position.x > maxPos.x)
        {
            deltaPos = Vector3.zero;
        }
        else if (transform.position.x < minPos.x)
        {
            deltaPos = Vector3.zero;
        }
    }

    /// <summary>
    /// Detaches the map from the zoom pivot and resets the pivot's scale to 1. The map's own
    /// position stays where the pivot left it.
    /// </summary>
    public void ResetZoomPoint()
    {
        transform.parent = null;
        zoomPoint.localScale = new Vector3(1f, 1f, 1f);
    }


    /// <summary>
    /// Mouse-driven version of UpdateMobileMovement. While the left button is held, the map follows
    /// the "Mouse X" axis times transSpeed. The coasting step here is not scaled by deltaTime, and
    /// it decays at a factor of deltaTime rather than 5 × deltaTime.
    /// </summary>
    void UpdateWindowsMovement()
    {
        if (bZoomedIn)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            speed = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            transform.Translate(speed.x * transSpeed, 0f, 0f);
        }
        else
        {
            if (bZoomedIn)
            {
                return;
            }
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 1f);
            float moveX = speed.x * transSpeed;
            if (Mathf.Abs(moveX) <= 1f)
            {
                moveX = 0;
            }
            if (transform.position.x > maxPos.x)
            {
                transform.position = Vector3.Lerp(transform.position, maxPos, 5f * Time.deltaTime);
            }
            else if (transform.position.x < minPos.x)
            {
                transform.position = Vector3.Lerp(transform.position, minPos, 5f * Time.deltaTime);
            }
            else
            {
                Vector3 tmpPos = transform.position;
                tmpPos.x += moveX;
                transform.position = tmpPos;
            }
        }

        // Enable vertical scroll
        if (transform.position.y < minPos.y || transform.position.y > minPos.y)
        {
            targetPos = transform.position;
            targetPos.y = minPos.y;
            transform.position = Vector3.Lerp(transform.position, targetPos, 10f * Time.deltaTime);
        }

    }

    void UpdateMobileMovement()
    {
		if (bZoomedIn)
        {
            return;
        }

        // deltaPos only changes on messages. The last moved delta keeps being applied every frame
        // until a click or end message, or the bounds check in Update, clears it. Deltas under 1
        // unit in x are ignored.
        if (deltaPos != Vector2.zero)
        {
            if (Mathf.Abs(deltaPos.x) >= 1f)
            {
                speed = new Vector3(deltaPos.x, deltaPos.y, 0);
                transform.Translate(speed.x * transSpeed, 0f, 0f);
            }
        }
        else
        {
            // Coasting example: with speed.x = 20 and a deltaTime of 0.02, speed becomes 18 and
            // moveX = 18 × 10 × 0.02 = 3.6. Once speed.x falls to 5, moveX = 1, which is snapped
            // to 0, so the map stops.
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5f);
            float moveX = speed.x * transSpeed * Time.deltaTime;
            if (Mathf.Abs(moveX) <= 1f)
            {
                moveX = 0;
            }
            // Outside the x range, the whole position eases toward the nearest bound instead of
            // coasting further.
            if (transform.position.x > maxPos.x)
            {
                transform.position = Vector3.Lerp(transform.position, maxPos, 5f * Time.deltaTime);
            }
            else if (transform.position.x < minPos.x)
            {
                transform.position = Vector3.Lerp(transform.position, minPos, 5f * Time.deltaTime);
            }
            else
            {
                Vector3 tmpPos = transform.position;
                tmpPos.x += moveX;
                transform.position = tmpPos;
            }
        }

        // Enable vertical scroll
        if (transform.position.y < minPos.y || transform.position.y > minPos.y )
        {
            // Any y off the bound is eased toward -1920 at 10 × deltaTime, keeping x and z.
            targetPos = transform.position;
            targetPos.y = minPos.y;
            transform.position = Vector3.Lerp(transform.position, targetPos, 10f * Time.deltaTime);
        }
    }

    void OnEnable()
    {
        Messenger<Vector3>.AddListener("LevelGroupClicked", OnLevelGroupClicked);
        Messenger<Vector3>.AddListener("ZoomOutClicked", OnZoomOutClicked);
        Messenger<TouchInfo>.AddListener("ClickOnEmptyArea", OnClicked);
        Messenger<Vector2>.AddListener("MovedOnEmptyArea", OnMoved);
        Messenger<TouchInfo>.AddListener("ClickedOnEmptyArea", OnEnded);
    }
    void OnDisable()
    {
        Messenger<Vector3>.RemoveListener("LevelGroupClicked", OnLevelGroupClicked);
        Messenger<Vector3>.RemoveListener("ZoomOutClicked", OnZoomOutClicked);
        Messenger<TouchInfo>.RemoveListener("ClickOnEmptyArea", OnClicked);
        Messenger<Vector2>.RemoveListener("MovedOnEmptyArea", OnMoved);
        Messenger<TouchInfo>.RemoveListener("ClickedOnEmptyArea", OnEnded);
    }

    void OnLevelGroupClicked(Vector3 position)
    {
        if (bZoomedIn)
        {
            return;
        }

        print("Level group clicked : " + position);
        // Unparenting first lets the pivot be moved to the group without dragging the map along.
        // The map is then reparented so the pivot's tween and 2x scale carry it.
        transform.parent = null;

        // The pivot is placed 30 units left of the clicked group.
        zoomPoint.position = position + new Vector3(-30f, 0, 0);
        transform.parent = zoomPoint;
        iTweenUtility.MoveObjectTo(zoomPoint.gameObject, new Vector3(0.52f, 0.9f, -2f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0f, true);
        iTweenUtility.ScaleObjectTo(zoomPoint.gameObject, new Vector3(2f, 2f, 2f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime);
        bZoomedIn = true;
    }

    void OnZoomOutClicked(Vector3 position)
    {
        // The map is still a child of the pivot, so moving the pivot here moves the map too.
        // Scaling back to 1 restores the map's size, and clearing bZoomedIn lets scrolling resume.
        zoomPoint.position = position;
        iTweenUtility.ScaleObjectTo(zoomPoint.gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime);
        bZoomedIn = false;
    }

    public void OnClicked(TouchInfo touch)
    {
        deltaPos = Vector2.zero;
    }

    public void OnMoved(Vector2 pos)
    {
        deltaPos = pos;
    }

    public void OnEnded(TouchInfo touch)
    {
        deltaPos = Vector2.zero;
    }


    /// <summary>
    /// Zoom steps of 0.02 are clamped to [1, 2]. From 1.99, one step in gives 2.01, which is
    /// clamped to 2.
    /// </summary>
    void onZoomIn()
    {
        curScale += scaleoffset;
        curScale = Mathf.Clamp(curScale, minScale, maxScale);
    }

    void onZoomOut()
    {
        curScale -= scaleoffset;
        curScale = Mathf.Clamp(curScale, minScale, maxScale);
    }
}
