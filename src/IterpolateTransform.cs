using System.Collections;
using UnityEngine;

/// <summary>
/// Moves a transform from one position and rotation to another over TotalTime seconds; Run is a
/// coroutine that ends exactly on the target and then calls the InterpolationEnded delegate.
/// </summary>
public class IterpolateTransform {

	public delegate void InterpolationEnded();

	public float TotalTime = 1f;

	private Transform transform;
	private InterpolationEnded interpolationEnded;
	private Vector3 fromPosition;
	private Vector3 toPosition;
	private Quaternion fromRotation = Quaternion.identity;
	private Quaternion toRotation = Quaternion.identity;

	public IterpolateTransform( Transform transform, InterpolationEnded interpolationEnded ) {
		this.transform = transform;
		this.interpolationEnded = interpolationEnded;
		fromPosition = toPosition = transform.position;
		fromRotation = toRotation = transform.rotation;
	}

	public void SetPosition( Vector3 from, Vector3 to ) {
		fromPosition = from;
		toPosition = to;
	}

	public void SetRotation( Quaternion from, Quaternion to ) {
		fromRotation = from;
		toRotation = to;
	}

	public IEnumerator Run() {
		float time = 0;
		while (time < TotalTime) {
			float fraction = time / TotalTime;
			transform.position = Vector3.Lerp( fromPosition, toPosition, fraction );
			transform.rotation = Quaternion.Slerp( fromRotation, toRotation, fraction );
			yield return null;
			time += Time.deltaTime;
		}
		transform.position = toPosition;
		transform.rotation = toRotation;
		if (interpolationEnded != null) {
			interpolationEnded();
		}
	}
}
