using UnityEngine;

/// <summary>
/// Makes the gameObject update its position to be equal to the target position + offset
/// </summary>
public class FollowComponent : MonoBehaviour {
	public Transform target;
	public Vector3 offset = new Vector3();
	
	void Start()
	{
		// Snaps into place on the first frame instead of waiting a frame.
		Update();
	}
	
	void Update()
	{
		transform.position = target.position + offset;	
	}
	
}
