/*
 * Detects the ball entering the current hole's trigger. It sets GameState to InHole, plays the
 * in-hole sound and applause graded by shots against par, then sleeps the ball and later makes it
 * kinematic.
 */
using UnityEngine;
using System.Collections;

public class BallInHole : MonoBehaviour
{
	public int holeId = 0;
	public AudioSource ballInHole = null;
	
	private Ball ball;
	private GameState gameState;
	private GameController gameController;
	
	private void Awake()
	{
		ball = FindObjectOfType(typeof(Ball)) as Ball;
		gameController = FindObjectOfType(typeof(GameController)) as GameController;
	}
	
	// Use this for initialization
	private void Start () 
	{
		gameState = GameState.instance;
	}
	
	private IEnumerator SetBallToKinematic()
	{
		yield return new WaitForSeconds(0.5f);
		
		ball.rigidbody.Sleep();
		
		yield return new WaitForSeconds(2);

		var state = GameState.instance.currentState;
		// After the 2.5 s delay the ball is frozen only if the game is still in InHole or
		// Scoreboard, so a state change in between leaves its physics alone.
		if(state == GameState.GameStateType.InHole 
			|| state == GameState.GameStateType.Scoreboard)
		{
			if (!ball.rigidbody.isKinematic)
			{
				ball.rigidbody.velocity = Vector3.zero;
				ball.rigidbody.angularVelocity = Vector3.zero;
			}

			ball.rigidbody.isKinematic = true;
		}
	}
		
	private void OnTriggerEnter(Collider other)
	{
		// Only the current hole counts.
		if(other.gameObject.layer == GameState.LAYER_BALL_ID && holeId == GameState.instance.currentHole)
		{
			GameState.instance.currentState = GameState.GameStateType.InHole;
			// The playing in-hole sound also guards the applause and the coroutine, so repeated
			// trigger entries while it plays do not start them again.
			if(!ballInHole.isPlaying)
			{
				ballInHole.Play();
				PlayApplauseSound();
				StartCoroutine(SetBallToKinematic());
			}						
		}
	}
	
	private void PlayApplauseSound()
	{
		var holeConfig = gameState.GetCurrentHole();
		
		int par = holeConfig.par;
		int ballHoleShot = gameController.shots;
		
		// For example, on a par 4, three shots play the good applause, four the average one, and
		// five or more the bad one.
		if(ballHoleShot < par)
		{
			ball.applauseSounds.good.Play();
		}
		else if(ballHoleShot == par)
		{
			ball.applauseSounds.avarage.Play();
		}
		else
		{
			ball.applauseSounds.bad.Play();
		}
	}
}
