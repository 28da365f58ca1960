/*
 * Decides when a rolling ball has stopped and whether it stopped in bounds. Each call to
 * CheckForBallSleep adds time while the ball is slow, non-kinematic and outside every no-sleep
 * zone. After half a second it casts 0.4 units down and, on a flat hit, either sets OutOfBounds or
 * puts the body to sleep and sets Aiming. The timer resets after each check, so a failed test
 * waits another half second.
 */
using UnityEngine;

[System.Serializable]
public class BallPutToSleep {
	public Ball ball { private get; set; }
	
	const float sleepTimerBeforeTrigger = 0.5f;
	/// <summary>
	/// Compared with squared speed, so the threshold speed is about 0.158 units per second.
	/// </summary>
	const float minVelocityBeforeSleepSqr = 0.025f;
	
	float sleepTimer = 0;
	
	public LayerMask layerMash;
	
	RaycastHit hitInfo = new RaycastHit();
	
	public void CheckForBallSleep() {
		if (HasBallLowVelocity() && ball.GetComponent<Rigidbody>().isKinematic == false) {
			sleepTimer += Time.deltaTime;
			if (sleepTimer > sleepTimerBeforeTrigger) {
				if (RaycastTowardsGround() && IsOnFlatSurface()) {
					if (HitInfoShowOutOfBounds()) {
						GameState.instance.currentState = GameState.GameStateType.OutOfBounds;
					} else {
						ball.rigidbody.Sleep();
						GameState.instance.currentState = GameState.GameStateType.Aiming;
					}
				}
				sleepTimer = 0;
			}
		}
		else
			sleepTimer = 0;
	}
	
	bool IsOutOfBounds() {
		if (RaycastTowardsGround()) {
			return HitInfoShowOutOfBounds();
		}
		
		return false;
	}
	
	bool HitInfoShowOutOfBounds() {
		// Falling below y -1 counts as out of bounds whatever the ray hit.
		if (ball.transform.position.y < -1.0)
			return true;
		
		if (IsHitInfoCurrentHole() == false) {
			// Retries with a sphere of 80% of the ball radius, which can catch a surface of the
			// current hole that the thin ray missed. It overwrites hitInfo before the second
			// check.
			SpherecastTowardsGround();
			if (IsHitInfoCurrentHole() == false) {
				// out of bounds
				return true;
			}
		}
		
		return false;
	}
	
	bool IsHitInfoCurrentHole() {
		Hole hole = GameState.instance.GetCurrentHole();
		return hitInfo.transform == hole.level 
				|| hitInfo.transform == hole.startPad
				|| hole.obstacles.Contains(hitInfo.transform);
	}
	
	public void ResetTimer() {
		sleepTimer = 0;
	}
	
	bool RaycastTowardsGround() {
		Ray ray = new Ray(ball.transform.position, Vector3.down);
		return Physics.Raycast(ray, out hitInfo, 0.4f, layerMash.value);
	}
	
	bool SpherecastTowardsGround() {
		Ray ray = new Ray(ball.transform.position, Vector3.down);
		float radius = ball.radius * 0.8f;
		return Physics.SphereCast(ray, radius, out hitInfo, 0.4f, layerMash.value);
	}
	
	bool IsOnFlatSurface() {
		// Counts as flat only when the normal is within about 0.032 of straight up, so the ball
		// keeps timing out on slopes instead of stopping there.
		return (hitInfo.normal - Vector3.up).sqrMagnitude < 0.001f;
	}
	
	bool HasBallLowVelocity() {
		bool isInsideNoSleepZone = ball.gameState.GetCurrentHole().IsInsideNoSleepZone();
		
	    return isInsideNoSleepZone == false
	    		&&
	    		(ball.rigidbody.IsSleeping() || 
     			ball.rigidbody.velocity.sqrMagnitude < minVelocityBeforeSleepSqr);
	}
}
