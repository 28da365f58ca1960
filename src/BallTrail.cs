/*
 * Creates a trail object under this transform when aiming starts after placement or an
 * out-of-bounds reset. It destroys the trail on InHole, OutOfBounds or Scoreboard.
 */
using UnityEngine;

public class BallTrail : MonoBehaviour {
	
	public GameObject trailRenderPrefab;
	
	public GameObject trailRenderInstance;
	
	// Use this for initialization
	void Start () {
		
		GameState.GameStateChangedHandler handler = new GameState.GameStateChangedHandler(GameStateChanged);
		GameState.instance.AddListener(handler);
	}
	
	public void GameStateChanged(GameState.GameStateType oldState, GameState.GameStateType newState) {
		if (newState == GameState.GameStateType.Aiming) {
			// Other transitions into Aiming, such as after a normal stroke, keep the existing
			// trail, so one trail covers all strokes until it is removed.
			if (oldState == GameState.GameStateType.PlaceBallPost || oldState == GameState.GameStateType.OutOfBounds) {
				// Create a new trail
				trailRenderInstance = Instantiate(trailRenderPrefab) as GameObject;
				// Parent it
				trailRenderInstance.transform.parent = transform;
				// Match the prefab's local position
				trailRenderInstance.transform.localPosition = trailRenderPrefab.transform.localPosition;
			}
		}
		
		if (newState == GameState.GameStateType.InHole 
			|| newState == GameState.GameStateType.OutOfBounds
			|| newState == GameState.GameStateType.Scoreboard) {
			// The null check makes repeated removal states harmless, and clearing the field lets
			// the next creation start fresh.
			if (trailRenderInstance != null) {
				// delete the trail
				Destroy(trailRenderInstance);
				trailRenderInstance = null;
			}
		}
	}
}
