/*
 * Holds the single game state machine: current state, player and hole, plus a registry of holes by
 * number. Assigning currentState stores the request and starts a coroutine that applies it one
 * frame later, stamps lastStateChangeTime and calls every listener with the old and new state. The
 * layer constants give Unity layer indices and their bitmasks.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class GameState : MonoBehaviour
{
	public const int LAYER_BALL_ID = 8;
	public const int LAYER_TERRAIN_ID = 9;
	public const int LAYER_STARTPAD_ID = 11;
	public const int LAYER_BORDER_ID = 10;

	public const int LAYER_HOLE_ID = 14;
	public const int LAYER_BALL_GRAB_ID = 15;
	public const int LAYER_IGNORE_BALL_PROJECTOR_ID = 19;// To avoid projecting in the holes
	
	/// <summary>
	/// Bitmask forms of the indices above, for layer-mask queries; LAYER_BALL is 1 &lt;&lt; 8 =
	/// 256.
	/// </summary>
	public const int LAYER_BALL = 1 << LAYER_BALL_ID;
	public const int LAYER_TERRAIN = 1 << LAYER_TERRAIN_ID;
	public const int LAYER_STARTPAD = 1 << LAYER_STARTPAD_ID;
	public const int LAYER_BORDER = 1 << LAYER_BORDER_ID;

	public const int LAYER_HOLE = 1 << LAYER_HOLE_ID;
	public const int LAYER_BALL_GRAB = 1 << LAYER_BALL_GRAB_ID;
	public const int LAYER_IGNORE_BALL_PROJECTOR = 1 << LAYER_IGNORE_BALL_PROJECTOR_ID;

	public    enum GameStateType {
		MainMenu,
		HoleOverview,
		PlaceBall,
		PlaceBallPost,
		Aiming,
		PreShoot,
		Shoot,
		InHole,
		OutOfBounds,
		Scoreboard,
		InGameMenu,
		PlayAgain,
		Leaderboard,
		Uninitialized
    };
	private GameStateType mGameStateType = GameStateType.Uninitialized;
	public float lastStateChangeTime = 0;
	
	public     delegate void GameStateChangedHandler(GameStateType oldState, GameStateType newState);
	
	private static GameState mInstance;

	/// <summary>
	/// Latest requested state; it can run ahead of mGameStateType until the pending UpdateState
	/// coroutine applies it.
	/// </summary>
	private GameStateType stateUpdate = GameStateType.Uninitialized;
	public GameStateType currentState
	{
		get 
		{ 
			return mGameStateType; 
		}
		set
		{
			// A request equal to the pending one is dropped. Two different requests in one frame
			// each start a coroutine: both apply the latest request, and the second notifies
			// listeners with the same old and new state.
			if (stateUpdate != value) {
				if (Application.isEditor) {
					Debug.Log( "Change from " + stateUpdate + " to " + value );
				}
				stateUpdate = value;
				StartCoroutine( UpdateState() );
			}
		}
	}

	public bool AllowCameraRotation() {
		return 
			mGameStateType != GameStateType.HoleOverview && 
			mGameStateType != GameStateType.InHole && 
			mGameStateType != GameStateType.Scoreboard &&
			mGameStateType != GameStateType.InGameMenu &&
			mGameStateType != GameStateType.PlayAgain;
	}

	/// <summary>
	/// Skips the duplicate check, so listeners are notified even when the state does not change.
	/// </summary>
	public void ForceUpdateState(GameStateType newStateUpdate) {
		stateUpdate = newStateUpdate;
		StartCoroutine( UpdateState() );
	}



	public string currentStateStr = string.Empty;

	public int currentPlayer = 0;
	public int currentHole = 0;


	public int holesTotal = 9;

	/// <summary>
	/// Filled by Hole.Start through RegisterHole, keyed by holeNumber.
	/// </summary>
	private Dictionary<int, Hole> holes = new Dictionary<int, Hole>();

	// Delays task for a frame or so in order to show messages in separate frames.
	public IEnumerator UpdateState() {
		// The one-frame delay is what lets successive state messages appear in separate frames.
		yield return null;
		GameStateType oldValue = mGameStateType;

		GameStateType newValue = stateUpdate;
		mGameStateType = newValue;
		lastStateChangeTime = Time.time;
		if (listeners != null) {
			listeners(oldValue, newValue);
		}
		yield return null;
	}
	
	private GameStateChangedHandler listeners;
	
	/// <summary>
	/// Sets the static instance early so other components' Start can use it, then requests
	/// HoleOverview a frame later.
	/// </summary>
	void Awake() {
		lastStateChangeTime = Time.time;
		mInstance = this;
		StartCoroutine( DelayedAwake() );
	}

	IEnumerator DelayedAwake() {
		yield return null;
		currentState = GameStateType.HoleOverview;
	}
	
	/// <summary>
	/// Notifies listeners already registered with Uninitialized as both old and new state.
	/// </summary>
	void Start() {
		if (listeners != null) {
			listeners(mGameStateType, mGameStateType);
		}
	}
	
	public static GameState instance {
		get {
			return mInstance;
		}
		private set {
			mInstance = value;
		}
	}
	
	public void RemoveListener( GameStateChangedHandler listener ) {
		listeners -= listener;
	}
	
	public void AddListener( GameStateChangedHandler listener ) {
		listeners += listener;
	}
	
	/// <summary>
	/// Dictionary.Add throws if two holes share a holeNumber.
	/// </summary>
	public void RegisterHole( Hole hole ) {
		holes.Add( hole.holeNumber, hole );
	}
	
	/// <summary>
	/// Throws KeyNotFoundException when no hole with that number has registered.
	/// </summary>
	public Hole GetHole( int holeNumber ) {
		return holes[holeNumber];
	}
	
	public Hole GetCurrentHole() {
		return GetHole( currentHole );
	}

}
