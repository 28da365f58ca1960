/*
 * Shows shot direction and strength around the ball. SetSize scales between minScale and maxScale
 * and hides at 0, and SetRotation turns and offsets the pointer. Shoot stores the ball, starts a
 * shrink and sets PreShoot. UpdateShootAnimation shrinks x and y to zero over shootAnimationSpeed
 * seconds, then doShot hides the pointer and fires the ball with the stored fraction and angle.
 */
using UnityEngine;

public class ShootPointer : MonoBehaviour {
	
	public float offset = 0.3f;
	
	public Vector2 minScale, maxScale;
	Ball ball;
	
	float fraction = 0;
	
	float rotationDegree;

	public float shootAnimationSpeed = 0.25f;
	
	float animationTotalTime = 0;
	float animationTimer = 0;
	Vector3 animationScale = new Vector3();
	
	public void Start() {
		renderer.enabled = false;
	}
	
	public void UpdateShootAnimation() {
		animationTimer += Time.deltaTime;
		
		if (animationTimer >= animationTotalTime) {
			doShot();
		} else {
			Vector3 scale = Vector3.Lerp(animationScale, Vector3.zero, animationTimer / animationTotalTime);
			// Only x and y shrink; depth is kept.
			scale.z = transform.localScale.z;
			transform.localScale = scale;
		}
	}
	
	public void SetSize(float fraction) {
		this.fraction = fraction;
		
		renderer.enabled = fraction > 0f;
		
		Vector2 scale = minScale + (maxScale - minScale) * fraction;
		transform.localScale = new Vector3(scale.x, scale.y, transform.localScale.z);
	}
	
	public void Shoot(Ball ballRef) {
		ball = ballRef;
		
		animationScale = transform.localScale;
		animationTimer = 0f;
		animationTotalTime = shootAnimationSpeed;
		
		GameState.instance.currentState = GameState.GameStateType.PreShoot;
	}
	
	void doShot() {
		// The renderer flag acts as a one-shot guard, so later animation calls don't fire the ball
		// again. A zero-size pointer, already hidden, fires nothing.
		if (renderer.enabled) {
			renderer.enabled = false;
			ball.Shoot(fraction, rotationDegree);
		}
	}
	
	public void SetRotation(float rotationDegree) {
		this.rotationDegree = rotationDegree;
		
		transform.rotation = Quaternion.Euler(new Vector3(90, rotationDegree, 0));
		
		Vector3 cartCoord = new Vector3();
		// Places the pointer offset units from its parent's origin in the aim direction; for
		// example, a rotation of 0 degrees gives a polar of π/2.
		SphericalCoordinates.SphericalToCartesian(offset, -rotationDegree*Mathf.Deg2Rad + Mathf.PI / 2, 0, out cartCoord);
		transform.localPosition = cartCoord;
	}
}
