using UnityEngine;

public class HUDFPS : MonoBehaviour {

	// Update each .5 seconds
	public float updateInterval = 0.5F;
 
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public string text;
	public Color textColor;
	
	void Start() {
		DontDestroyOnLoad(this.gameObject);
		
		timeleft = updateInterval;  
	}
	
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds timeScale/deltaTime. A deltaTime of 0.02 at timeScale 1 adds 50, and a
		// paused game adds 0.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		++frames;
 
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			text = System.String.Format("{0:F2} FPS",fps);
 
			// Below 25 shows red, 25 up to 27 shows yellow, and 27 or more shows green.
			if(fps < 27 ) {
				if ( fps < 25 ) {
					textColor = Color.red;
				} else {
					textColor = Color.yellow;
				}
			}else {
				textColor = Color.green;
			}
			
			// Restart the period
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
	public void OnGUI () {
		// Four black copies offset one pixel in each direction form an outline under the colored
		// text.
		GUI.color = Color.black;
		GUI.Label(new Rect(9, Screen.height - 30, 300, 50), text);
		GUI.Label(new Rect(11, Screen.height - 30, 300, 50), text);
		GUI.Label(new Rect(10, Screen.height - 29, 300, 50), text);
		GUI.Label(new Rect(10, Screen.height - 31, 300, 50), text);
		GUI.color = textColor;
		GUI.Label(new Rect(10, Screen.height - 30, 300, 50), text);
		// The color is reset so that GUI drawn afterwards is not tinted.
		GUI.color = Color.white;
	}
}
