/*
 * Turns a press-and-drag from the mouse or the first touch into two analog axes, read through
 * verticalAxis and horizontalAxis. Each frame, Update picks the source from
 * Globals.controlSettings and refreshes the easing rate from the selected plane's maneuverability.
 * While pressed, each axis is the drag from the press point divided by screen height. Without a
 * press, both axes ease toward zero.
 */
using UnityEngine;

public class JoystickController : MonoBehaviour
{
    [HideInInspector] public float verticalAxis;
    [HideInInspector] public float horizontalAxis;

    private bool screenTouched;
    private Vector2 startPos = new Vector2(0, 0);
    private float xDiff;
    private float yDiff;
    /// <summary>
    /// Cached in Start and used for both axes, so equal drags give equal values. Example: a
    /// 540-pixel upward drag on a 1080-pixel screen sets verticalAxis to 0.5. The values are not
    /// clamped.
    /// </summary>
    private float screenHeight;
    private float returnDamping = 7.0f;

    void Start()
    {
        screenHeight = Screen.height;
    }

    void Update()
    {
        // Example: maneuverability 80 gives 3 + 80 / 20 = 7.
        returnDamping = 3 + Globals.selectedPlane.maneuverability / 20.0f;

        if (Globals.controlSettings.useMouse)
        {
            CheckMouseInput();
        }
        else
        {
            CheckTouchInput();
        }
    }

    private void CheckMouseInput()
    {
        if (Input.GetMouseButton(0))
        {
            if (screenTouched == false)
            {
                screenTouched = true;
                startPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            else
            {
                xDiff = Input.mousePosition.x - startPos.x;
                yDiff = Input.mousePosition.y - startPos.y;

                verticalAxis = yDiff / screenHeight;
                horizontalAxis = xDiff / screenHeight;
            }
        }
        else
        {
            screenTouched = false;
            // Each frame closes deltaTime * returnDamping of the gap: at 0.02 s and a damping of
            // 7, 0.5 drops to 0.43. Lerp clamps its factor, so a factor of 1 or more snaps the
            // axis to 0.
            verticalAxis = Mathf.Lerp(verticalAxis, 0, Time.deltaTime * returnDamping);
            horizontalAxis = Mathf.Lerp(horizontalAxis, 0, Time.deltaTime * returnDamping);
        }
    }

    void CheckTouchInput()
    {
        if (Input.touchCount <= 0)
        {
            verticalAxis = Mathf.Lerp(verticalAxis, 0, Time.deltaTime * returnDamping);
            horizontalAxis = Mathf.Lerp(horizontalAxis, 0, Time.deltaTime * returnDamping);
        }
        else
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;

                case TouchPhase.Moved:
                    xDiff = touch.position.x - startPos.x;
                    yDiff = touch.position.y - startPos.y;

                    verticalAxis = yDiff / screenHeight;
                    horizontalAxis = xDiff / screenHeight;
                    break;

                // Stationary, Ended and Canceled keep the last axis values, and easing starts only
                // on a frame with no touches.
                default:
                    break;
            }
        }
    }
}
