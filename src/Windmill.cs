/*
 * Sets its parent's yaw each frame to rotationSpeed degrees per second of game time; SetupHoleInit
 * marks that parent non-static.
 */
using UnityEngine;

public class Windmill : MonoBehaviour 
{
	private Transform parentTransform;
	public float rotationSpeed = 0.0f;

	private void Start()
	{
		parentTransform = transform.parent;
	}

	private void Update()
	{
		parentTransform.localEulerAngles = new Vector3(0.0f, rotationSpeed * Time.time, 0.0f);
	}

	public void SetupHoleInit()
	{
		transform.parent.gameObject.isStatic = false;
	}
}
