/*
 * Draws six fixed-position buttons on every GUI pass to compare the default button style with the
 * button styles of three inspector-assigned skins.
 */
using UnityEngine;

public class GUITestT : MonoBehaviour
{
	public GUISkin skin;
    public GUISkin button1;
    public GUISkin button2;

    // Use this for initialization
    private void Start ()
    {
	
	}
	
	// Update is called once per frame
	private void Update ()
    {
	
	}

    /// <summary>
    /// skin, button1 and button2 are read on every call, so each must be assigned or OnGUI throws.
    /// </summary>
    public void OnGUI()
    {
        GUI.Button(new Rect(50,50,200,100),"Hello");
        GUI.Button(new Rect(250,50,200,100),"Hello",skin.button);
        GUI.Button(new Rect(50,150,200,100),"Hello",skin.button);

        GUI.Button(new Rect(50,350,200,100),"Hello",button1.button);

        GUI.Button(new Rect(250,350,200,100),"Hello",button2.button);
        GUI.Button(new Rect(50,450,200,100),"Hello",button2.button);

    }
}
