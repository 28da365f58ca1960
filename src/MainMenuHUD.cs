/*
 * Fills a DialogHUD with buttons placed by row number and centred horizontally. InitNormal adds
 * four main menu buttons in rows 0 to 3, using one skin for the first and another for the rest,
 * then sets relativeOffsetY. InitInGame ignores its skins and builds the in-game menu through
 * InitInGameIPhone. There a logo sits above four buttons that all report to one shared listener.
 * Font size, row spacing and button width adjustment differ between the iPhone and other devices.
 */
using Common.Constants;
using UnityEngine;

public class MainMenuHUD : DialogHUD
{
    public void InitNormal(GUISkin newGameSkin, GUISkin otherSkin, GUIButton.ButtonPressed onNewGame, GUIButton.ButtonPressed onHelp, GUIButton.ButtonPressed onClose, GUIButton.ButtonPressed onSettings, 
        GUIButton.ButtonPressed onLoaderboard, GUIButton.ButtonPressed onMoreGames)
    {
        AddButton(TextConstants.MAIN_MENU_NEW_GAME, newGameSkin.button, 0, DialogHUD.HorizontalAlignment.Center, onNewGame);
        AddButton(TextConstants.MAIN_MENU_HELP, otherSkin.button, 1, DialogHUD.HorizontalAlignment.Center, onHelp);
        AddButton(TextConstants.MAIN_MENU_SETTINGS, otherSkin.button, 2, DialogHUD.HorizontalAlignment.Center, onSettings);
        AddButton(TextConstants.MAIN_MENU_CLOSE, otherSkin.button, 3, DialogHUD.HorizontalAlignment.Center, onClose);

        // Vertical shift applied to the dialog as a fraction rather than in pixels.
        relativeOffsetY = 0.175f;
    }

    private void InitInGameIPhone(GUIButton.ButtonPressed listener)
    {
        // Loaded by resource name; the logo component simply gets whatever this load returns.
        var logo = Resources.Load("logo_large", typeof(Texture2D)) as Texture2D;
        var logoComp = new GUITextureComponent();
        logoComp.TextureImage = logo;

        if (iOSGUI.isIPhone())
        {
            // A 640 by 320 rect at (-320, -320) is centred on x = 0 and ends at y = 0, so the logo
            // sits directly above the dialog's origin.
            logoComp.Position = new Rect(-320, -320, 640, 320);
            AddComponent(logoComp);
            // Pushes the button rows down 100 units.
            offsetY = 100;

            // One GUIButtonIOS is reused for three colours. Each style is read right after its
            // Init call and before the next one.
            var buttonStyle = new GUIButtonIOS();
            buttonStyle.Init(GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Large);
            GUIStyle newGameStyle = buttonStyle.GuiStyle;
            buttonStyle.Init(GUIButtonIOS.ColorType.Orange, IOSFont.FontSize.Large);
            GUIStyle otherButtonStyle = buttonStyle.GuiStyle;
            buttonStyle.Init(GUIButtonIOS.ColorType.Blue, IOSFont.FontSize.Large);
            GUIStyle settingButtonStyle = buttonStyle.GuiStyle;
            // Row positions work out to 0, 1.8, 4.1 and 5.9; the offset adds an extra 0.5 gap
            // before the settings and main-menu buttons.
            float rowSpacing = 1.8f;

            const float offset = 0.5f;

            // Only the iPhone branch passes each returned button through AdjustDialogButtonWidth.
            iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.IN_GAME_MENU_CONTINUE.ToUpper(), newGameStyle, 0, DialogHUD.HorizontalAlignment.Center, listener));
            iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.HUD_GIVE_UP_BUTTON_LABEL.ToUpper(), otherButtonStyle, rowSpacing, DialogHUD.HorizontalAlignment.Center, listener));
            iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.IN_GAME_MENU_SETTINGS.ToUpper(), settingButtonStyle, (rowSpacing * 2.0f + offset), DialogHUD.HorizontalAlignment.Center, listener));
            iOSGUI.AdjustDialogButtonWidth(AddButton(TextConstants.IN_GAME_MAIN_MENU.ToUpper(), settingButtonStyle, (rowSpacing * 3.0f + offset), DialogHUD.HorizontalAlignment.Center, listener));
        }
        else
        {

            logoComp.Position = new Rect(-320, -320, 640, 320);
            AddComponent(logoComp);
            offsetY = 100;

            var buttonStyle = new GUIButtonIOS();
            buttonStyle.Init(GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Medium);
            GUIStyle newGameStyle = buttonStyle.GuiStyle;
            buttonStyle.Init(GUIButtonIOS.ColorType.Orange, IOSFont.FontSize.Medium);
            GUIStyle otherButtonStyle = buttonStyle.GuiStyle;
            buttonStyle.Init(GUIButtonIOS.ColorType.Blue, IOSFont.FontSize.Medium);
            GUIStyle settingButtonStyle = buttonStyle.GuiStyle;
            // Rows here are 0, 1.15, 2.5 and 3.65, a tighter layout for the medium font.
            float rowSpacing = 1.15f;
            const float offset = 0.2f;

            AddButton(TextConstants.IN_GAME_MENU_CONTINUE.ToUpper(), newGameStyle, 0, DialogHUD.HorizontalAlignment.Center, listener);
            AddButton(TextConstants.HUD_GIVE_UP_BUTTON_LABEL.ToUpper(), otherButtonStyle, rowSpacing, DialogHUD.HorizontalAlignment.Center, listener);
            AddButton(TextConstants.IN_GAME_MENU_SETTINGS.ToUpper(), settingButtonStyle, (rowSpacing * 2.0f + offset), DialogHUD.HorizontalAlignment.Center, listener);
            AddButton(TextConstants.IN_GAME_MAIN_MENU.ToUpper(), settingButtonStyle, (rowSpacing * 3.0f + offset), DialogHUD.HorizontalAlignment.Center, listener);
        }
    }

    public void InitInGame(GUISkin continueSkin, GUISkin newGameSkin, GUISkin otherSkin, GUIButton.ButtonPressed listener)
    {
        // The skin arguments are not used on this path; only the listener is passed on.
        InitInGameIPhone(listener);
    }
}
