/*
 * Draws an on-screen arrow that follows the mouse and points from the ball's screen position
 * toward the pointer, stretching with distance. SetEnabled hides it at once, or starts growSize,
 * which waits 0.2 seconds, shows the renderer and scales it up.
 */
using UnityEngine;
using System.Collections;

public class CameraArrow : MonoBehaviour {
	Transform ballTransform;
	
	const float size = 20;
	const float minScaleX = 13;

	Camera mainCamera, guiCamera;
	float scaleX;
	
	Vector3 arrowDirection = new Vector3(0, 1, 0);
	
	MeshRenderer meshRenderer;
	
	void Awake() {
		Ball ball = FindObjectOfType(typeof(Ball)) as Ball;
		ballTransform = ball.transform;
		
		mainCamera = Camera.main;
		
		meshRenderer = GetComponent<MeshRenderer>();
		
		GameObject cameraGUIGO = GameObject.Find("GUICamera");
		guiCamera = cameraGUIGO.camera;

	}
	
	public void SetEnabled(bool enabledNew) {
		if (enabled == enabledNew) {
			return;
		}
		
		enabled = enabledNew;
		
		if (!enabled) {
			meshRenderer.enabled = enabledNew;
			return;
		}
		
		// Starting from zero scale keeps the arrow from flashing at full size before growSize
		// takes over.
		transform.localScale = Vector3.zero;
		StartCoroutine(growSize());
	}
	
	public IEnumerator growSize() {
		Transform t = transform;
		
		float sum = Time.deltaTime;
		
		yield return new WaitForSeconds(0.2f);
		
		if (enabled)
			meshRenderer.enabled = true;
		
		do {
			t.localScale = new Vector3(sum * size * scaleX + minScaleX, sum * size, sum * size);
			yield return null;
			// Multiplying by 4 means the grow takes about a quarter second to reach 1.
			sum += Time.deltaTime * 4;
		} while (sum < 1);
		
		t.localScale = new Vector3(size * scaleX + minScaleX, size, size);
	}
	
	void Update() {
		Vector3 ballScreenPosition = mainCamera.WorldToScreenPoint(ballTransform.position);
		
    	Vector3 mousePosition = Input.mousePosition;
		
		// Converts the pointer to coordinates with the origin at the screen centre.
		Vector3 localPos = mousePosition - new Vector3(Screen.width/2, Screen.height/2, 0);
		transform.localPosition = localPos;
		
		Vector3 correctScreenPosition = mousePosition - ballScreenPosition;
    	
		// Vector3.Angle is unsigned from 0 to 180 degrees, so it is negated when the pointer is
		// right of the ball to get a signed roll from the arrow's upward rest direction.
		float angle = Vector3.Angle(arrowDirection, correctScreenPosition);
		if (correctScreenPosition.x > 0) {
			angle = -angle;
		}
		
		transform.localRotation = Quaternion.Euler(0,0,angle);
		
		// Maps pointer distance from 50 pixels (0) to 200 pixels (1). For example, 125 pixels
		// gives 0.5, so the width is 20*0.5+13=23.
		scaleX = (correctScreenPosition.magnitude - 50) / (200-50);
		scaleX = Mathf.Clamp01(scaleX);
		
		transform.localScale = new Vector3(size*scaleX + minScaleX, size, size);
	}
}
