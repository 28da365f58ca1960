/*
 * Counts how many FixedUpdate steps run between successive Update calls. After the first ten
 * frames, it shows the minimum, maximum and average count per frame.
 */
using UnityEngine;

public class FrameDebug : MonoBehaviour {
	private int fixedUpdateCounter;
	private long total;
	private long steps;
	private int minSteps = int.MaxValue;
	private int maxSteps = int.MinValue;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		fixedUpdateCounter++;
	}
	
	void Update () {
		if ( Time.frameCount > 10 ) { // skip the first ten frames as they tend to have many fixedUpdate frames
	    	minSteps = Mathf.Min ( minSteps, fixedUpdateCounter );
	    	maxSteps = Mathf.Max ( maxSteps, fixedUpdateCounter );
			total += fixedUpdateCounter;
			steps++;
		}
		// Reset every frame, skipped frames included, so each count covers one frame.
		fixedUpdateCounter = 0;
	}
	
	void OnGUI () {
		GUI.depth = 0;
		if ( steps > 0 ) {
			Color[] colors = { Color.black, Color.white };
			
			for (int i = 0; i <= 1; i++) {
				GUI.color = colors[i];
				
				// Drawn black then white, one pixel apart, so the text reads as white with a dark
				// shadow.
				GUI.Label ( new Rect (0+i, 50+i, Screen.width, 50 ), "Min " + minSteps + " Max " + maxSteps + " Average " + ( (float)total / steps ) );
			}
		}
	}
}
