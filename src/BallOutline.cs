/*
 * Shows an outline billboard only when something blocks the camera's view of the ball. Every 0.5 s
 * a coroutine casts a ray from the camera toward a point 0.75 radius above this object. If the ray
 * hits anything other than the ball, the renderer and the LateUpdate facing are turned on.
 */
using UnityEngine;
using System.Collections;

public class BallOutline : MonoBehaviour
{
	private Transform cameraTransform;
	private Transform thisTransform;
	private MeshRenderer meshRenderer;
	private Transform ballTransform;
    private Vector3 ballOffset;

	private void Awake()
	{
		Ball ball = FindObjectOfType(typeof(Ball)) as Ball;
        SphereCollider sphere = ball.GetComponent<SphereCollider>();
        ballTransform = ball.transform;
        ballOffset = sphere.radius * 0.75f  * Vector3.up;

        cameraTransform = Camera.main.transform;
        thisTransform = transform;
        meshRenderer = GetComponent<MeshRenderer>();
        StartCoroutine(CheckVisibility());

        // Disabling the behaviour stops LateUpdate, but the coroutine keeps running until the game
        // object is deactivated.
        enabled = false;
        meshRenderer.enabled = false;
	}

	public IEnumerator CheckVisibility()
	{
        while (gameObject.activeSelf)
        {
            yield return new WaitForSeconds(0.5f);
            Vector3 camToThisVector =  ballOffset + thisTransform.position - cameraTransform.position; // Added radius to center of ball

            RaycastHit hitInfo = new RaycastHit();
            
            Ray ray = new Ray(cameraTransform.position, camToThisVector);

			bool hit = Physics.Raycast(ray, out hitInfo, camToThisVector.magnitude);
            // When the ray hits nothing, the outline stays hidden.
            bool enabledNew = hit && hitInfo.transform != ballTransform;

			Debug.DrawRay(ray.origin, ray.direction, Color.gray, 0.5f);

            if (enabledNew != enabled)
            {
                enabled = enabledNew;
                meshRenderer.enabled = enabledNew;

                if (enabled == true)
                {
                    // Called directly so that the outline faces the camera on the same frame it
                    // appears.
                    LateUpdate();
                }
            }
        }
	}
	
	private void LateUpdate()
	{
		thisTransform.LookAt(cameraTransform);
	}
}
