/*
 * Marks a spherical area of a hole where the ball may not settle. At start it registers with the
 * Hole on the root of its hierarchy, and IsInside reports whether the ball's sphere overlaps this
 * zone's sphere collider.
 */
using UnityEngine;

public class NoSleepZone : MonoBehaviour {
	Ball ball;
	Transform ballTransform, thisTransform;
	Rigidbody ballRidigBody;
	
	float startBounce;
	
	bool insideNoSleepZone = false;
	
	public int hitId = 0;
	
	public float bounceVelocity = 1.0f;
	
	float radiusSumOfCollidersSquarred;
	const float timeBeforeBounce = 1.0f;

	void Start () {
		ball = FindObjectOfType(typeof(Ball)) as Ball;
		ballRidigBody = ball.rigidbody;
		ballTransform = ball.transform;
		thisTransform = transform;
		
		// The radii are summed and squared so IsInside can compare squared distances; for example,
		// radii 0.1 and 0.5 give 0.36.
		radiusSumOfCollidersSquarred = ball.radius + ((SphereCollider)collider).radius;
		radiusSumOfCollidersSquarred = radiusSumOfCollidersSquarred * radiusSumOfCollidersSquarred;
		
		// Locate Hole Component
		Transform parent = thisTransform;
		// Climbs to the top transform, so the Hole component must be on the root.
		while (parent.parent)
			parent = parent.parent;
		Hole hole = parent.GetComponent<Hole>();
		
		hole.noSleepZones.Add(this);
	}
	
	public bool IsInside() {
		return (ballTransform.position - thisTransform.position).sqrMagnitude < radiusSumOfCollidersSquarred;
	}
}
