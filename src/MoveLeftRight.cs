using UnityEngine;
using System.Collections;

/// <summary>
/// Carousel position for the level select. selected is the fractional position drawn on screen;
/// target is the whole index it settles on. Both run from 0 to maxElements inclusive.
/// </summary>
public class MoveLeftRight : MonoBehaviour {
	public const float animationSpeed = 2.5f;
	public const float distanceTraveledToDetermineDirection = 25.0f;
	
	public float selected;
	public int target;
	private int animationsRunning;
	public int distanceBetweenElements;
	public int maxElements = 3;
	
	//////////////////////////////
	// ForceHorizontal
	// If you want to force the player to swipe horizontally, set this to true
	//////////////////////////////
	public bool ForceHorizontal {
		get;
		set;
	}
	
	//////////////////////////////
	// SwipeListener
	// Helper class for controlling swipe behaviour
	//////////////////////////////
	public SwipeListener swipeListener = new SwipeListener();
	
	//////////////////////////////
	// SwipeState
	// Keeps track of the state that swiping operation.
	// When the player let go of the swipe, there should a
	// short animation to return to the 'current' level
	//////////////////////////////
	private enum SwipeState {
		MouseDown,
		Animating,
		Stopped
	}
	private SwipeState swipeState;
	private float swipeVelocity;
	
	//////////////////////////////
	// Awake
	// Initializes everything
	//////////////////////////////
	public void Awake() {
		swipeState = SwipeState.Stopped;
	}
	
	public void Start() {
		if (distanceBetweenElements == 0 && Debug.isDebugBuild) {
			Debug.LogError("distanceBetweenElements not specified!");
		}
	}

	//////////////////////////////
	// Swipe
	// If the player performed a swipe (or is still performing a swipe)
	// Swipe will return true, else false.
	//////////////////////////////
	public bool Swipe {
		get {
			return swipeListener.IsSwipe;
		}
	}
	
	private enum SwipeCancelState {
		Init,
		Cancel,
		Swipe,				
	}
	
	private SwipeCancelState moveCancelledState = SwipeCancelState.Init;
	
	Vector3 totalOffset = Vector3.zero;
	
	//////////////////////////////
	// Update
	//////////////////////////////
	public void Update() {
		swipeListener.Update();
		
		if (Input.GetMouseButtonDown(0)) {
			moveCancelledState = SwipeCancelState.Init;
			totalOffset = Vector3.zero;
		}
		
		if (Input.GetMouseButton(0) && moveCancelledState != SwipeCancelState.Cancel) {
			// Converts this frame's horizontal drag into element units: dragging left raises
			// selected. A zero distanceBetweenElements makes this divide by zero, hence the check
			// in Start.
			selected -= swipeListener.SwipeOffset.x / GUIScreen.Scale / distanceBetweenElements;
			swipeState = SwipeState.MouseDown;
			
			if (swipeListener.IsSwipe) {
				// Lets the drag overshoot either end by 0.4 of an element so the edge can spring
				// back.
				selected = Mathf.Clamp(selected, -0.4f, maxElements + 0.4f);
			}
			
			
			// Direction is decided once per press: the first axis to pass 25 units locks the
			// gesture, and a vertical lock stops the carousel following the finger until the next
			// press.
			if (ForceHorizontal && moveCancelledState == SwipeCancelState.Init) {
				// Only count once
				totalOffset += swipeListener.SwipeOffset;
				if (Mathf.Abs(totalOffset.y) > distanceTraveledToDetermineDirection &&
					Mathf.Abs(totalOffset.x) < distanceTraveledToDetermineDirection) {
					// Vertical
					moveCancelledState = SwipeCancelState.Cancel;
					if (Debug.isDebugBuild) {
						Debug.Log("Cancel swipe");
					}
				}
				else if (Mathf.Abs(totalOffset.x) > distanceTraveledToDetermineDirection) {
					// Horizontal
					moveCancelledState = SwipeCancelState.Swipe;
					if (Debug.isDebugBuild) {
						Debug.Log("Do Swipe");
					}
				}
				else {
					if (Debug.isDebugBuild) {
						Debug.Log("Swipe under limit " + totalOffset);
					}
				}
			}
			
		}
		else if (swipeState == SwipeState.MouseDown) {
			// Release: flick speed in elements per second, with the same sign flip as the drag.
			swipeVelocity = -swipeListener.SwipeVelocity.x / distanceBetweenElements;
			// A slow flick, no swipe, or a position past either end snaps to the nearest whole
			// index instead. For example, selected 2.3 gives a velocity of -0.3.
			if ((!swipeListener.IsSwipe || (Mathf.Abs(swipeVelocity) < 0.4f)) ||
				Mathf.Clamp(selected, 0, maxElements) != selected) {
				swipeVelocity = Mathf.Round(selected) - selected;
			}
			
			const float minVelocity = 1.5f;
			// Enforces at least 1.5 elements per second, so 2.3 snaps back to 2 within about 0.2 s
			// rather than creeping.
			if (Mathf.Abs(swipeVelocity) < minVelocity) {
				if (swipeVelocity < 0) {
					swipeVelocity = -minVelocity;
				}
				else {
					swipeVelocity = minVelocity;
				}
			}
			swipeState = SwipeState.Animating;
			swipeAnimateFrom = selected;
			// The stop point is the next whole index in the direction of travel, so a flick from
			// 1.2 with positive velocity ends at 2.
			if (swipeVelocity > 0) {
				swipeAnimateTo = Mathf.Ceil(selected);
			}
			else {
				swipeAnimateTo = Mathf.Floor(selected);
			}
		}
	
		if (swipeState == SwipeState.Animating) {
			selected += swipeVelocity * Time.deltaTime; 
		    if (swipeVelocity > 0) {
				// Clamps to the stop point on overshoot so selected lands exactly on an integer
				// before target is set.
				if (selected > swipeAnimateTo) {
				selected = swipeAnimateTo;
				swipeState = SwipeState.Stopped;
				target = Mathf.RoundToInt(selected);
				}
			}
			else {
				if (selected < swipeAnimateTo) {
				selected = swipeAnimateTo;
				swipeState = SwipeState.Stopped;
				target = Mathf.RoundToInt(selected);
				}
			}
			
			selected = Mathf.Clamp(selected, -0.4f, maxElements + 0.4f);
		}
	}
	
