/*
 * Trigger around a hole that plays crowd and commentary sounds for near misses. Only the current
 * hole's detector listens. On HoleOverview it switches its own collider and the sibling BallInHole
 * collider off if it was active, and on again when GameState.currentHole matches its hole id.
 * During Shoot, a slow ball inside or leaving the trigger starts the Play coroutine. On the return
 * to Aiming, a queued trigger entry plays sounds, or a close-to-hole commentary plays based on the
 * start and end distances. Play waits 0.5 s after an unmuted crowd clip, then picks commentary or
 * a speaker clip by shot duration.
 */
using UnityEngine;
using System.Collections;

public class BallCloseShotDetection : MonoBehaviour 
{
	private const float shootTimeForGoodShoot = 1.0f;
	public AudioSource[] audioSources;
	public AudioSource[] speakerAudioSources = new AudioSource[]{};
	private AudioSource lastUseAudioSource;
	
	private GameState gameState;
	private bool croudReadyForSound;
	
	public float maxVelocityForSound = 3f;
	
	private float maxVelocityForSoundSquare;
	
	private float shootStartTime;
	private float shootStartDistance;
	private CommentaryAudio commentaryAudio;

	private Transform ballTransform;
	public bool isCurrentHole = false;
	private BallInHole ballInHoleScript;
	private int holeid = 0;
	
	private void Awake()
	{
		// Overrides any inspector value, so the threshold is 3.5, squared to 12.25 for
		// sqrMagnitude comparisons.
		maxVelocityForSound = 3.5f;
		croudReadyForSound = false;
		maxVelocityForSoundSquare = maxVelocityForSound * maxVelocityForSound;
		commentaryAudio = FindObjectOfType(typeof(CommentaryAudio)) as CommentaryAudio;
		ballTransform = (FindObjectOfType(typeof(Ball)) as Ball).gameObject.transform;
		// The hole id comes from the BallInHole found among the parent's children, so both scripts
		// share one hole.
		ballInHoleScript =  transform.parent.gameObject.GetComponentInChildren(typeof(BallInHole)) as BallInHole;
		holeid = ballInHoleScript.holeId;
		// Starts inactive; the HoleOverview handler enables only the matching hole.
		DeactivateListener();
	}
	
	// Use this for initialization
	private void Start () 
	{
		gameState = GameState.instance;
		gameState.AddListener(stateChanged);
	}
	
	private void stateChanged(GameState.GameStateType oldState,GameState.GameStateType newState)
	{
		if(isCurrentHole)
		{
			if(newState == GameState.GameStateType.Aiming)
			{
				if(croudReadyForSound)
				{
					StartCoroutine(Play());
				}
				else if((shootStartDistance > 5 && GetDistanceToHole() < 0.5)
					|| 
					(shootStartDistance > 7 && GetDistanceToHole() < 0.7))
				{
					commentaryAudio.PlayCloseToHole();
				}
				croudReadyForSound = false;
			}
			else if(newState == GameState.GameStateType.Shoot)
			{
				shootStartTime= Time.time;
				shootStartDistance = GetDistanceToHole();
			}
			if(newState == GameState.GameStateType.HoleOverview)
			{
				// Runs before the check below, so a detector whose id still matches is switched
				// back on in the same call.
				DeactivateListener();
				croudReadyForSound = false;
			}
		}
		
		if(newState == GameState.GameStateType.HoleOverview && gameState.currentHole == holeid)
		{
			ActiveListener();
		}
		
	}
	
	private void ActiveListener()
	{
		isCurrentHole = true;
		collider.enabled = true;
		ballInHoleScript.gameObject.collider.enabled = true;
	}

	private void DeactivateListener()
	{
		isCurrentHole = false;
		collider.enabled = false;
		ballInHoleScript.gameObject.collider.enabled = false;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		croudReadyForSound = true;
	}
	
	public float GetDistanceToHole()
	{
		return (ballTransform.position - transform.position).magnitude;
	}
	
	private void OnTriggerStay(Collider other)
	{
		if(lastUseAudioSource != null && lastUseAudioSource.isPlaying)
		{
			return;
		}
		
		// Only the z component of velocity is kept, so the dot product compares z motion with the
		// direction to the trigger's centre; a value below -0.25 means moving away along z.
		Vector3 newVelocity = other.rigidbody.velocity;
		Vector3 otherToMe = transform.position - other.transform.position;
		newVelocity.y = 0;
		newVelocity.x = 0;
		bool canTrigger = Vector3.Dot(newVelocity,otherToMe) < -0.25f;		
		if(		canTrigger 
			&& gameState.currentState == GameState.GameStateType.Shoot
			&& newVelocity.sqrMagnitude < maxVelocityForSoundSquare
			&& GetDistanceToHole() > 0.21f)
		{
			StartCoroutine(Play());
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		croudReadyForSound = false;
		
		if(gameState.currentState == GameState.GameStateType.Shoot)
		{
			if(other.rigidbody.velocity.sqrMagnitude < maxVelocityForSoundSquare)
			{
				StartCoroutine(Play());
			}
		}
	}
	
	private float GetShootDuration()
	{
		return Time.time - shootStartTime;
	}
	
	private IEnumerator Play()
	{
		// If a crowd clip is still playing, the coroutine only yields once and ends, so
		// overlapping requests are dropped.
		if(lastUseAudioSource != null && lastUseAudioSource.isPlaying)
		{
			yield return 0;
		}
		else
		{
			croudReadyForSound = false;
			
			int index = Random.Range(0, audioSources.Length);
			lastUseAudioSource = audioSources[index];
			if(!lastUseAudioSource.mute)
			{
				lastUseAudioSource.Play();
			}
			
			if(!lastUseAudioSource.mute)
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("Wait before commentary");
				}
				// The wait gives the crowd clip a head start before the commentary; with a muted
				// clip it continues at once.
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("!!! NO Wait before commentary");
				}
			}
			
			
			float shootTime = GetShootDuration();
			// Shots lasting more than 1 second get the close-to-hole commentary; shorter ones get
			// a random speaker clip.
			if(shootTime > shootTimeForGoodShoot)
			{
				commentaryAudio.PlayCloseToHole();
			}
			else
			{
				index = Random.Range(0, speakerAudioSources.Length);
				// Random.Range(0, 0) returns 0, so this check skips an empty speaker array.
				if(index >=0 && index < speakerAudioSources.Length)
					speakerAudioSources[index].Play();
			}
			
			yield return 0;
		}
	}
}
