/*
 * Pressing F toggles a full-screen texture overlay, drawn scaled and cropped to the screen with
 * fraction as its aspect ratio.
 */
using UnityEngine;

public class DebugGUI : MonoBehaviour {
	public Texture	texture = null;
	public bool 	debugEnabled = true;
	public float	fraction = 1.0f;
	
	void Update() {
		
		if (Input.GetKeyDown(KeyCode.F))
			debugEnabled = !debugEnabled;
	}
	
	void OnGUI() {
		
		GUI.depth = 0;
	
		if (debugEnabled)   
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texture,ScaleMode.ScaleAndCrop, true, fraction);
		}
					
	}
}
