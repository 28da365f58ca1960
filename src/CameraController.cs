/*
 * Positions the main camera for each game state. In HoleOverview it orbits the hole's pivot with
 * an eased speed until a click moves to PlaceBall. In PlaceBall it frames the start pad, and in
 * Aiming, Shoot, InHole and Scoreboard it sits on a circle around the ball set by
 * sphericalCoordinates. On PlaceBallPost it interpolates from the pad view to the ball view, then
 * sets Aiming. Height is kept at 2 and pitch at 20 degrees, and the polar angle is shared with
 * other code through the public rotate, get and set methods.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Ball currentBall;
	
	public float rotationSpeed = 0.05f;
	
	public SphericalCoordinates sphericalCoordinates = new SphericalCoordinates(2, 1.531479f, 0.67f);
	
	Transform thisTransform;
	Transform ballTransform;
	GameState gameState;
	
	/// <summary>
	/// Hole number the orbit was set up for; HoleOverview animates only while this matches the
	/// current hole.
	/// </summary>
	public int holeOverview = -1;
	float rotationAroundHole = 0f;
	public float rotationAroundHoleSpeed = 0.01f;
	float rotationAroundHoleTime = 0f;
	AnimationCurve rotationAroundHoleVelocity;
	
	public Hole currentHole;
	/// <summary>
	/// Separate coordinates used only for the overview orbit around the pivot.
	/// </summary>
	SphericalCoordinates sc = new SphericalCoordinates();

	void Awake() {
		thisTransform = transform;
		ballTransform = currentBall.transform;
		
		// Orbit speed multiplier rises from 0 to 1 over the first second of counted time.
		rotationAroundHoleVelocity = AnimationCurve.EaseInOut(0, 0, 1f, 1);
	}
	
	// Use this for initialization
	void Start () {
		gameState = GameState.instance;
		
		gameState.AddListener(GameStateChanged);
		currentHole = gameState.GetCurrentHole();
		SetupHoleOverview();
		
		if (iOSGUI.isIPhone()) {
			Camera.main.fieldOfView = 45;
			sphericalCoordinates.elevation = 0.55f;
		}
	}
	
	void LateUpdate () {
		switch (gameState.currentState) {
			case GameState.GameStateType.HoleOverview:
				HoleOverview();
			break;
			case GameState.GameStateType.PlaceBall:
				LookAtStartPadRotated();
			break;
			case GameState.GameStateType.Aiming:
			case GameState.GameStateType.Shoot:
			case GameState.GameStateType.InHole:
			case GameState.GameStateType.Scoreboard:
				LookAtBall();
			break;
		}
	}
	
	void SetupHoleOverview() {
		holeOverview = currentHole.holeNumber;
		LookAtStartPad();
		
		Vector3 pivot = currentHole.cameraRotationPivot.position;
		// Forces the pivot to height 2 and writes it back, so the orbit stays level with the
		// camera height used elsewhere.
		pivot.y = 2;
		currentHole.cameraRotationPivot.position = pivot;
		
		Vector3 dif = pivot - transform.position;
		// The orbit radius is the distance from the start-pad view to the pivot, so orbiting
		// begins at that distance.
		sc.radius = dif.magnitude;
		
		// Starting orbit angle comes from the hole's yaw; for example, a yaw of 0 gives π/2
		// radians.
		rotationAroundHole = (-currentHole.transform.rotation.eulerAngles.y + 90) * Mathf.Deg2Rad;
		rotationAroundHoleTime = 0;
	}
	
	void SetAimingState() {
		gameState.currentState = GameState.GameStateType.Aiming;
	}
	
	public void GameStateChanged(GameState.GameStateType oldState, GameState.GameStateType newState) {
		// Branches on gameState.currentState rather than newState.
		switch (gameState.currentState) {
			case GameState.GameStateType.HoleOverview:
				SetupHoleOverview();
			break;
			case GameState.GameStateType.PlaceBall:
				// LookAtStartPad runs first because it resets sphericalCoordinates.polar from the
				// pad's yaw, which the rotated view then uses.
				LookAtStartPad();
				LookAtStartPadRotated();
				break;
			case GameState.GameStateType.PlaceBallPost:
			
				IterpolateTransform.InterpolationEnded ended = SetAimingState;
				IterpolateTransform interpolateTransform = new IterpolateTransform(transform, ended);
				
				Vector3 point1 = transform.position;
				Quaternion rotation1 = transform.rotation;
				
				Vector3 point2 = new Vector3();
				Quaternion rotation2 = new Quaternion();
				GetLookAtBallTransform(ref point2, ref rotation2);
				
				interpolateTransform.SetPosition(point1, point2);
				interpolateTransform.SetRotation(rotation1, rotation2);
				
				// Fix lenght to movement
				float dist = 0.5f*(point1 - point2).magnitude;
				float minDist = 0.2f;
				interpolateTransform.TotalTime = Mathf.Max(dist, minDist);
				
				StartCoroutine(interpolateTransform.Run());
			break;
		}
	}
	
	void LookAtBall() {
		Vector3 position = new Vector3();
		Quaternion rotation = new Quaternion();
		
		GetLookAtBallTransform(ref position, ref rotation);
		
		thisTransform.position = position;
		thisTransform.rotation = rotation;
	}
	
	void GetLookAtBallTransform(ref Vector3 position, ref Quaternion rotation) {
		// The shared polar angle is turned a quarter turn before conversion, so the camera's orbit
		// angle differs from the stored angle by π/2.
		SphericalCoordinates polar90Deg = new SphericalCoordinates(sphericalCoordinates.radius, 
				sphericalCoordinates.polar + Mathf.PI/2,
				sphericalCoordinates.elevation);

		position = ballTransform.position + polar90Deg.ToCartesian();
		// Height is fixed at 2 whatever the ball's height, and the pitch is then overridden to 20
		// degrees.
		position.y = 2;
		
		rotation.SetLookRotation(ballTransform.position - position);
		Vector3 euler = rotation.eulerAngles;
		euler.x = 20;
		rotation.eulerAngles = euler;
	}
	
	void LookAtStartPadRotated() {
		Vector3 position = Vector3.zero;
		Quaternion rotation = Quaternion.identity;
		
		SphericalCoordinates polar90Deg = new SphericalCoordinates(sphericalCoordinates.radius, 
				sphericalCoordinates.polar + Mathf.PI/2,
				sphericalCoordinates.elevation);

		position = currentHole.startPad.position + polar90Deg.ToCartesian();
		position.y = 2;
		
		rotation.SetLookRotation(currentHole.startPad.position - position);
		Vector3 euler = rotation.eulerAngles;
		euler.x = 20;
		rotation.eulerAngles = euler;
		
		transform.position = position;
		transform.rotation = rotation;
	}
	
	void LookAtStartPad() {
		Vector3 position = new Vector3();
		Quaternion rotation = new Quaternion();
		
		GetLookAtStartPadTransform(ref position, ref rotation);
		
		transform.position = position;
		transform.rotation = rotation;
	}
	
	void GetLookAtStartPadTransform(ref Vector3 position, ref Quaternion rotation) {
		// For example, a pad yaw of 90 degrees gives a polar of 0 here, and the stored polar
		// becomes -π/2, so LookAtStartPadRotated's added π/2 returns to the same position. That
		// view looks at the pad, while this one looks at the hole's origin.
		float StartPadY90 = currentHole.startPad.rotation.eulerAngles.y - 90;
		
		// Look in the direction of where the Startpad is facing
		
		float StartPadY90Deg = -StartPadY90 * Mathf.Deg2Rad;
		
		SphericalCoordinates startPadpolar90Deg = new SphericalCoordinates(sphericalCoordinates.radius, 
				StartPadY90Deg,
				sphericalCoordinates.elevation);
		
		position = currentHole.startPad.position + startPadpolar90Deg.ToCartesian();
		position.y = 2;
		
		sphericalCoordinates.polar = StartPadY90Deg - Mathf.PI/2;
		
		rotation.SetLookRotation(currentHole.transform.position - position);
		Vector3 euler = rotation.eulerAngles;
		euler.x = 20;
		rotation.eulerAngles = euler;
	}
	
	void HoleOverview() {
		if (holeOverview == currentHole.holeNumber) {
			float time = Time.deltaTime;
			rotationAroundHole += rotationAroundHoleVelocity.Evaluate(rotationAroundHoleTime) * time * rotationAroundHoleSpeed;
			
			float mouseDelay = 0.5f; // In seconds
			// Until 0.5 seconds after the last state change the curve stays at time 0, where it is
			// 0, so the camera holds still and the click check below cannot pass.
			if (Time.time > gameState.lastStateChangeTime + mouseDelay) {
				rotationAroundHoleTime += time;
			}
			
			sc.polar = rotationAroundHole;
			
			transform.position = currentHole.cameraRotationPivot.position + sc.ToCartesian();
			
			transform.LookAt(currentHole.cameraRotationPivot.position);
			Vector3 euler = transform.rotation.eulerAngles;
			euler.x = 20;
			transform.rotation = Quaternion.Euler(euler);
			
			// Needs more than 0.2 seconds of counted time, that is at least about 0.7 seconds
			// after the state change.
			if (Input.GetMouseButton(0) && rotationAroundHoleTime > 0.2f) {
				gameState.currentState = GameState.GameStateType.PlaceBall;
			}
		}
	}
	
	public void RotatePolarAngles(float delta) {
		// Wraps by one turn into the 0 to 2π range; for example, -0.1 becomes 2π-0.1.
		sphericalCoordinates.polar += delta*rotationSpeed;
		
		if (sphericalCoordinates.polar < 0)
			sphericalCoordinates.polar += 2*Mathf.PI;
		else if (sphericalCoordinates.polar > 2*Mathf.PI)
			sphericalCoordinates.polar -= 2*Mathf.PI;
	}
	
	public float GetPolarAnglesRad() {
		return sphericalCoordinates.polar;
	}
	
	public void SetPolarAnglesRad(float rotation) {
		sphericalCoordinates.polar = rotation;
	}
	
	public float GetPolarAnglesDegree() {
		return sphericalCoordinates.polar * Mathf.Rad2Deg;
	}
}
