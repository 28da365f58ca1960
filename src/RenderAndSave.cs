using UnityEngine;

/// <summary>
/// Holds only a path setting. Start and Update do nothing.
/// </summary>
public class RenderAndSave : MonoBehaviour {
	public string path = "/Users/devuser/Programmering/Unity/test.png";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
