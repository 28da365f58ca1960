/*
 * Lets the player choose where the ball starts on the current hole's start pad. While placing, the
 * ball bobs above the pad. A mouse press on the ball during PlaceBall starts a drag, and each held
 * frame casts a ray from the pointer, shifted by the grab offset, onto the start pad layer. When
 * that ray misses the pad, the ball snaps to the nearest point on the pad mesh's edges as seen on
 * screen. Releasing sets PlaceBallPost, and state events switch the component on for HoleOverview
 * or after OutOfBounds and off, with physics back on, for Aiming.
 */
using UnityEngine;

public class BallPlace : MonoBehaviour {
	
	GameState gameState;
	bool isBallDragging = false;
	Vector3 ballPosition;
	public float ballHoverHeight = 1.0f;
	public float ballHoverSpeed = 2;
	public float ballHoverOffset = 0;
	public Vector3 placeBallOffset = Vector3.zero;
	public Vector3 ballToCameraRotation = new Vector3(62, 355, 95);
	
	Vector3 ballOffsetY;
	
	private bool isHovering = true;
	
	Ball ball;
	
	void Awake() {
		ball = FindObjectOfType(typeof(Ball)) as Ball;
	}
	
	// Use this for initialization
	void Start () {
		gameState = GameState.instance;
		gameState.AddListener(GameStateChanged);
		// Starts disabled so Update only runs once GameStateChanged switches placement on.
		enabled = false;
		
		SphereCollider sc = (SphereCollider)collider;
		// Placed positions are raised by the collider radius so the ball's centre sits one radius
		// above the hit surface instead of inside it.
		ballOffsetY = new Vector3(0, sc.radius, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (IsGrabbingBall() && ball.IsScreenPointHittingBall(Input.mousePosition))
		{
			isBallDragging = true;
			
			// Remembering where on the ball it was grabbed keeps that spot under the pointer
			// instead of jumping the ball's centre to it.
			placeBallOffset = CalculatePointerOffset();
			
			isHovering = false;
		}
		
		if (isBallDragging) {
			if (Input.GetMouseButton(0)) {
				UpdateBallPosition();
			} else {
				isBallDragging = false;
			}
			
			// On the release frame the else above has already cleared the drag flag, but this
			// block still runs, so the final position is applied once more before handing over to
			// PlaceBallPost.
			if (Input.GetMouseButtonUp(0)) {
				isHovering = false;
				UpdateBallPosition();
				gameState.currentState = GameState.GameStateType.PlaceBallPost;
			}
			
		}
		
		// Hovering stops at the first grab and is only switched back on by GameStateChanged.
		if (IsHovering()) {
			ballHover();
		}
	
	}
	
	void UpdateBallPosition() {
		Vector3 mousePos = Input.mousePosition + placeBallOffset;
		Ray ray = Camera.main.ScreenPointToRay(mousePos);
		
		// Only the start pad layer within 10 units is tested. A hit counts only when its parent's Hole
		// is the current hole, so other holes' surfaces are ignored.
		RaycastHit[] hits = Physics.RaycastAll(ray, 10, GameState.LAYER_STARTPAD);
		bool onCurrentHole = false;
		foreach (RaycastHit hit in hits) {
			Transform parent = hit.collider.transform.parent;
			Hole hole = parent.GetComponent<Hole>();
			
			if (hole.holeNumber == GameState.instance.currentHole) {
				// If several hits belong to the current hole, the last one in the array decides
				// the position.
				transform.position = hit.point + ballOffsetY;
				onCurrentHole = true;
			}
		}
		
		if (!onCurrentHole) {
			// Pointer is off the current pad, so the ball is clamped to the pad's outline instead
			// of being left behind.
			transform.position = FindBallTargetInScreenSpace(mousePos);
		}
	}
	
	public Vector3 CalculatePointerOffset()
	{
		Camera cam = Camera.main;
		// Measures from the ball's bottom point, which is where UpdateBallPosition's ray lands.
		// For example, a bottom at screen (400,300) with the pointer at (410,290) gives (-10,10),
		// and z is zeroed so only x and y shift.
		Vector3 ballpos = cam.WorldToScreenPoint(transform.position - ballOffsetY);
		Vector3 offSet = ballpos - Input.mousePosition;
		offSet.z = 0;
		return offSet;
	}
	public bool IsBallDragging() {
		return isBallDragging;
	}
	
	public void GameStateChanged(GameState.GameStateType oldState, GameState.GameStateType newState) {
		// Entering HoleOverview or leaving OutOfBounds both restart placement: the body is made
		// kinematic and the ball hovers over the pad.
		if (newState == GameState.GameStateType.HoleOverview 
			|| oldState == GameState.GameStateType.OutOfBounds) {
			isHovering = true;
			enabled = true;
			rigidbody.isKinematic = true;
			isBallDragging = false;
			
			PositionBallOverStartPad();
		}
		
		switch (newState) {
		case GameState.GameStateType.Aiming:
			// Aiming hands the ball back to physics and stops this component's Update.
			rigidbody.isKinematic = false;
			enabled = false;
			break;
		case GameState.GameStateType.HoleOverview:
			break;
		case GameState.GameStateType.OutOfBounds:
			break;
		}
	}
	
	void PositionBallOverStartPad() {
		int holeNumber = gameState.currentHole;
		
		Hole hole = gameState.GetHole(holeNumber);
		Transform startPad = hole.startPad;
		// Stored as the base point that ballHover oscillates around.
		ballPosition = startPad.position;
		transform.position = ballPosition;
		
		OrientBallTowardsCamera(startPad);
	}
	
	void OrientBallTowardsCamera(Transform startPad) {
		// Keeps only the pad's yaw, then applies the fixed ballToCameraRotation in that frame, so
		// the ball faces the same way relative to every pad.
		Quaternion startPadRotation = Quaternion.Euler(0, startPad.rotation.eulerAngles.y, 0);
		
		transform.rotation = startPadRotation * Quaternion.Euler(ballToCameraRotation);
	}
	
	void ballHover() {
		// Vertical offset is a sine of amplitude ballHoverHeight centred on ballHoverOffset; with
		// speed 2 one full bob takes about 3.14 seconds.
		transform.position = ballPosition + 
			new Vector3(0, Mathf.Sin(Time.time * ballHoverSpeed) * ballHoverHeight + ballHoverOffset , 0);
	}
	
	/// <summary>
	/// Projects every pad vertex to the screen and tests each triangle edge for the screen point
	/// closest to the pointer. The winning edge's fraction is then reused to interpolate between
	/// the same two vertices in world space.
	/// </summary>
	Vector3 FindBallTargetInScreenSpace(Vector3 mousePosition) {
		Transform startPad = gameState.GetHole(gameState.currentHole).startPad;
		int[] triangles = (startPad.GetComponent<MeshFilter>()).sharedMesh.triangles;
		
		Camera cam = Camera.main;
		MeshFilter mf = startPad.GetComponent<MeshFilter>();
		Mesh mesh  = mf.sharedMesh;
		Vector3[] vertices = mesh.vertices;
		Vector3[] vertices_world = new Vector3[vertices.Length];
		Vector3[] screenvertices = new Vector3[vertices.Length];
		
		for (int i = 0; i < vertices.Length; i++) {
			vertices_world[i] = startPad.TransformPoint(vertices[i]);
			screenvertices[i] = cam.WorldToScreenPoint(vertices_world[i]);
		}
		
		float s; // lerp scalar
		float bestDistance = float.MaxValue;
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < triangles.Length; i += 3) { // iterate through triangles
			for (int j = 0; j < 3; j++) { // iterate through 3 lines of triangle
				// The modulo wraps the index so the third edge joins the last vertex back to the
				// first.
				Vector3 a = screenvertices[triangles[i+(j+0)%3]];
				Vector3 b = screenvertices[triangles[i+(j+1)%3]];
				Vector3 result = GetClosestPoint(mousePosition, a, b, out s);
				float sqrdist = (result - mousePosition).sqrMagnitude;
				if (sqrdist < bestDistance) {
					bestDistance = sqrdist;
					pos = vertices_world[triangles[i+(j+0)%3]] + 
							(vertices_world[triangles[i+(j+1)%3]] - vertices_world[triangles[i+(j+0)%3]]) * s;
				}
			}
		}
		
		return pos + ballOffsetY;
	}
	
