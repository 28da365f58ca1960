/*
 * Walks a set of turtle copies along a straight line between two points, evenly spaced and
 * wrapping back to the start. They stop when a collider on the watched layer enters this trigger
 * and resume when it leaves. SetupHoleInit picks the count and speed from a character in the
 * parent's name. It takes effect only if it runs before Start, which sizes the arrays from those
 * values.
 */
using UnityEngine;

public class TurtleWalk : MonoBehaviour {
	public GameObject turtlePrefab;
	public Transform fromTransform;
	public Transform toTransform;
	public LayerMask layerMask;
	
	public int numberOfTurtles = 2;
	
	public float speed = 2.0f;
	
	public GameObject[] turtles;
	public Animator[] animators;
	Vector3 fromPosition;
	Vector3 toPosition;
	float time;
	bool moving = true;

	// Use this for initialization
	void Start () {
		fromPosition = fromTransform.position;
		toPosition = toTransform.position;
		// Each turtle's forward axis points from the end point back toward the start.
		Quaternion q = Quaternion.LookRotation(-toPosition + fromPosition);
		moving = true;

		turtles = new GameObject[numberOfTurtles];
		animators = new Animator[numberOfTurtles];
		for(int i = 0; i < numberOfTurtles; i++) {
			turtles[i] = (GameObject) Instantiate(turtlePrefab);
			animators[i] = turtles[i].GetComponent<Animator>();
			turtles[i].transform.rotation = q;
		}

		UpdatePosition();
	}
	
	void UpdatePosition() {
		Vector3 diff = toPosition - fromPosition;
		for(int i = 0; i < numberOfTurtles; i++) {
			// Each turtle is offset by i/n of the path, then wrapped; with 4 turtles at time 0.9
			// the second one sits at 0.9 + 0.25 = 1.15, which wraps to 0.15.
			float f = time + (i / (float) numberOfTurtles);
			f %= 1.0f;
			turtles[i].transform.position = fromPosition + diff * f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (moving) {
			time += Time.deltaTime * speed;
			UpdatePosition();
		}
	}


	void OnTriggerEnter(Collider col)
	{
		// Exact equality matches only a mask that holds that single layer.
		if ((1 << col.gameObject.layer) == layerMask.value)
		{
			foreach(Animator animator in animators)
			{
				moving = false;
				animator.SetBool("Move", false);
			}
		}
	}
	
	
	public void SetupHoleInit() {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		
		// Reads the seventh character of the parent's name; a shorter name throws here.
		char ch = transform.parent.name[6];
		switch(ch) {
			case '4':
				numberOfTurtles = 4;
				speed = 0.1f;
				break;
			case '3':
				numberOfTurtles = 3;
				speed = 0.12f;
				break;
			case '2':
				numberOfTurtles = 3;
				speed = 0.075f;
				break;
			case '1':
				numberOfTurtles = 4;
				speed = 0.03f;
				break;
			default:
				Debug.LogError("Error handling parent name - expected number 1-4");
				break;
		}
		
	}

	void OnTriggerExit(Collider col)
	{
		if ((1 << col.gameObject.layer) == layerMask.value)
		{
			foreach(Animator animator in animators)
			{
				moving = true;
				animator.SetBool("Move", true);
			}
		}
	}
}
