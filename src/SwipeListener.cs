/*
 * Polls mouse button 0 every frame to track the drag offset, a smoothed velocity, the travelled
 * distance and the hold time, and decides whether the gesture counts as a swipe. Update must be
 * called once per frame before the properties are read.
 */
using UnityEngine;


public class SwipeListener {
    private const float swipeMinDuration = 0.1f;
    private const float swipeMinDistance = 15;

    Vector3 swipeOffset = Vector3.zero;
    Vector3 swipeVelocity = Vector3.zero;
    private bool swipe;

    Vector3 lastMousePosition = Vector3.zero;
    private float swipeDistance;
    private float timeMouseDown;
    private bool isMouseDown;

    public Vector3 SwipeOffset
    {
        get
        {
            return swipeOffset;
        }
    }

    public Vector3 SwipeVelocity
    {
        get
        {
            return swipeVelocity; 
        }
    }

    public bool IsSwipe
    {
        get
        {
            return swipe;
        }
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0)){
            // if the user touch the screen (without releasing the finger)

            // save mousePosition and swipeVelocity
            lastMousePosition = Input.mousePosition;
            swipeVelocity = Vector3.zero;

            swipeDistance = 0;
            timeMouseDown = 0;
            
            isMouseDown = true;
            swipe = false;
        }
        if (Input.GetMouseButtonUp(0)){
            // user released finger            
            isMouseDown = false;
            // On release, a swipe needs both more than 0.1 s of holding and more than 15 pixels of
            // travel.
            swipe = timeMouseDown > swipeMinDuration && swipeDistance > swipeMinDistance;
        }
        if (isMouseDown){
            // This block also runs on the press frame, where the offset is zero but that frame's
            // deltaTime still counts. The velocity keeps 70% of its old value and takes 30% of the
            // new speed; for example, starting from 0, a 10-pixel move in 0.02 s is 500 px/s and
            // gives a velocity of 150.
            Vector3 newMousePosition = Input.mousePosition;
            // compute speed
            swipeOffset = newMousePosition - lastMousePosition ;
            // apply additonal filter (trying to get a smooth movement)
            swipeVelocity = swipeVelocity * 0.7f + (swipeOffset/Time.deltaTime) * 0.3f;
            
            // update lastMousePosition
            lastMousePosition = newMousePosition;

            swipeDistance += swipeOffset.magnitude;
            timeMouseDown += Time.deltaTime;

            // While the button is held, swipe turns true on time alone; distance is checked only
            // at release.
            if (timeMouseDown > swipeMinDuration){
                swipe = true;
            }

        }        
    }
}
