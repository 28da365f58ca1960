/*
 * While the spray is enabled, a ball entering the trigger is moved in a straight line to a
 * destination over flyTime seconds. Physics is then restored and whaleForce is applied. Each
 * frame, Update copies the flag to the particle emission.
 */
using System.Collections;
using UnityEngine;

public class WhaleSpray : MonoBehaviour {
	public ParticleSystem particleSystem;
	
	public Transform ballDestination;
	
	public bool enabledSpray;
	
	public Ball ball;
	public Rigidbody ballRigidBody;

	// Events and states variables
	public float totalTime = 0.0f;
	public Vector3 whaleForce;	
	public float flyTime = 0.5f;

	// Use this for initialization
	void Start () {
		particleSystem = transform.GetComponentInChildren<ParticleSystem>();
		ball = FindObjectOfType<Ball>();
		ballRigidBody = ball.rigidbody;

	}
	
	// Update is called once per frame
	void Update () {
		particleSystem.enableEmission = enabledSpray;
	}
	
	public void OnTriggerEnter(Collider col) {
		if (enabledSpray && col.gameObject == ball.gameObject) {
			StartCoroutine(Animate());
		}
	}

	IEnumerator Animate()
	{
		Vector3 currentPosition = ball.transform.position;
		Vector3 pos = ballDestination.position;
		
		// Starting at one frame's time puts the first position part way along; at 60 fps with
		// flyTime 0.5, the first step is 1/30 of the way.
		totalTime = Time.deltaTime;
		// Kinematic, so physics does not move the ball while it is placed by hand.
		ballRigidBody.isKinematic = true;
		while (totalTime < flyTime) {
			ball.transform.position = Vector3.Lerp(currentPosition, pos, totalTime/flyTime);
			yield return null; // wait for next frame
			totalTime += Time.deltaTime;
		}
		ball.transform.position = pos;
		
		ballRigidBody.isKinematic = false;
		// The push is applied only after physics is back on, so it takes effect on the free ball.
		ballRigidBody.AddForce(whaleForce);
		
		yield return null; // wait for next frame
	}	
}
