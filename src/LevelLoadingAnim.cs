/*
 * Shows a loading animation. Start builds a GUILevelLoading from the inspector texture, and OnGUI
 * draws the shared background and then the animation on each GUI pass.
 */
using UnityEngine;

public class LevelLoadingAnim : MonoBehaviour
{
	public Texture2D levelLoading; 
	private GUILevelLoading levelLoadingTexture;
	
	// Use this for initialization
	void Start ()
	{
		levelLoadingTexture = new GUILevelLoading(levelLoading);
		// Centred in raw screen pixels, then shifted 64 right and 64 down.
		levelLoadingTexture.Position = new Rect(64 + (Screen.width - GUILevelLoading.levelLoadingSize) / 2f, 64 + (Screen.height - GUILevelLoading.levelLoadingSize) / 2f, GUILevelLoading.levelLoadingSize, GUILevelLoading.levelLoadingSize);
		levelLoadingTexture.Enabled = true;
		
	}
	
	public void OnGUI ()
	{
		BackgroundGUI.Render();
		levelLoadingTexture.Render();
	}
}
