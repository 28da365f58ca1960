/*
 * Fires a burst of coin rigidbodies from one point, each pushed by a random force, and removes
 * each coin a few seconds later after a flashing and shrinking phase. Spawn starts a coroutine
 * that creates one coin every 0.178 seconds and starts a DestroyDelayed coroutine for each coin.
 * Both coroutines share the spawnedElements list. DestroyElements destroys every tracked coin and
 * sets a flag that stops further spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Creates a special success effect when placing the ball on a hole
/// </summary>
public class CoinParticleEffect : MonoBehaviour  
{	
	// determines the power of the coins
	private const float particleVelocityMin = 1200; 
	private const float particleVelocityMax = 2500;
	
	// determines the angle where the coins come from
	private const float particleElevationMin = 67;   
	private const float particleElevationMax = 88;
	
	private bool destroyElemCalled = false; 
	
	public Rigidbody coinPrefab;
	private List<Rigidbody> spawnedElements = new List<Rigidbody>();
		
	public void Spawn(int number, Vector3 position) 
	{
		destroyElemCalled = false;
		StartCoroutine(SpawnCoins(number, position));
	}
	
	/// <summary>
	/// Destroy all coins on the map
	/// </summary>
	public void DestroyElements() 
	{
		destroyElemCalled = true;
		foreach (Rigidbody coin in spawnedElements)
		{
			Destroy(coin.gameObject);
		}
		spawnedElements.Clear();
	}		
	
	IEnumerator DestroyDelayed(Rigidbody coin, float timeSeconds, Material material)
	{
		// Waits so that the 2-second highlight phase and the 0.1-second shrink end near
		// timeSeconds; with a destroyTime of 5, the flashing starts at 3 seconds.
		yield return new WaitForSeconds(timeSeconds - 2);
		if (coin != null && coin.transform != null)
		{
			Transform coinTransform = coin.transform;
			const float lightupDurationSeconds = 2;
			for (float timeout = 0; timeout < lightupDurationSeconds; timeout += Time.deltaTime)
			{
				// PingPong on timeout*1.5 over 0..0.5, doubled, makes intensity rise from 0 to 1
				// and back every two-thirds of a second, so the two-second phase flashes three
				// times.
				float intensity = Mathf.PingPong(timeout*1.5f,0.5f) * 2.0f; // turns of lights at 0.5f
				if (material != null )
				{
					material.SetFloat("_Highlight", intensity);
					yield return null;
				}
			}
			const float scaleDownDurationSeconds = 0.1f;
			for (float timeout = 0; timeout < scaleDownDurationSeconds; timeout += Time.deltaTime)
			{
				float scale = 1.0f - timeout * 10.0f;
				if (coinTransform != null)   
				{
					coinTransform.localScale = new Vector3(scale,scale,scale);
					yield return null;
				}
			}
			// After DestroyElements has cleared the list, Contains is false and this coroutine
			// leaves the already destroyed coin alone.
			if (spawnedElements.Contains(coin))
			{
				spawnedElements.Remove(coin);
				if (coin != null && coin.gameObject != null)
				{
					Destroy(coin.gameObject);
				}
			}
		}	
	}
	
	private IEnumerator SpawnCoins(int numberOfCoins, Vector3 position) 
	{	
		Vector3 coinForce = new Vector3();
		
		float polar = Random.Range(0,360);
		
		for (int counter = 0; counter < numberOfCoins; counter++)
		{
			if ( destroyElemCalled == false) 
			{
				Rigidbody coin = Instantiate(coinPrefab,position,Quaternion.identity) as Rigidbody; // Initial position of the coins
				CoinBlobShadow blobShadow = coin.GetComponent<CoinBlobShadow>();
				if (blobShadow) {
					// CoinBlobShadow raycasts only on frames where frameCount modulo numberOfCoins
					// equals coinNumber, so these values spread the coins' raycasts across frames.
					blobShadow.coinNumber = counter;
					blobShadow.numberOfCoins = numberOfCoins;
				}
				float velocity = Random.Range(particleVelocityMin,particleVelocityMax);// velocity of the coins
				float elevation = Random.Range(particleElevationMin,particleElevationMax);
				 
				SphericalCoordinates.SphericalToCartesian(velocity, polar*Mathf.Deg2Rad,elevation*Mathf.Deg2Rad, out coinForce);
				coin.AddForce(coinForce);
				if (Debug.isDebugBuild)
				{
					Debug.Log("Add force "+coinForce + " velocity "+velocity+" polar "+polar+" elevation "+elevation);
				}
				spawnedElements.Add(coin);				
				
				float destroyTime = Random.Range(4.0f,6.5f);
				StartCoroutine(DestroyDelayed(coin, destroyTime, coin.renderer.material));
				yield return new WaitForSeconds(0.178f);
				// Adding 133.42 degrees per coin spreads the directions around the circle;
				// starting from 10, the sequence is 143.42, 276.84, then 50.26 after the modulo.
				polar += 133.42f; // make an offset, to avoid same direction when fireing coins
				polar %= 360;
				
			}
		}
	}
}
