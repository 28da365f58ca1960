/*
 * Runs a minigolf round for one or more players. It counts shots and out-of-bounds penalties,
 * records each finished hole on the scoreboard and in GameStatistic, and moves play from player to
 * player and hole to hole. Control arrives in three ways: the GameState listener registered in
 * Start, Update polling for clicks on the Scoreboard and Leaderboard screens, and the BallInHole
 * and GiveUpHole coroutines, both of which end in HoleCompleted. Awake finds or creates the
 * collaborating components that every later method uses. After the last player's last hole, scores
 * go into the level's leaderboard before play returns to the menu or the play-again offer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Seconds after the last state change during which clicks on the Scoreboard and Leaderboard
	/// screens are ignored, so a click landing right as the screen appears is not taken.
	/// </summary>
	public float minTimeBeforeClickDetection = 0.5f;

	/// <summary>
	/// Extra wait on the final scoreboard: GameFinished runs only once that screen has been up
	/// longer than this many seconds, and earlier clicks are simply ignored.
	/// </summary>
	private const float minTimeInEndLevelScreen = 4f;

	/// <summary>
	/// Cap on the score written to the scoreboard for a hole; a hole that is given up is also
	/// scored as this value.
	/// </summary>
	public const int MAX_NUMBER_OF_SHOTS = 10;

	/// <summary>
	/// Backing field for shots; assigning it directly, as GiveUpHole does, skips the HUD update
	/// done by the property.
	/// </summary>
	private int mShots;

	private Players players;


	private GameState gameState;
	private MinigolfHUD hud;
	private CameraController cameraController;
	private ScoreboardData[] scoreboardData;
	private CommentaryAudio commentaryAudio;
	private CoinParticleEffect coinEffect;


	private Music music;
	/// <summary>
	/// Out-of-bounds count for the current hole; reset in StartHole and copied into the hole
	/// statistic by UpdateStat.
	/// </summary>
	private int outOfBounds;
	/// <summary>
	/// Time.time when the current hole began; BallInHole and GiveUpHole measure the hole duration
	/// from it.
	/// </summary>
	private float holeStartTime;
	/// <summary>
	/// Used for the leaderboard, statistics and menu decisions; level 3 is excluded from the
	/// play-again offer and is the only level that publishes statistics.
	/// </summary>
	public int level;
	/// <summary>
	/// Time of the last reset in OnDestroy; resets closer than one second apart are skipped.
	/// </summary>
	private float lastReset;


	private Ball ball;
	private BallGlow ballGlow;

	public AudioSource ballInHole;

	private EncryptedRequest encryptedRequest;

	private AntiCheat antiCheat;


	public GameStatistic gameStatistic;
	public GameStatisticHole currentHoleStatistic;


	private Leaderboard leaderboard;

	/// <summary>
	/// Filled only when the final scoreboard of the game is reached; GameFinished passes it to the
	/// leaderboard.
	/// </summary>
	private Dictionary<int, List<GameStatisticHole>> statsPerPlayer;

	private LeaderboardEntry leaderboardEntry;

	private AllHolesCompletedListener allHolesCompletedListener;
	private ShowLeaderboardInGame showLeaderboardInGame;

	/// <summary>
	/// Setting shots also pushes the value to the HUD, so hud must already be found in Awake before
	/// any assignment.
	/// </summary>
	public int shots
	{
		set
		{
			mShots = value; 
			hud.Shots = mShots;
		}
		
		get { return mShots; }
	}

	// Use this for initialization
	void Awake () {
		allHolesCompletedListener = new AllHolesCompletedListener();
		// Loaded per level, so each level keeps its own leaderboard.
		leaderboard = LeaderboardDB.LoadLeaderboard( level );

		players = new Players();

		antiCheat = FindObjectOfType(typeof(AntiCheat)) as AntiCheat;


		gameStatistic = FindObjectOfType(typeof(GameStatistic)) as GameStatistic;
		// With no GameStatistic in the scene, one is added and its Awake called explicitly so its
		// list exists before AddGameStatistic is used.
		if (gameStatistic == null) {
			gameStatistic = gameObject.AddComponent<GameStatistic>();
			gameStatistic.Awake();
		}

		if (antiCheat == null) {
			antiCheat = gameObject.AddComponent<AntiCheat>();
			antiCheat.Start();
			Debug.LogWarning("Cannot find anti cheat - creating tmp");
		}


		ball = FindObjectOfType(typeof(Ball)) as Ball;
		hud = FindObjectOfType(typeof(MinigolfHUD)) as MinigolfHUD;
		cameraController = FindObjectOfType(typeof(CameraController)) as CameraController;
		ballGlow = FindObjectOfType(typeof(BallGlow)) as BallGlow;
		music = FindObjectOfType(typeof(Music)) as Music;
		commentaryAudio = FindObjectOfType(typeof(CommentaryAudio)) as CommentaryAudio;
		encryptedRequest = FindObjectOfType(typeof(EncryptedRequest)) as EncryptedRequest;
		// A missing EncryptedRequest is added on this GameObject so the spigo and achievement
		// sends always have a target.
		if (encryptedRequest == null) {
			encryptedRequest = gameObject.AddComponent<EncryptedRequest>();
		}
		// Taken from this GameObject, not searched for in the scene like the other components.
		coinEffect = GetComponent<CoinParticleEffect>();
	}
	
	// Use this for initialization
	void Start () {
		// GameState.instance is set in GameState.Awake, so this relies on that Awake having run
		// before this Start.
		gameState = GameState.instance;
		gameState.AddListener( GameStateChanged );
		NewGame();
	}


	public void NewGame()
	{

		AchievementReset();
		holeStartTime = Time.time;

		// One scorecard per player, indexed by gameState.currentPlayer.
		scoreboardData = new ScoreboardData[players.NumberOfPlayers];
		// Single player string change required by Apple
		if (players.NumberOfPlayers == 1) {
			scoreboardData[0] = new ScoreboardData();
			scoreboardData[0].Playername = TextConstants.SCOREBOARD_SINGLE_PLAYER;
		} else {
			for (int i=0; i<players.NumberOfPlayers; i++) {
				scoreboardData[i] = new ScoreboardData();
				scoreboardData[i].Playername = players.GetPlayerName( i );
			}
		}


		// The first hole of a game is always hole 1; later holes get their statistic object from
		// StartHole.
		int currentHole = 1;
		currentHoleStatistic = new GameStatisticHole( level, currentHole, gameState.currentPlayer );
	}


	// Update is called once per frame
	void Update () {
		switch ( gameState.currentState ) {
			case GameState.GameStateType.Leaderboard :
				// Any click after the delay leaves the leaderboard.
				if ( Input.GetMouseButtonDown (0) && Time.time > gameState.lastStateChangeTime + minTimeBeforeClickDetection ) {
					LoadMainMenuOrShowPlayAgain();
				}
				break;
			case GameState.GameStateType.Scoreboard :
				if ( Input.GetMouseButtonDown (0) && Time.time > gameState.lastStateChangeTime + minTimeBeforeClickDetection ) {
					if (Debug.isDebugBuild) {
						Debug.Log( "gameState.currentPlayer " + gameState.currentPlayer +
								" players.NumberOfPlayers " + players.NumberOfPlayers );
					}
					// Players take turns on each hole. Example with 2 players on hole 4: after
					// player 0 finishes, StartHole(false) gives hole 4 to player 1; after player
					// 1, StartHole(true) moves to hole 5 and back to player 0.
					if ( (gameState.currentPlayer+1) < players.NumberOfPlayers ) {
						StartHole( false );
					} else {
						// Game Finished
						if (gameState.currentHole == gameState.holesTotal) {
							if (Debug.isDebugBuild) {
								Debug.Log("Game finished. Time since time change: " + (Time.time - gameState.lastStateChangeTime));
							}
							// Until minTimeInEndLevelScreen has passed, clicks on the final
							// scoreboard do nothing and the player must click again.
							if (Time.time > gameState.lastStateChangeTime + minTimeInEndLevelScreen) {
								GameFinished();
							}
						} else {
							StartHole( true );
						}
					}
				}
				break;
		}
	}

	void OnDestroy()
	{
		// Make sure it reset when returning to main menu. Did not work on iphone so we use today..
		if (Time.time - lastReset > 1.0f) {
			lastReset = Time.time;
			AchievementReset();
		}
	}

	/// <summary>
	/// Scans holes 1 to 9 of the current player's card, skipping unplayed holes (score 0), and
	/// unlocks achievements from the tallies. It runs after every completed hole, so the all-nine
	/// conditions can only be met once all nine holes are scored.
	/// </summary>
	private void CheckHoleStatsIOSCurrentPlayer( bool gaveUp ) {

		int currentPlayer = gameState.currentPlayer;
		ScoreboardData playerScores = scoreboardData[ currentPlayer ];
		if (Debug.isDebugBuild) {
			Debug.Log( "CheckHoleStatsIOSCurrentPlayer :: Current player " + currentPlayer );
		}
		int aceCount = 0;
		int underOrAtParCount = 0;
		int parCount = 0;
		int holesPlayed = 0;


		// Used to track hat trick achievement
		bool lastHoleInOne = false;
		bool gotTenShotsOnHole = false;
		for( int i=1; i<=9; i++ ) {
			int holeScore = playerScores.GetScore( i );
			if (holeScore > 0) {
				holesPlayed++;
				int par = gameState.GetHole( i ).par;
				if (holeScore == 1) {
					aceCount++;
					lastHoleInOne = true;
				} else {
					lastHoleInOne = false;
					// A miss resets aceCount, so it holds the current run of consecutive holes in
					// one, not the total; scores 3,1,1,1 give aceCount 3 with lastHoleInOne true.
					aceCount = 0;
				}

				// Each played hole overwrites gotTenShotsOnHole, so only the latest played hole
				// decides it.
				if (holeScore == MAX_NUMBER_OF_SHOTS) {
					gotTenShotsOnHole = true;
				} else {
					gotTenShotsOnHole = false;
				}

				if (holeScore <= par) {
					underOrAtParCount++;
				}
				if (holeScore == par) {
					parCount++;
				}
			}
		}

		// Hat trick : from any tee make 3 holes in one in sequence
		if (lastHoleInOne && aceCount == 3) {
			AchievementHandheld.Hattrick();
		}
		// Not awarded when the hole was given up, even though a given-up hole is also recorded as
		// MAX_NUMBER_OF_SHOTS.
		if (gotTenShotsOnHole && !gaveUp) {
			AchievementHandheld.AboutTime();
		}

		// Reaches 9 only when all nine holes have a score at or under par.
		if (underOrAtParCount == 9) {
			AchievementHandheld.UpToPar();
		}

		if (parCount == 9) {
			AchievementHandheld.SettleForPar();
		}

		CheckForEqualScore();
	}

	/// <summary>
	/// Acts only for the last player and only once that player has a score on all nine holes. It
	/// then compares the card sums of all players and unlocks ShareTheSpoils at the first repeat;
	/// sums 30, 28, 30 stop the loop at the third player.
	/// </summary>
	private void CheckForEqualScore() {
		// Achievement : Find identical scorecard (ten shots per hole etc) between all
		// players on one og nine hole runs (9 hole, 9 hole II / 18 hole, 18 hole II).
		int holesPlayed = 0;
		int currentPlayer = gameState.currentPlayer;
		ScoreboardData playerScores = scoreboardData[ currentPlayer ];
		for( int i=1; i<=9; i++ ) {
			int holeScore = playerScores.GetScore( i );
			if (Debug.isDebugBuild) {
				Debug.Log( "Level " + i + " score " + holeScore );
			}
			if (holeScore > 0) {
				holesPlayed++;
			}
		}
		bool isLastPlayer = gameState.currentPlayer + 1 == players.NumberOfPlayers;
		if (Debug.isDebugBuild) {
			Debug.Log( "isLastPlayer " + isLastPlayer + " gameState.currentPlayer " + gameState.currentPlayer + " " +
					"  players.NumberOfPlayers " + players.NumberOfPlayers +
					" shotsInHole " + holesPlayed );
		}
		if ( isLastPlayer && holesPlayed == 9) {
			// Check for equal scores
			HashSet<int> scoresDone = new HashSet<int>();
			for (int i=0; i<players.NumberOfPlayers; i++) {
				int sum = scoreboardData[i].GetSum();
				if (scoresDone.Contains(sum)) {
					AchievementHandheld.ShareTheSpoils();
					break;
				}
				scoresDone.Add(sum);
			}
		}
	}

	/// <summary>
	/// numberOfEntries is read before inserting, so it counts only earlier entries. InsertScores
	/// returns one index per player, where -1 means that player's score did not get onto the board.
	/// </summary>
	private void GameFinished()
	{
		// Create new leaderboard with values in holesStatistics, 
		// insert new scores and save it.
		int numberOfEntries = leaderboard.GetEntries().Count;
		bool atLeastOneScoreAdded = false;

		string[] playerNames = new string[ players.NumberOfPlayers ];
		for (int i=0; i<players.NumberOfPlayers; i++) {
			playerNames[i] = players.GetPlayerName( i );
		}
		int[] scoreIndices = leaderboard.InsertScores( statsPerPlayer, playerNames );


		string scoreIndicesStr = string.Empty;
		foreach( int scoreIndex in scoreIndices ) {
			if (scoreIndex > -1) {
				atLeastOneScoreAdded = true;
			}
			scoreIndicesStr += scoreIndex + " ";
		}
		if (Debug.isDebugBuild) {
			Debug.Log( "Score indices: " + scoreIndicesStr );
		}
		if (atLeastOneScoreAdded) {
			// Save the leaderboard
			LeaderboardDB.SaveLeaderboard( leaderboard );
			// The leaderboard is shown only if it already had entries before this game; a
			// first-ever entry is saved without being shown.
			if (numberOfEntries > 0) {
				ShowLeaderboard( scoreIndices );
			} else {
				LoadMainMenuOrShowPlayAgain();
			}
		} else {
			LoadMainMenuOrShowPlayAgain();
		}



	}

	/// <summary>
	/// Switches to the Leaderboard state and adds a ShowLeaderboardInGame component styled from the
	/// HUD fonts, highlighting the given row indices; Update leaves this screen on a click.
	/// </summary>
	private void ShowLeaderboard(int[] indices) {
		gameState.currentState = GameState.GameStateType.Leaderboard;
		showLeaderboardInGame = gameObject.AddComponent<ShowLeaderboardInGame>();
		showLeaderboardInGame.leaderboard = leaderboard;
		showLeaderboardInGame.header = hud.fontLargeOrange.label;
		showLeaderboardInGame.alignLeft = hud.fontMediumBlue.GetStyle("AlignLeft");
		showLeaderboardInGame.alignRight = hud.fontMediumBlue.GetStyle("AlignRight");
		showLeaderboardInGame.alignLeftLarge = hud.fontLargeBlue.GetStyle("AlignLeft");
		showLeaderboardInGame.alignRightLarge = hud.fontLargeBlue.GetStyle("AlignRight");
		showLeaderboardInGame.hightlightIndices = indices;
		showLeaderboardInGame.highlightLeaderboardLabel = hud.highlightLeaderboardLabel.box;
	}

	/// <summary>
	/// Removes the in-game leaderboard if one was added, then either offers the next level through
	/// the PlayAgain state or loads the main menu.
	/// </summary>
	private void LoadMainMenuOrShowPlayAgain()
	{
		if (showLeaderboardInGame != null) {
			Destroy( showLeaderboardInGame );
		}

		// If not tutorial AND the next level is owned -> offer it; the last level has no next one
		if (level != 3 && level < SelectLevel.numberOfLevels && BuyLevel.GetBuyLevel().IsLevelOwned(level)) {
			gameState.currentState = GameState.GameStateType.PlayAgain;
		} else {
			LevelLoading.LoadMainMenu();
		}
	}

	/// <summary>
	/// Assumes level + 1 exists; LoadMainMenuOrShowPlayAgain only enters PlayAgain when level is
	/// below SelectLevel.numberOfLevels.
	/// </summary>
	public void LoadNextLevel()
	{
		SelectLevel.LoadLevelDirectly(level+1);
	}

	public void GotoMainMenu()
	{
		LevelLoading.LoadMainMenu();
	}

	/// <summary>
	/// Clears the coins and per-hole counters, then either advances to the next hole with player 0
	/// or passes the same hole to the next player. It points the HUD par and the camera at that
	/// hole and enters HoleOverview, which makes GameStateChanged and Hole.GameStateChanged update
	/// the HUD and show the hole.
	/// </summary>
	private void StartHole(bool incrementCurrentHole ) {
		if (Debug.isDebugBuild) {
			Debug.Log( "Start hole " + incrementCurrentHole );
		}
		coinEffect.DestroyElements();
		shots = 0;
		if (incrementCurrentHole) {
			gameState.currentHole++;
			gameState.currentPlayer = 0;
		} else {
			gameState.currentPlayer++;
		}
		if (Debug.isDebugBuild) {
			Debug.Log( "gameState.currentPlayer is now " + gameState.currentPlayer );
		}
		outOfBounds = 0;
		holeStartTime = Time.time;
		Hole currentHole = gameState.GetCurrentHole();
		hud.Par = currentHole.par;
		cameraController.currentHole = currentHole;
		// The new state is applied a frame later by GameState.UpdateState, which then calls
		// GameStateChanged.
		gameState.currentState = GameState.GameStateType.HoleOverview;

		// Statistics
		currentHoleStatistic = new GameStatisticHole( level, gameState.currentHole, gameState.currentPlayer );
	}

	public ScoreboardData[] GetScoreboardData()
	{
		return scoreboardData;
	}

	public void BallPlaced()
	{
		gameState.currentState = GameState.GameStateType.PlaceBallPost;
	}

	/// <summary>
	/// Listener registered in Start; each state below starts the matching HUD, ball glow or scoring
	/// step.
	/// </summary>
	public void GameStateChanged( GameState.GameStateType oldState, GameState.GameStateType newState ) {
		// Scenes without a MinigolfHUD are not game levels, so every reaction is skipped.
		if (hud == null) {
			return;	// Not a game level !
		}
		switch (newState) {
			case GameState.GameStateType.HoleOverview:
				hud.UpdateHoleInfoHUD();
				hud.CurrentHole = gameState.currentHole;
				break;
			case GameState.GameStateType.PlaceBall:
				hud.ClearHoleInfoHUD();
				ballGlow.Show();

				break;
			case GameState.GameStateType.OutOfBounds:
				AchievementHandheld.Fore();
				hud.AddMessage( TextConstants.HUD_OUT_OF_BOUNDS, AfterOutOfBounds );
				// The penalty stroke itself is added later, in AfterOutOfBounds, after the message
				// times out.
				outOfBounds++;
				break;
			case GameState.GameStateType.InHole:
				StartCoroutine( BallInHole() );
				break;
			case GameState.GameStateType.Aiming:
				ballGlow.Show();
				// Each entry into Aiming counts one shot, so the count rises before the ball is
				// actually struck.
				shots++;
				break;
			case GameState.GameStateType.Scoreboard:
				// Should be done by now
				if (gameState.currentHole == gameState.holesTotal && 
					gameState.currentPlayer + 1 == players.NumberOfPlayers) {
					// Store statistics per player (key: player id, value: list of gamestatisticholes )
					statsPerPlayer = gameStatistic.GetStatsPerPlayer();
					// Only on the last player's last hole are the per-player statistics captured
					// for GameFinished and the end jingle played.
					AchievementReset();
					if ( music ) {
						music.PlayJingle();
					}
					if (level == 3) {
						gameStatistic.Publish();
					}
				}
				// Runs on every Scoreboard entry, not only the final one.
				hud.scoreboardHUD.RestartAnimation();
				break;
		}
	}

	// Called after MessageQueue has timeouted
	public void AfterOutOfBounds() {
		// Add penalty
		shots++;

		// Back in PlaceBall the ball is placed again, and the next Aiming adds the real shot on
		// top of this penalty.
		gameState.currentState = GameState.GameStateType.PlaceBall;
		hud.AddMessage( TextConstants.HUD_OUT_OF_BOUNDS_PENALTY, null );
	}

	private void AchievementReset()
	{
	}
	
	/// <summary>
	/// Builds a Hashtable with type, identifier and progress, leaving out subIdentifier when it is
	/// null, then sends it through EncryptedRequest as UTF-8 JSON bytes.
	/// </summary>
	private void AchievementProgress(string type, string achievementName, string achievementSubidentifier, int progress)
	{
		Hashtable data = new Hashtable();

		data["type"] = type;
		data["identifier"] = achievementName;

		if (achievementSubidentifier != null) {
			data["subIdentifier"] = achievementSubidentifier;
		}
		data["progress"] = progress;
		byte[] value = System.Text.Encoding.UTF8.GetBytes(MiniJsonExtensions.toJson(data));
		encryptedRequest.SendEncrypted( value );
	}

	/// <summary>
	/// Sends the spigo amount as a JSON object of type assignSpigos through EncryptedRequest.
	/// </summary>
	private void SendSpigosToServer(int spigos)
	{
		Hashtable data = new Hashtable();
		data["type"] = "assignSpigos";
		data["spigos"] = spigos;
		byte[] value = System.Text.Encoding.UTF8.GetBytes(MiniJsonExtensions.toJson(data));
		encryptedRequest.SendEncrypted( value );
	}

	/// <summary>
	/// Reward from shots relative to par, using mShots as it is when called. Par 3 in 2 shots gives
	/// parDiff -1 and 150; par 3 in 8 shots gives parDiff 5 and 25. Every branch yields at least
	/// 25.
	/// </summary>
	private int CalculateSpigosEarned()
	{
		int parDiff = mShots - gameState.GetCurrentHole().par;
		int result;
		if (parDiff <= -2) { // Hole in multiple strokes under par shots
			result = 200;
		} else if (parDiff == -1) { // Hole in one stroke under par shots
			result = 150;
		} else if (parDiff == 0) { // Pars hole
			result = 125;
		} else if (parDiff == 1) { // Holes in 1 over par
			result = 100;
		} else if (parDiff == 2) {
			result = 75;
		} else if (parDiff == 3) {
			result = 50;
		} else {
			result = 25;
		}
		if (Debug.isDebugBuild) {
			Debug.Log( "spigosEarned " + result + " under par " + parDiff );
		}
		return result;
	}

	private void CheckForCrashLanding() {
		// "Crash landing" gets unlocked if the ball has been in the air for more than 0.3 seconds.
		if (ball.maxAirTime > 0.3) {
			int currentHole = gameState.currentHole;
			// Skip tutorial achievements
			bool isTutorialHole = level == 2 && (currentHole == 2 || currentHole == 7 || currentHole == 9);
			// Holes 2, 7 and 9 of level 2 never award this achievement.
			if (!isTutorialHole) {
				AchievementHandheld.CrashLanding();
			}
		}
	}

	/// <summary>
	/// Awards PinballDream when the ball hit borders three or more times, except on hole 9 of level
	/// 2.
	/// </summary>
	private void CheckForPinballDream() {
		if (ball.borderHits >= 3) {
			int currentHole = gameState.currentHole;
			// Skip tutorial achievements
			bool isTutorialHole = level == 2 && currentHole == 9;
			if (!isTutorialHole) {
				AchievementHandheld.PinballDream();
			}
		}
	}
	
	/// <summary>
	/// Coroutine started on entering InHole. It scores the hole, checks shot achievements, sends
	/// spigos and spawns coins, and records the statistic and the scorecard entry. It then waits
	/// 0.5 s, plays commentary for a hole in one or a score at or under par, waits 1.5 s more and
	/// completes the hole.
	/// </summary>
	public IEnumerator BallInHole() {

		allHolesCompletedListener.HoleCompleted( level, gameState.currentHole );

		if (Debug.isDebugBuild) {
			Debug.Log( "BallInHole" );
		}
		if (ballInHole) {
			ballInHole.Play();
		}

		int spigos = CalculateSpigosEarned();
		float time = Time.time - holeStartTime;

		if (mShots == 1) {
			AchievementHandheld.HoleInOne();
		}
		CheckForCrashLanding();
		CheckForPinballDream();
		
		if (spigos > 0) {
			
			SendSpigosToServer(spigos);

			// Effect with coins falling from the sky - only visual and not functional.
			
			int visibleLanrivoCoins = spigos / 20;
			// Coins appear 0.3 units above the hole's cup transform; their count uses integer
			// division, so 125 spigos gives 6 coins.
			Vector3 coinEffectPosition = gameState.GetCurrentHole().holePosition.position + Vector3.up * 0.3f;
			coinEffect.Spawn( visibleLanrivoCoins, coinEffectPosition );
			if (Debug.isDebugBuild) {
				Debug.DrawLine( coinEffectPosition, coinEffectPosition + Vector3.up, Color.white, 5f );
				Debug.Log( "Ball in hole - coin effect at " + coinEffectPosition +
						" name " + gameState.GetCurrentHole().name );
			}
			
		}
		
		UpdateStat( spigos, time );
		// The card score is capped at MAX_NUMBER_OF_SHOTS while the raw shot count is passed too;
		// 12 shots are stored as score 10 with 12 shots.
		scoreboardData[gameState.currentPlayer].SetScore( gameState.currentHole, Mathf.Min(MAX_NUMBER_OF_SHOTS, shots), shots, spigos, false, time);
		yield return new WaitForSeconds( 0.5f );
		float commentaryDuration = 0;
		if (shots == 1) {
			commentaryDuration = commentaryAudio.PlayHoleInOne();
		} else if (shots <= gameState.GetCurrentHole().par) {
			commentaryDuration = commentaryAudio.PlayGoodShootInHole();
		}
		yield return new WaitForSeconds( 1.5f );
		// Called with gaveUp false, so the AboutTime achievement may still be awarded for a
		// ten-shot hole.
		HoleCompleted( false );
		yield return 0;
	}

	// Called when the ball is in the hole
	public void UpdateStat( int spigos, float time ) {
		// Reads mShots, so GiveUpHole sets mShots to the cap before calling this. The same
		// currentHoleStatistic object is then handed to GameStatistic; StartHole creates a fresh
		// one for the next hole.
		currentHoleStatistic.shots = mShots;
		currentHoleStatistic.outOfBounds = outOfBounds;
		currentHoleStatistic.par = gameState.GetCurrentHole().par;
		currentHoleStatistic.spigos = spigos;
		currentHoleStatistic.timeSeconds = Mathf.RoundToInt(time);
		
		gameStatistic.AddGameStatistic( currentHoleStatistic );
	}
	
	
	/// <summary>
	/// Acts only while the ball is in play (Aiming, PreShoot, Shoot, PlaceBall). It freezes the
	/// ball by making its rigidbody kinematic and records the hole as MAX_NUMBER_OF_SHOTS with 0
	/// spigos and gaveUp true. After a one-second wait it stores the statistic and completes the
	/// hole.
	/// </summary>
	public IEnumerator GiveUpHole() {

		if ( gameState.currentState == GameState.GameStateType.Aiming ||
		   gameState.currentState == GameState.GameStateType.PreShoot ||
		   gameState.currentState == GameState.GameStateType.Shoot ||
		   gameState.currentState == GameState.GameStateType.PlaceBall) {

			// Stop the ball to "hold" it in place
			ball.rigidbody.Sleep();
			
			// Velocities are cleared only while the body is still dynamic, before it is switched
			// to kinematic.
			if (!ball.rigidbody.isKinematic) {
				ball.rigidbody.velocity = Vector3.zero;
				ball.rigidbody.angularVelocity = Vector3.zero;
			}
			
			ball.rigidbody.isKinematic = true;
			
			int spigos = 0;
			float time = Time.time - holeStartTime;
			
			scoreboardData[gameState.currentPlayer].SetScore( gameState.currentHole, MAX_NUMBER_OF_SHOTS, shots, spigos, true, time );
			yield return new WaitForSeconds( 1f );
			
			// To display it properly on the scoreboard
			mShots = MAX_NUMBER_OF_SHOTS;

			// The statistic records the capped shot count set just above, and zero spigos.
			UpdateStat( 0, time );
			// Pending HUD messages, such as an out-of-bounds notice, are dropped before the
			// scoreboard appears.
			hud.messageQueue.DiscardMessageAndClearQueue();
			HoleCompleted( true );
		} else {
			Debug.Log( "Give up hole not supported in " +
                gameState.currentState);
		}
		
		yield return 0;
	}


	/// <summary>
	/// Rebuilds the scoreboard HUD and requests the Scoreboard state, where Update waits for a
	/// click. Because that change applies a frame later, currentPlayer is still the player who just
	/// finished when the achievement checks run.
	/// </summary>
	private void HoleCompleted( bool gaveUp ) {
		hud.BuildScoreboard( scoreboardData );
		gameState.currentState = GameState.GameStateType.Scoreboard;
		
		CheckHoleStatsIOSCurrentPlayer( gaveUp );
		
	}

	/// <summary>
	/// Leaves fullscreen if active; the achievement reset runs only when requested.
	/// </summary>
	public void QuitGame( bool doAchievementReset ) {
		if (Debug.isDebugBuild) {
			Debug.Log( "Quit Game" + doAchievementReset );
		}
		if (Screen.fullScreen) {
			Screen.fullScreen = false;
		}

		if (doAchievementReset) {
			AchievementReset();
		}
	}

	public void ShowHelp() {
	}

}