	//////////////////////////////
	// swipeAnimateFrom
	// swipeAnimateTo
	// When the swipe gesture is finished, there is an animation
	// that returns to the 'final' level.
	// This variables keeps track between animating from X to Y
	//////////////////////////////
	private float swipeAnimateFrom;
	private float swipeAnimateTo;	
	
	/// <summary>
	/// Never called; Update does the release animation itself.
	/// </summary>
	private void AnimateSwipe() {
		
	}
	
	//////////////////////////////
	// GoLeft
	// Animate clicking left
	//////////////////////////////
	public void GoLeft(string label) {
		int oldValue = target;
		// Stepping by button stays within 0..maxElements, and a step at either end starts no
		// motion.
		target = Mathf.Max(target - 1, 0);
		StartCoroutine(moveSelectedLevel(oldValue, target));
	}
	
	//////////////////////////////
	// GoRight
	// Animate clicking right
	//////////////////////////////	
	public void GoRight(string label) {
		int oldValue = target;
		target = Mathf.Min(target + 1, maxElements);
		StartCoroutine(moveSelectedLevel(oldValue, target));
	}
	
	//////////////////////////////
	// moveSelectedLevel
	// Moves the selected level.
	//////////////////////////////
	private IEnumerator moveSelectedLevel(int from, int to) {
		if (from == to) {
			// Equal indices still wait one frame before ending, the same as a running animation.
			yield return null;
			yield break;
		}
		animationsRunning++;
		float valueDelta = (to - from);
		float fraction = 0.0f;
		
		AnimationCurve animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		float oldValue = 0;
		
		while (fraction < 1.0f) {
			fraction += Time.deltaTime * animationSpeed;
			// Clamping to 1 makes the eased deltas add up to exactly to - from.
			if (fraction > 1.0f) fraction = 1.0f;
			
			float smoothValue = animationCurve.Evaluate(fraction);

			selected += (smoothValue - oldValue) * valueDelta;
			oldValue = smoothValue;
			yield return null;
		}
		animationsRunning--;
		
		// Only the last running animation rounds, so rounding never cuts short another animation
		// still moving.
		if (animationsRunning == 0) {
			selected = Mathf.Round(selected);	
		}
	}
}
