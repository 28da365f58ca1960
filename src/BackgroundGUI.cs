/*
 * Draws the menu background as a top texture band and a bottom texture that fills the rest of the
 * screen. Awake picks the iPhone or iPad bottom texture and stores the instance for the static
 * Render, which does nothing until an instance has awoken.
 */
using UnityEngine;

public class BackgroundGUI : MonoBehaviour {
	public Texture topTexture;
	public Texture bottomtexture;
	
	private float scale; 
	private static BackgroundGUI backgroundGUI;
	public void Awake()
	{
		scale = GUIScreen.Scale;
		backgroundGUI = this;
		if (iOSGUI.isIPhone()) {
			bottomtexture = Resources.Load("background-bottom",typeof(Texture2D)) as Texture2D; // background-bottom.jpg
		} else {
			bottomtexture = Resources.Load("background-bottom-ipad",typeof(Texture2D)) as Texture2D; // background-bottom-ipad.jpg
		}
		
	}
	public void Destroy() 
	{
		backgroundGUI = null;
	}
	public void Render_()
	{
		Rect rect = new Rect(0,0,GUIScreen.width * scale + 1,225 * scale);
		GUI.DrawTexture(rect,topTexture);
		// The bottom band starts at 224, one unit before the top band's 225 ends, so the two
		// textures overlap.
		GUI.DrawTexture(new Rect(0,224 * scale,GUIScreen.width * scale + 1,Mathf.Ceil(Screen.height - rect.height) + 1), bottomtexture);
	}
	public static void Render() 
	{
		if (backgroundGUI) 
		{
			backgroundGUI.Render_();	
		}
	}
	
	public Rect GetTopTextureRect() 
	{
		return new Rect(0,0,GUIScreen.width + 1, 225);	
	}
		
	
}
