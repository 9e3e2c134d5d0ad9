/*
 * Turns the first touch on screen into a scroll offset with inertia. Each Update call routes to
 * touch handling. A drag moves ScrollPosition by the touch delta rescaled to the current frame.
 * Lifting the finger sets a velocity from the last delta if it was at least 10 pixels. Frames with
 * no touch let that velocity decay linearly to zero over one second.
 */
using System;
using UnityEngine;

public class GUIScrollViewController
{
    //
    // Data members
    //

    Vector2 scrollPosition;

    /// <summary>
    /// Velocity in pixels per second. It is set when a touch ends and cleared when a new touch
    /// begins or the inertia period is over.
    /// </summary>
    float scrollVelocityX;
    float scrollVelocityY;
    /// <summary>
    /// Time.time at the last release; the inertia decay is measured from it.
    /// </summary>
    float timeTouchPhaseEnded;
    /// <summary>
    /// The last adjusted delta, with y negated, kept to compute the release velocity.
    /// </summary>
    float touchDeltaPositionX;
    float touchDeltaPositionY;

    //
    // Constants
    //
    const int ignorableDelta = 10; //Screen pixel amount to ignore
    /// <summary>
    /// HandleNoTouches divides elapsed time by this to get the lerp factor t, and also compares t
    /// with it.
    /// </summary>
    const float inertiaDurationInSeconds = 1f;

    //
    // Public methods
    //

    public GUIScrollViewController()
    {
    }

    /// <summary>
    /// Must be called once per frame by the owner.
    /// </summary>
    public void Update()
    {
        HandleMobileDeviceUpdate();
    }

    private void HandleWebPlayerUpdate()
    {
        var e = Event.current;
        if (e != null && e.type == EventType.ScrollWheel)
        {
            // Wheel deltas are subtracted from the position.
            scrollPosition.x -= e.delta.x;
            scrollPosition.y -= e.delta.y;
        }
    }

    private void HandleMobileDeviceUpdate()
    {
        // Only touches[0] is used. Stationary and Canceled phases do nothing, so a canceled touch
        // leaves the zero velocity set at Began and causes no fling.
        var touches = Input.touches;

        if (touches.Length > 0)
        {
            HandleTouch(touches[0]);
        }
        else
        {
            HandleNoTouches();
        }
    }

    private void HandleTouch(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            HandleTouchBegan(touch);
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            HandleTouchMoved(touch);
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            HandleTouchedEnded(touch);
        }
    }

    private void HandleTouchBegan(Touch touch)
    {
        // Clears any previous fling, so putting a finger down stops scrolling at once.
        scrollVelocityX = 0f;
        scrollVelocityY = 0f;
        touchDeltaPositionX = 0f;
        touchDeltaPositionY = 0f;
    }

    private void HandleTouchMoved(Touch touch)
    {
        // Resolves slow-touch jittery behavior on mobile
        Vector2 fixedTouchDeltaPosition = FixedTouchDelta(touch);

        touchDeltaPositionX = fixedTouchDeltaPosition.x;
        // After negation, the subtraction below adds the raw y delta: dragging up 5 pixels raises
        // y by 5, while dragging right 5 lowers x by 5.
        touchDeltaPositionY = -fixedTouchDeltaPosition.y; //inverted

        scrollPosition.x -= touchDeltaPositionX;
        scrollPosition.y -= touchDeltaPositionY;
    }

    public static Vector2 FixedTouchDelta(Touch touch)
    {
        // Rescales the delta to this frame's length. Example: 12 pixels over a 0.032 s touch
        // interval in a 0.016 s frame gives a factor of 0.5 and 6 pixels. A zero touch.deltaTime
        // gives NaN or infinity, and the raw delta is used instead.
        var reframeDistance = Time.deltaTime / touch.deltaTime;

        // Confirm the number is not like 0/0 or x/0
        if (float.IsNaN(reframeDistance) || float.IsInfinity(reframeDistance))
        {
            reframeDistance = 1f;
        }

        return touch.deltaPosition * reframeDistance;
    }

    private void HandleTouchedEnded(Touch touch)
    {
        // Deltas under 10 pixels keep the zero velocity set at Began, so a slow release does not
        // fling. Example: a last delta of 20 pixels with touch.deltaTime 0.02 s gives 1000 pixels
        // per second.
        if (Mathf.Abs(touchDeltaPositionX) >= ignorableDelta)
        {
            scrollVelocityX = touchDeltaPositionX / touch.deltaTime;
        }
        if (Mathf.Abs(touchDeltaPositionY) >= ignorableDelta)
        {
            scrollVelocityY = touchDeltaPositionY / touch.deltaTime;
        }
        timeTouchPhaseEnded = Time.time;
    }

    private void HandleNoTouches()
    {
        if (Math.Abs(scrollVelocityX) > 0f)
        {
            // Linear decay. Example: at 1000 px/s with 0.5 s elapsed, t is 0.5 and the velocity is
            // 500, moving about 8.3 pixels in a 1/60 s frame. Mathf.Lerp clamps t, so the velocity
            // reaches 0 by t = 1.
            float t = (Time.time - timeTouchPhaseEnded) / inertiaDurationInSeconds;
            float velocity = Mathf.Lerp(scrollVelocityX, 0f, t);
            float linearVelocity = velocity * Time.deltaTime;
            // A velocity made infinite by a zero touch.deltaTime turns into infinity or NaN after
            // the lerp, and it is zeroed here so the position stays finite.
            float fixedVelocity = FixedVelocity(linearVelocity);
            scrollPosition.x -= fixedVelocity;
            if (t >= inertiaDurationInSeconds)
            {
                scrollVelocityX = 0f;
            }
        }
        if (Math.Abs(scrollVelocityY) > 0f)
        {
            float t = (Time.time - timeTouchPhaseEnded) / inertiaDurationInSeconds;
            float velocity = Mathf.Lerp(scrollVelocityY, 0f, t);
            float linearVelocity = velocity * Time.deltaTime;
            float fixedVelocity = FixedVelocity(linearVelocity);
            scrollPosition.y -= fixedVelocity;
            if (t >= inertiaDurationInSeconds)
            {
                scrollVelocityY = 0f;
            }
        }
    }

    /// <summary>
    /// Replaces NaN or infinity with 0 and passes finite values through unchanged.
    /// </summary>
    public static float FixedVelocity(float velocity)
    {
        // Confirm the number is not like 0/0 or x/0
        if (float.IsNaN(velocity) || float.IsInfinity(velocity))
        {
            velocity = 0f;
        }
        return velocity;
    }

    /// <summary>
    /// The controller never clamps the position, so keeping it within content bounds is up to the
    /// caller, who can also set it directly.
    /// </summary>
    public Vector2 ScrollPosition
    {
        get
        {
            return scrollPosition;
        }

        set
        {
            scrollPosition = value;
        }
    }
}
