/*
 * Shows a single background texture as a 512x256 panel kept centered on screen. The constructor
 * makes a GUIGroup the transform's child, Init adds the textured container to it, and Render
 * re-centers the whole transform whenever the screen size changes, then draws the group.
 */
using UnityEngine;

public class AchievementsHUD: GUITransform {
	public Texture backgroundTexture;
	
	private GUIGroup components = new GUIGroup();  
	
	private ScreenSizeListener screenSizeListener = new ScreenSizeListener();
	
	private Rect achievementTextureRect = new Rect(0,0, 512,256); 
	
	public AchievementsHUD() 
	{
		Child = components;
	}
	
	public void Init() 
	{
		GUITextureComponent container = new GUITextureComponent();
		container.Position = achievementTextureRect;
		container.Blend = true;
		container.TextureImage = backgroundTexture;
		
		if (Debug.isDebugBuild)
			Debug.Log("Setting texture to not null: " + (backgroundTexture != null));
		
		components.Add(container);
	}
	
	void Relayout()
	{
		Position = new Vector3((GUIScreen.width - achievementTextureRect.width)*0.5f, (GUIScreen.height - achievementTextureRect.height)*0.5f, 0);
	}
	
	public override void Render()
	{
	    if (screenSizeListener.IsScreenSizeChanged())
	    {
	        Relayout();
	    }
	    base.Render();
	}
	
}
