/*
 * In debug builds, survives scene loads and copies every log message into a buffer. Pressing D
 * toggles whether the buffer is shown in a text area over the top-left quarter of the screen.
 */
using UnityEngine;

public class ErrorDelegate : MonoBehaviour {
    
    public bool showMessage = false;
    private	string debugMessage = string.Empty;
	
	void Start() {
		if(Debug.isDebugBuild)
		{
	        DontDestroyOnLoad(gameObject);
	        Application.RegisterLogCallback(HandleException);
		}
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.D))
        {
            this.showMessage = !this.showMessage;
        }
    }
	

    void HandleException(string condition, string stackTrace, LogType type)
    {
		Debug.Log(condition + " " + stackTrace + " " + type);
		
        // Each entry holds the message, the stack trace and the log type on one line.
        debugMessage += condition + " " + stackTrace + " " + type + "\n";

        // Keeps the first 10000 characters, so once the buffer is full, newer text is cut off.
        if (debugMessage.Length > 10000)
        {
            debugMessage = debugMessage.Substring(0, 10000);
        }
    }

    void OnGUI()
    {
        if (showMessage && debugMessage != string.Empty)
        {
            GUI.TextArea(new Rect(0f, 0f, Screen.width / 2, Screen.height / 2), debugMessage);
        }
    }
}
