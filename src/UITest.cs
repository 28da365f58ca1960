/*
 * Diagnostic overlay that lists five lines down the left edge, 50 pixels apart: the device type,
 * the real screen size, the GUIScreen size and scale, and the aspect ratio.
 */
using System;
using UnityEngine;

public class UITest : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
    {
	
	}
	
	// Update is called once per frame
	private void Update ()
    {
	
	}

    private void OnGUI()
    {
        string type = "Type " + (iOSGUI.isIPhone() ? "iPhone" : "iPad");
        string actual = "Actual screen size " + Screen.width + " x " + Screen.height;
        string gui = "GUI screen size " + GUIScreen.width + " x " + GUIScreen.height;
        string scale = "GUI scale " + GUIScreen.Scale;
        // The width is cast to float so the division is not done on integers; 1024 / 768 gives
        // about 1.333 instead of 1.
        string aspect = "Aspect " + ((float)Screen.width / Screen.height);
        string[] labels = new string[] {type, actual,gui,scale,aspect};
        for(int i = 0; i < labels.Length; i++)
        {
            GUI.Label(new Rect(0, i * 50, Screen.width, 50), labels[i]);
        }
    }
}
