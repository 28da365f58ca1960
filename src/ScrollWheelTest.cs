using UnityEngine;

public class ScrollWheelTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI () {
		 GUI.depth = 0;
		 Event e = Event.current;
		// This logs each scroll wheel delta, but only in debug builds.
		if (e.type == EventType.ScrollWheel && Debug.isDebugBuild) {
			Debug.Log(string.Empty + e.delta); 
		}
	}
}
