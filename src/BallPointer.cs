/*
 * Shows an arrow texture under the ball only while aiming and while the shoot pointer is drawn.
 * Each frame it copies the pointer's local yaw and scrolls the texture.
 */
using UnityEngine;

public class BallPointer : MonoBehaviour {
	public ShootPointer shootPointer;
	Transform shootPointerTransform;
	Renderer shootPointerRenderer;
	Material mat;
	GameState gameState;
	
	void Start () {
		if (shootPointer == null) {
			shootPointer = FindObjectOfType(typeof(ShootPointer)) as ShootPointer;
		}
		
		gameState = FindObjectOfType(typeof(GameState)) as GameState;
		
		shootPointerTransform = shootPointer.transform;
		shootPointerRenderer = shootPointer.renderer;
		mat = renderer.material;
	}
	
	/// <summary>
	/// Runs in LateUpdate so it reads the shoot pointer's rotation after this frame's updates.
	/// </summary>
	void LateUpdate () {
		bool isVisible = shootPointerRenderer.enabled && gameState.currentState == GameState.GameStateType.Aiming;
		
		renderer.enabled = isVisible;
		
		if (isVisible) {
			Vector3 euler = new Vector3(0, shootPointerTransform.localRotation.eulerAngles.y, 0);
			transform.localRotation = Quaternion.Euler(euler);
			
			// The texture offset moves by one full texture unit every 8 seconds.
			mat.mainTextureOffset = new Vector2(0, -Time.time / 8);
		}
	}
}
