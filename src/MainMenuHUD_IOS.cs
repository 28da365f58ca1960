/*
 * Builds the main menu as a GUIGroup of absolutely positioned components in GUIScreen coordinates.
 * These are a large new-game button centred horizontally, a small logo centred near the top, and a
 * row of four icon buttons. Sizes and positions depend on iOSGUI device checks; the iPhone 5 uses
 * iPhone sizes but places the icon row lower. Icon styles are copied from the menu's menuButtons
 * skin, with backgrounds loaded by name from Resources, and each icon calls the handler at the
 * same index.
 */
using Common.Constants;
using UnityEngine;

public class MainMenuHUD_IOS : GUIGroup
{
    public void InitNormal(MainMenu mainMenu, GUIButton.ButtonPressed onNewGame, GUIButton.ButtonPressed onHelp, GUIButton.ButtonPressed onClose, GUIButton.ButtonPressed onSettings, 
        GUIButton.ButtonPressed onLoaderboard, GUIButton.ButtonPressed onMoreGames)
    {
        var isIPhone = iOSGUI.isIPhone();
        var playButton = new GUIButtonIOS();
        if (isIPhone)
        {
            playButton.Init(GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Large);
            int playButtonWidth = 484;
            int playButtonHeight = 180;
            int playButtonY = 515;
            // Centres the button horizontally. For example, a screen width of 768 gives x = (768 -
            // 484) / 2 = 142.
            playButton.Position = new Rect((GUIScreen.width - playButtonWidth) / 2f, playButtonY, playButtonWidth, playButtonHeight);
        }
        else
        {
            playButton.Init(GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Medium);
            const int playButtonWidth = 240;
            const int playButtonHeight = 65;
            const int playButtonY = 574;
            playButton.Position = new Rect((GUIScreen.width - playButtonWidth) / 2f, playButtonY, playButtonWidth, playButtonHeight);
        }
        playButton.ButtonListener = onNewGame;
        playButton.Label = TextConstants.MAIN_MENU_NEW_GAME;
        Add(playButton);

        var lanrivoLogoComp = new GUITextureComponent();
        const int logoWidth = 63;
        const int logoHeight = 40;
        // The logo moves down on the iPhone, where the play button is also larger and higher.
        int logoY = isIPhone ?  100 : 30;
        lanrivoLogoComp.Position = new Rect((GUIScreen.width - logoWidth) / 2f, logoY, logoWidth, logoHeight);
        lanrivoLogoComp.TextureImage = mainMenu.lanrivoLogo;
        Add(lanrivoLogoComp);

        // This array and buttonNames are parallel by index: help, more games, leaderboard,
        // settings.
        GUIButton.ButtonPressed[] buttonHandlers = { onHelp, onMoreGames, onLoaderboard, onSettings};
        string[] buttonNames = { "menu_instructions", "menu_more_games", "menu_highscores", "menu_settings" };
        // The suffix is empty, so the first load uses the plain name, and the fallback load
        // repeats that same name.
        string overrideButtonNameSuffix = string.Empty;
        for(int i = 0; i < buttonHandlers.Length; ++i)
        {
            var gb = new GUIButton();
            int buttonMinX = 187;
            int buttonMinY = 915;
            int buttonWidth = 128;
            int buttonHeight = 128;
            int buttonXDiff = 19;                // needed to account for transparent edges
            int buttonYDiff = 28;                // needed to account for transparent edges
            int offsetPerButton = 101;
            // Checked before the plain iPhone case so that its lower row (y 960 instead of 780)
            // applies.
            if (iOSGUI.isIPhone5())
            {
                buttonMinX = 6;
                buttonMinY = 960;
                offsetPerButton = 156;
                buttonWidth = 162;
                buttonHeight = 187;
                buttonXDiff = 0;
                buttonYDiff = 0;
            }
            else if (iOSGUI.isIPhone())
            {
                buttonMinX = 6;
                buttonMinY = 780;
                offsetPerButton = 156;
                buttonWidth = 162;
                buttonHeight = 187;
                buttonXDiff = 0;
                buttonYDiff = 0;
            }
            // Copied so that setting backgrounds per button does not change the shared custom
            // style in the skin.
            var buttonStyle = new GUIStyle(mainMenu.menuButtons.customStyles[0]);
            buttonStyle.normal.background = Resources.Load(buttonNames[i] + overrideButtonNameSuffix, typeof(Texture2D)) as Texture2D;
            if (buttonStyle.normal.background == null)
            {
                buttonStyle.normal.background = Resources.Load(buttonNames[i], typeof(Texture2D)) as Texture2D;
            }
            // Every state uses the same texture, so hover, press and focus look identical to the
            // normal state.
            buttonStyle.hover.background = buttonStyle.normal.background;
            buttonStyle.active.background = buttonStyle.normal.background;
            buttonStyle.focused.background = buttonStyle.normal.background;
                
            gb.GuiStyle = buttonStyle;
            // On the default layout the x positions are 187, 288, 389 and 490, and the size is 128
            // - 38 = 90 by 128 - 56 = 72. On iPhones the x positions are 6, 162, 318 and 474, with
            // a size of 162 by 187.
            gb.Position = new Rect(buttonMinX + offsetPerButton * i, buttonMinY, buttonWidth - (buttonXDiff * 2), buttonHeight - (buttonYDiff * 2));
            gb.ClickMoveOffsetY = 0;
            gb.ButtonListener = buttonHandlers[i];
            Add(gb);
        }
    }
}
