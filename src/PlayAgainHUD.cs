/*
 * Builds the game-over dialog: a header texture loaded from resources, centred horizontally by
 * offsetting it half its width to the left, then a next-level and a quit button wired to the
 * supplied callbacks. On iPhone both buttons are centred and passed through
 * iOSGUI.AdjustDialogButtonWidth; elsewhere they sit side by side, left and right.
 */
using UnityEngine;

public class PlayAgainHUD : DialogHUD {
	
	public PlayAgainHUD(GUISkin skin, GUISkin altSkin, GUIButton.ButtonPressed onNextLevel, GUIButton.ButtonPressed onClose) {
		Texture2D headerTexture;
		// Game Over
		GUITextureComponent textureComponent = new GUITextureComponent();
		headerTexture = Resources.Load("game_over_upper_ipad", typeof(Texture2D)) as Texture2D;
		if (iOSGUI.isIPhone()) {
			// On iPhone the header sits at the top edge; other devices raise it 25 units.
			textureComponent.Position = new Rect(-headerTexture.width / 2, 0, headerTexture.width, headerTexture.height);
		}
		else {
			textureComponent.Position = new Rect(-headerTexture.width / 2, -25, headerTexture.width, headerTexture.height);
		}
		textureComponent.TextureImage = headerTexture;
		AddComponent(textureComponent);
		
		if (iOSGUI.isIPhone()) {
			iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.GAME_OVER_DIALOG_NEXT_LEVEL.ToUpper(), skin.button, 2.0f, HorizontalAlignment.Center, onNextLevel));
			iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.GAME_OVER_DIALOG_QUIT.ToUpper(), altSkin.button, 4.5f, HorizontalAlignment.Center, onClose));
		}
		else {
			AddButton(TextConstants.GAME_OVER_DIALOG_NEXT_LEVEL.ToUpper(), skin.button, 1.0f, HorizontalAlignment.Left, onNextLevel);
			AddButton(TextConstants.GAME_OVER_DIALOG_QUIT.ToUpper(), altSkin.button, 1.0f, HorizontalAlignment.Right, onClose);
		}
	}
	
	/// <summary>
	/// Widens the rectangle by 300 and moves it 150 left, so its horizontal centre stays in place;
	/// height is doubled from the top edge.
	/// </summary>
	private void AdjustWidth (GUITextComponent comp) {
		Rect p = comp.Position;
		p.width += 300;
		p.height *=2;
		p.x -= 150;
		comp.Position = p;
	}
}
