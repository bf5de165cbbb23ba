using UnityEngine;

/// <summary>
/// TouchArea represents any region of the screen that should react in a special way to touch events.<br/>
/// It also serves as a base class for all other special touch areas.
/// </summary>
public class TouchArea : MonoBehaviour
{
    public QuadButton btnDPad;

    private float deadZoneRadius;

    public Vector2 startingPosition;
    private Vector2 startingScreenCenter;

    private bool touchRegistered = false;
    private Vector3 touchPos = new Vector3();

    public Camera cam;

    protected Vector3 _movingPartOrigin;
    protected Vector3 _touchOrigin;
    protected Vector2 _touchOriginScreen;
    protected bool _wasDragging = false;
    protected bool Dragging = false;

    public float radius = 100;

    int touchIndex = -1;

    public Vector2 dirVector{get;set;}

    void Start()
    {
        if (!cam)
        {
            // Falls back to an object named "2D Camera"; Find returns null when it is absent, and
            // this line then throws.
            cam = GameObject.Find("2D Camera").camera;
        }

        //-- Register the onRelease delegate function of the button
        btnDPad.AddEventListener("onRelease");

        _touchOrigin = btnDPad.transform.position;
        _movingPartOrigin = _touchOrigin;

    }

    void Update()
    {
        UpdateDrag();
    }


    protected void UpdateDrag()
    {
        if (Dragging && touchIndex != -1)
        {

        }

    }

    void GetAxis()
    {

    }

    void TouchTaken(int takenTouchIndex)
    {
        if (touchIndex == takenTouchIndex)
        {
            touchIndex = -1;
        }
    }

    public void onHold()
    {
        touchRegistered = true;
        Dragging = true;

        // Always claims touch index 0, whichever finger is actually holding the area.
        touchIndex = 0;
    }

    public void onRelease()
    {


        touchIndex = -1;
    }

}
