/*
 * Drives a physics golf ball through a shot. Awake finds the scene's controller, power meter,
 * placement and glow objects and reads the sphere collider radius, and Start links the aim and
 * sleep helpers back to this ball. Each frame Update dispatches on the shared GameState: aim input
 * while Aiming, the pointer animation in PreShoot, and sleep checks after Shoot. Shoot applies an
 * impulse along the aim rotation and resets per-shot counters. Collision callbacks play border
 * sounds scaled by impact speed, count wall hits and keep the longest time spent off a "Level_"
 * surface. The screen-space helpers let the aim code test whether a click lands on the ball.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour
{
	public CameraController cameraRef;
	public ShootPointer shootPointer;
	private float maxShootForce;
	private GameController controller;
	public AudioSource shootSound;
	public BallAim ballAim = new BallAim();
	public BallAimIOS ballAimIOS = new BallAimIOS();
	
	public PowerMeter powerMeter { get; set; }
	public BallGlow ballGlow { get; set; }
	public BallPutToSleep ballPutToSleep = new BallPutToSleep();
	private float radiusPrivate = 0.0f;
	public float radius { get { return radiusPrivate; } }
	
	private const float MAX_SHOOT_FORCE = 30.0f;
	/// <summary>
	/// Added to the shot fraction so that a zero fraction still gives the ball a small push.
	/// </summary>
	private const float MIN_SHOT_FRACTION = 0.01f; // Number has to be this value of MAX_SHOT_FORCE
	
	public float debugCurrentVelocity = 0.0f;
	public float debugCurrentAngularVelocity = 0;

	public int borderHits = 0;
	
	private BallPlace ballPlace;
	public GameState gameState;

	public AudioSource borderHit;
	
	private Camera camera;
	
	[System.Serializable]
	public class Applause
	{
		public AudioSource good, avarage, bad;
	}
	public Applause applauseSounds;

	private float airTimeStart = 0.0f;
	public float maxAirTime = 0;
	
	private void Awake()
	{
		camera = Camera.main;

		maxShootForce = 29.70297f;
        controller = FindObjectOfType(typeof(GameController)) as GameController;

		if (!controller)
		{
			Debug.LogError("GameController is not found");
		}
		
		powerMeter = (PowerMeter)FindObjectOfType(typeof(PowerMeter));
		if (!powerMeter)
		{
			Debug.LogError("PowerMeter is not found");
		}
	
		ballPlace = FindObjectOfType(typeof(BallPlace)) as BallPlace;
		ballGlow = FindObjectOfType(typeof(BallGlow)) as BallGlow;
		// The cast yields null for any other collider type, so the ball needs a SphereCollider or
		// reading radius throws.
		radiusPrivate = (collider as SphereCollider).radius;
		ballAimIOS.Init();
	}

	// Use this for initialization
	public void Start () 
	{
		ballAimIOS.ball = this;
		ballPutToSleep.ball = this;
		gameState = GameState.instance;
	}
	
	public void OnCollisionExit(Collision collision)
	{
		GameObject collObject = collision.gameObject;
		// Leaving a "Level_" border object marks the start of an air phase, which OnCollisionEnter
		// measures when the ball lands on a "Level" object again.
		if(collObject.layer == GameState.LAYER_BORDER_ID && collObject.name.StartsWith("Level_"))
        {
			airTimeStart = Time.time;
		}
	}
	
	public void OnCollisionEnter(Collision collision)
	{
        GameObject collObject = collision.gameObject;
		
		if (collObject.layer == GameState.LAYER_BORDER_ID)
		{
			// Border objects whose names do not start with "Level" count as walls: they play the
			// hit sound and add to borderHits.
			if(!collObject.name.StartsWith("Level"))
			{
				// Volume grows linearly from 0.1 at rest to 1.0 at a relative speed of 12 or more;
				// for example, speed 6 gives 0.5 × 0.9 + 0.1 = 0.55.
				float volume = Mathf.Clamp01(collision.relativeVelocity.magnitude / 12) * 0.9f + 0.1f;
				borderHit.volume = volume;
				borderHit.Play();
				borderHits++;
			}
			else
			{
				// Shoot resets airTimeStart to 0, so a landing with no earlier exit since the shot
				// is not measured.
				if(airTimeStart > 0)
				{
					float airTime = Time.time - airTimeStart;
					maxAirTime = Mathf.Max(airTime, maxAirTime);
				}
				
				Vector3 currentDir = rigidbody.velocity;
				// Contacts are only checked while the ball moves upward faster than 0.1, and each
				// contact plays a sound when the normalized velocity and the contact normal have a
				// dot product above 0.12.
				if(currentDir.y > 0.1f)
				{
					currentDir.Normalize();
					foreach (ContactPoint contact in collision.contacts) 
					{
						Vector3 collisionDir = contact.normal;
						if(Debug.isDebugBuild)
						{
						    Debug.Log("Collision " + Vector3.Dot(currentDir, collisionDir) + " Velocity y " + rigidbody.velocity.y);
						}
						
						if(Vector3.Dot(currentDir, collisionDir) > 0.12)
						{
							float volume = Mathf.Clamp01(collision.relativeVelocity.magnitude / 12) * 0.9f + 0.1f;
							borderHit.volume = volume;
							borderHit.Play();
						}
					}
				}
			}
		}
	}
	
	public void Shoot(float shootForceFraction, float aimAngleDegree)
	{
		// Per-shot statistics are reset here because the collision callbacks only accumulate into
		// them.
		maxAirTime =  0; 
		airTimeStart = 0; 
		
		borderHits = 0;
		
		shootSound.volume = shootForceFraction * 0.9f + 0.1f;
		// To make sound when shooting very soft visual shot
		shootSound.Play();
		
		// Fraction 1 gives (1 + 0.01) × 29.70297 ≈ 30.0, and fraction 0 still gives about 0.297.
		float shootForce = (shootForceFraction + MIN_SHOT_FRACTION) * maxShootForce;
		// The base direction is -Z, and GetAimRotation turns it about the Y axis by the aim angle.
		Vector3 scaledForce = Vector3.back * shootForce;
        rigidbody.AddForce(GetAimRotation(aimAngleDegree) * scaledForce, ForceMode.Impulse);
		
		// Switching to Shoot makes Update start polling for the ball to come to rest, so the sleep
		// timer is restarted at the same time.
		gameState.currentState = GameState.GameStateType.Shoot;
		ballPutToSleep.ResetTimer();
	}
	
	public void Update()
	{
		switch(gameState.currentState)
		{
		case GameState.GameStateType.Aiming:
			ballAimIOS.UpdateAim();
			break;
		case GameState.GameStateType.PreShoot:

			shootPointer.UpdateShootAnimation();
			break;
		case GameState.GameStateType.Shoot:
			
			ballPutToSleep.CheckForBallSleep();
		
			break;
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position, transform.position + Vector3.down * 0.2f);
	}
	
	public bool isBallAimingOrDragging()
	{
		switch(gameState.currentState)
		{
		case GameState.GameStateType.Aiming:
			return ballAimIOS.isBallAiming();
		case GameState.GameStateType.PlaceBall:
			return ballPlace.IsBallDragging();
		}
		return false;
	}
	
	public float GetAimRotationPolarAngleDegree()
	{
		// The camera's polar angle is negated, and the aim classes subtract their local drag angle
		// from this value.
		return -cameraRef.GetPolarAnglesDegree();
	}
	
	public Quaternion GetAimRotation(float aimAngleDegree)
	{
		
		// Builds a rotation about the world Y axis only, so a shot always stays horizontal.
		return new Quaternion(){eulerAngles = new Vector3 (0,aimAngleDegree,0)};
	}

	public bool IsSleeping()
	{
		return rigidbody.IsSleeping();
	}
	
	/// <summary>
	/// Projects the centre and a point 0.15 units above it, then doubles the squared pixel distance
	/// between them. For example, if 0.15 units project to 20 px, the result is 800 and the
	/// effective hit radius is about 28.3 px.
	/// </summary>
	public Vector3 GetBallPositionScreenSpace(out float radiusDistanceSqr)
    {
		Vector3 worldPos = transform.position;
		Vector3 screenPos = camera.WorldToScreenPoint(worldPos);
		Vector3 pertWorldPos = worldPos + new Vector3(0, 0.15f, 0);
		Vector3 pertScreenPos = camera.WorldToScreenPoint(pertWorldPos);
		
		screenPos.z = 0;
		pertScreenPos.z = 0;
		
		radiusDistanceSqr = (screenPos - pertScreenPos).sqrMagnitude;
		radiusDistanceSqr = radiusDistanceSqr * 2;
		return screenPos;
	}
	
	public bool IsScreenPointHittingBall(Vector3 point)
	{
		// Only x and y matter, because the projected ball centre also has its z set to 0 before
		// the comparison.
		point.z = 0;
		
		float radiusDistanceSqr;
		Vector3 screenPos = GetBallPositionScreenSpace(out radiusDistanceSqr);
		
		return (point - screenPos).sqrMagnitude < radiusDistanceSqr;
	}
}
