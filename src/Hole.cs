/*
 * One hole of a level: number, par, transforms for the start pad, camera pivot and cup, and
 * no-sleep zones. At Start it registers with GameState and records the original layer of every
 * descendant. It can then hide itself by moving them all to the ignore-projector layer, and
 * restore them later. Its listener shows the hole on HoleOverview and hides it on Scoreboard when
 * it is the current hole; holes numbered above 1 start hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hole : MonoBehaviour {

	
	public int holeNumber;
	

	public int par;

	public Transform startPad;
	

	public Transform level;
	

	public List<Transform> obstacles = new List<Transform>();

	public List<NoSleepZone> noSleepZones = new List<NoSleepZone>();

	public Transform cameraRotationPivot;
	

	public Transform holePosition;

	
	private GameState gameState;


	Dictionary<GameObject, int> originalObjectLayer = new Dictionary<GameObject, int>();

	void Awake () {
		BallInHole ballInHole = GetComponentInChildren<BallInHole>();
		// Overwrites holePosition from the child BallInHole component, so any Inspector value is
		// replaced; a Hole without such a child fails here.
		holePosition = ballInHole.transform;
	}
	
	void Start () {
		gameState = GameState.instance;
		gameState.RegisterHole( this );

		GameState.GameStateChangedHandler handler = new GameState.GameStateChangedHandler(GameStateChanged);
		gameState.AddListener( handler );

		// Store the current layers to be able to switch between hole visibility states.
		StoreChildObjectLayer( transform );
		if (Debug.isDebugBuild) {
			Debug.Log( "originalObjectLayer count : " + originalObjectLayer.Count + " holeNumber " + holeNumber );
		}

		// Hole 1 stays visible because it is the first hole played.
		if (holeNumber > 1) {
			SetActiveHole(false);
		}
	}

	public void GameStateChanged( GameState.GameStateType oldState, GameState.GameStateType newState ) {
		if (newState == GameState.GameStateType.Scoreboard && gameState.currentHole == holeNumber) {
			SetActiveHole( false );
		}
		if (newState == GameState.GameStateType.HoleOverview && gameState.currentHole == holeNumber) {
			SetActiveHole( true );
		}
	}

	/// <summary>
	/// Recursive walk that stores only the descendants, not the Hole's own GameObject.
	/// </summary>
	private void StoreChildObjectLayer( Transform transform ) {
		// Store the original layer for every child and child of child.
		foreach ( Transform child in transform ) {
			originalObjectLayer.Add( child.gameObject, child.gameObject.layer );
			StoreChildObjectLayer(child);
		}
	}

	public void SetActiveHole( bool active ) {
		foreach( KeyValuePair<GameObject, int> pair in originalObjectLayer ) {
			// Hiding moves every descendant to the ignore-projector layer; showing restores each
			// stored original layer.
			pair.Key.layer = active ? pair.Value : GameState.LAYER_IGNORE_BALL_PROJECTOR_ID;
		}
	}

	/// <summary>
	/// True if any zone reports inside; false for an empty list.
	/// </summary>
	public bool IsInsideNoSleepZone() {
		foreach( NoSleepZone zone in noSleepZones ) {
			if (zone.IsInside()) {
				return true;
			}
		}
		return false;
	}
}