	private bool IsHovering() {
		return isHovering;
	}
	
	private bool IsGrabbingBall()
 	{		   
        // A zero timeScale blocks grabbing, so the ball can't be picked up while time is stopped.
        return Input.GetMouseButtonDown(0) && Time.timeScale > 0
                && gameState.currentState == GameState.GameStateType.PlaceBall;
 	}
	
	/// <summary>
	/// Projects the point onto the segment and clamps it to the ends. For example, a segment
	/// (0,0)-(10,0) and point (4,5) give a dot of 40 and a squared length of 100, so the fraction
	/// is 0.4 and the result is (4,0). A zero-length segment gives a dot of 0 and returns the start
	/// without dividing.
	/// </summary>
	Vector3 GetClosestPoint(Vector3 point, Vector3 lineStart, Vector3 lineEnd, out float fraction) {
		Vector3 line = lineEnd - lineStart;
		Vector3 v = point - lineStart;
		float dot = Vector3.Dot(v, line);
		
		if (dot <= 0) {
			fraction = 0;
			return lineStart;
		}
		
		float lineSqrMagnitude = Vector3.Dot(line, line);
		if (dot >= lineSqrMagnitude) {
			fraction = 1;
			return lineEnd;
		}
		
		fraction = dot / lineSqrMagnitude;
		return lineStart + fraction * line;
	}
}
