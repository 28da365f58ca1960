using UnityEngine;
using System.Collections;

public class SaveScenePng : MonoBehaviour {
	public RenderTexture renderTexture;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each press of A starts a full-screen capture.
		if (Input.GetKeyDown(KeyCode.A)) {
			StartCoroutine(readPixels());
		}
	}
	
	/// <summary>
	/// Reads the active render target into a screen-sized RGB24 texture and encodes it to PNG. The
	/// texture is then destroyed.
	/// </summary>
	public IEnumerator readPixels() {
		Texture2D sshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);		
		// The frame is read only once it has been rendered.
		yield return new WaitForEndOfFrame();
		sshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        sshot.Apply();
		byte[] pngShot = sshot.EncodeToPNG();
		Destroy(sshot);
		Debug.Log("Grap pixels");
	}	
}
