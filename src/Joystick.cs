using UnityEngine;

/// <summary>
/// On-screen touch stick; the dpad button follows the tracked touch inside a circle of radius
/// around its starting position.
/// </summary>
public class Joystick : MonoBehaviour 
{

    public QuadButton btnDPad;
    public float radius;
    public float deadZoneRadius;

    private GUITexture gui;

    // positions on screen space
    private Vector3 startingPosition;
    private Vector3 startingScreenCenter;

    private Joystick[] otherJoysticks;
    private bool bDragging = false;

    // multitouch
    private int touchIndex = -1;


    private Vector2 screenRatio = Vector2.zero;

    void Awake() 
    {
        // Maps device pixels to the game's reference resolution; for example, a 1920-wide screen
        // with a reference width of 960 gives x = 0.5.
        screenRatio = new Vector2((float)GlobalVariables.ScreenWidth / (float)Screen.width,  (float)GlobalVariables.ScreenHeight /  (float)Screen.height);

        print("Screen Ratio : " + screenRatio);

        gui = GetComponent<GUITexture>();

        // -- Get the starting position
        startingPosition = btnDPad.transform.position;

        //cache initial position for later calculation
        startingScreenCenter = startingPosition; 

        //-- Register the onReleased delegate function of the button
        btnDPad.AddEventListener("onReleased"); 

        // Look for every other Joystick, and delegate touches with the ones touching it
        otherJoysticks = FindObjectsOfType(typeof(Joystick)) as Joystick[];
    }

    void Update()
    {
        // pause state check
        if (GlobalVariables.bGamePaused)
            return;

        // Nothing moves until onPressed has set bDragging.
        if (!bDragging)
            return;

        // when player touched with thumb
        if (touchIndex != -1 && touchIndex < Input.touchCount)
        {
            Touch t = Input.GetTouch(touchIndex);

            if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
            {
                Vector2 realTouchPos = t.position;

                realTouchPos.x *= screenRatio.x;
                realTouchPos.y *= screenRatio.y;

                // Moves y down by the reference height, so touch coordinates match the dpad's
                // screen-space origin.
                realTouchPos.y = realTouchPos.y - GlobalVariables.ScreenHeight;

                // in world space, z does not matter
                Vector3 vNewPos = new Vector3(realTouchPos.x, realTouchPos.y, 0);
                // -- Calculate the distance vector from starting touch position
                Vector3 distanceVec = vNewPos - startingScreenCenter;

                // -- If the new distance is more than max touchZone radius, clamp the distance
                if (distanceVec.magnitude > radius)
                {
                    // Calculate the desired angle 
                    float fAngle = Mathf.Atan2(distanceVec.y, distanceVec.x);

                    distanceVec.x = Mathf.Cos(fAngle) * radius;
                    distanceVec.y = Mathf.Sin(fAngle) * radius;
                }

                // -- Calculate the actual dpad position
                Vector3 finalPos = startingPosition + distanceVec;

                // -- Set the new position of the button
                btnDPad.transform.position = finalPos;
            }
            // if finger is lifted off from the screen
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                touchIndex = -1;
                GlobalVariables.touchIndex = touchIndex;
                bDragging = false;

                // -- Reset DPad position
                btnDPad.transform.position = startingPosition;
            }
        }
        else // for mouse click (editor testing )
        {
            touchIndex = -1;
            bDragging = false;

            // -- Reset DPad position
            btnDPad.transform.position = startingPosition;
        }
    }

    // caller should send the function name with proper parameter configuration
    public void onPressed()
    {
        print("Button Pressed");

        bDragging = true;
    }

    public void onReleased()
    {
        print("User released the button");
        bDragging = false;

        touchIndex = -1;
        GlobalVariables.touchIndex = touchIndex;

        // exclude the finger index to use again in another screen area
    }

    public void onHold()
    {
    }

    // ---- Helper functions to provide outside interface ---//
    public Vector3 GetAxis()
    {
        Vector3 vTemp = btnDPad.transform.position - startingPosition; 
        Vector3 axis = vTemp / radius;

        if (vTemp.magnitude < deadZoneRadius)
            return Vector3.zero;

        return axis;
    }


    public bool ContainsPosition(Vector2 touchPosition)
    {
        // gui is the GUITexture on this object, taken in Awake.
        return gui.HitTest(touchPosition);
    }

    /// <summary>
    /// Drops the touch only if it is the one this stick tracks, and recentres the dpad.
    /// </summary>
    public void TouchTaken(int takenTouchIndex)
    {
        if (touchIndex == takenTouchIndex)
        {
            touchIndex = -1;
            GlobalVariables.touchIndex = touchIndex;
            btnDPad.transform.position = startingPosition;
        }
    }
    // ---- Helper functions ---- // 

    // ---- For custom message broadcasting ---- // 
    void OnEnable()
    {
        // Subscribes while enabled and unsubscribes in OnDisable, so a disabled stick keeps no
        // listener.
        Messenger<int>.AddListener("ClickedOnScreen", OnClickedOnScreen);
    }

    void OnDisable()
    {
        Messenger<int>.RemoveListener("ClickedOnScreen", OnClickedOnScreen);
    }

    /// <summary>
    /// Every enabled stick takes the broadcast index, so with several sticks the last one to
    /// receive it holds that index.
    /// </summary>
    void OnClickedOnScreen(int touchIndex)
    {
        this.touchIndex = touchIndex;
        GlobalVariables.touchIndex = touchIndex;
    }
    // ---- For custom message broadcasting ---- // 
}
