/*
 * Static helpers shared by the iOS screens. They detect the device from the screen aspect ratio
 * and build dark backgrounds, title textures or text, and back and restore buttons. Each loads its
 * skin, font or texture from Resources and picks iPhone or iPad sizes.
 */
using System;
using UnityEngine;

public class iOSGUI
{
	public static bool isIPhone()
    {
        // A width-to-height ratio below 0.74 counts as iPhone: 640x960 gives 0.667 (true), while
        // 768x1024 gives 0.75 (false).
        return (float)Screen.width / Screen.height < 0.740f;
    }

    public static bool isIPhone5()
    {
        // The truncated percentage must be exactly 56; for example, 640x1136 gives 56.33, which
        // truncates to 56.
        return (int)(Screen.width * 100.0f / Screen.height) == 56;
    }

    public static GUIBox CreateDarkBackground(Rect rect)
    {
        GUISkin skin = (GUISkin) Resources.Load("iOS_PlayersBackground", typeof(GUISkin));
        GUIStyle backgroundStyle = skin.label;
        return new GUIBox() {
            Position = rect,
            GuiStyle = backgroundStyle
        };
    }

    /// <summary>
    /// Maps the known title constants to texture names plus a device suffix, and centers the
    /// texture horizontally 32 or 58 from the top. An unknown title is logged, once more in debug
    /// builds, and the component is returned with no texture or position set.
    /// </summary>
    public static GUITextureComponent CreateTitleTexture(string titleStr)
    {
        GUITextureComponent title = new GUITextureComponent();

        string titleTxt = null;

        if( titleStr.Equals( TextConstants.MAIN_MENU_LEADERBOARD ) )
        {
            titleTxt = "title_highscores";
        }
        else if( titleStr.Equals( TextConstants.IN_GAME_MENU_SETTINGS ) )
        {
            titleTxt = "title_settings";
        }
        else if( titleStr.Equals( TextConstants.MORE_GAMES_TITLE ) )
        {
            titleTxt = "title_more_games";
        }
        else if( titleStr.Equals( TextConstants.INSTRUCTIONS_TITLE ) )
        {
            titleTxt = "title_instructions";
        }
        else if( titleStr.Equals( TextConstants.SELECT_LEVEL_TITLE ) )
        {
            titleTxt = "title_choose_level";
        }
        else if( titleStr.Equals( TextConstants.SELECT_PLAYERS_NEW_GAME ) )
        {
            titleTxt = "title_players";
        }
        else if( Debug.isDebugBuild )
        {
            Debug.Log( titleStr + " not found (CreateTitleTexture)" );
        }
        
        if( titleTxt != null )
        {
            titleTxt +=  iOSGUI.isIPhone()?"_iphone":"_ipad";

            title.TextureImage = (Texture2D) Resources.Load(titleTxt, typeof(Texture2D));
            int yOffset = iOSGUI.isIPhone()?32:58;
            title.Position =  new Rect( (GUIScreen.width - title.TextureImage.width)/2, yOffset, title.TextureImage.width, title.TextureImage.height );
        }
        else
        {
            Debug.LogError( "Cannot find " + titleStr + " as title" );
        }

        return title;
    }

    public static GUITextComponent CreateTitle(string titleStr)
    {
        GUISkin fontXLarge = (GUISkin) Resources.Load("iOS_FontXLargeOrange", typeof(GUISkin));
        GUIStyle orangeXLarge = fontXLarge.label;
        // The skin style is copied before its font is swapped, so the shared skin stays unchanged.
        if (iOSGUI.isIPhone()){
            orangeXLarge = new GUIStyle(orangeXLarge);
            orangeXLarge.font = (Font) Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font));
        }
            
        GUITextComponent title = new GUITextComponent();
        title.Text = titleStr.ToUpper();
        title.ShadowWidth = 2;
        // Spans the full screen width and is 77 high.
        title.Position = new Rect( 0, iOSGUI.isIPhone() ? 30 : 60, GUIScreen.width, 77 );
        title.GuiStyle = orangeXLarge;
        title.ForegroundColor = ColorConstants.DARK_GRAY;

        return title;
    }

    /// <summary>
    /// Sizes the button to its label. The -1 width is replaced by the style's maximum text width,
    /// then the rect grows 9 left, 7 right, 6 up and 11 down. For example, on iPad with a 60-wide
    /// label, (13, 12, 60, 42) becomes (4, 6, 76, 59).
    /// </summary>
    public static GUIButton CreateBack(GUIButton.ButtonPressed listener)
    {
        string styleBtnName = iOSGUI.isIPhone()?"iOS_GrayButtonIPhone":"iOS_GrayButton";
        GUISkin backButtonStyleSkin = (GUISkin) Resources.Load(styleBtnName, typeof(GUISkin));
        GUIStyle backButtonStyle = backButtonStyleSkin.button;

        // The style is copied only when its font is changed, so the skin's own button style is not
        // edited.
        if (iOSGUI.isIPhone()){
            backButtonStyle = new GUIStyle(backButtonStyle);
            backButtonStyle.font = (Font) Resources.Load("futurastdcondensedextrabd_iOS_30", typeof(Font));
        }

        GUIButton back = new GUIButton();
        back.GuiStyle = backButtonStyle;
        back.Label= TextConstants.BACK_BUTTON;
        back.ButtonListener = listener;

        Rect rect = new Rect(13, 12, -1, 42);
        if (iOSGUI.isIPhone()) {
            rect = new Rect(20, 27, -1, 66);
        }

        float minWidth, maxWidth;
        backButtonStyle.CalcMinMaxWidth(new GUIContent(TextConstants.BACK_BUTTON), out minWidth, out maxWidth);
        rect.width = maxWidth;

        int addX = 9;
        int addRight= 7;
        int addY = 6;
        int addBottom = 11;
        
        rect.x -= addX;
        rect.width += addX + addRight;
        rect.y -= addY;
        rect.height += addY + addBottom;

        back.Position =rect;

        return back;
    }
            
    /// <summary>
    /// Uses the same sizing as CreateBack, but keeps the skin's font and places the button at the
    /// right edge.
    /// </summary>
    public static GUIButton CreateRestore(GUIButton.ButtonPressed listener)
    {
        string styleBtnName = iOSGUI.isIPhone()?"iOS_GrayButtonIPhone":"iOS_GrayButton";
        GUISkin restoreButtonStyleSkin = (GUISkin) Resources.Load(styleBtnName, typeof(GUISkin));
        GUIStyle restoreButtonStyle = restoreButtonStyleSkin.button;

        GUIButton restore = new GUIButton();
        restore.ClickMoveOffsetY = 0;
        restore.GuiStyle = restoreButtonStyle;
        restore.Label= TextConstants.SELECT_LEVEL_RESTORE_BUY;
        restore.ButtonListener = listener;

        Rect rect = new Rect(13, 12, -1, 42);
        if (iOSGUI.isIPhone()) {
            rect = new Rect(20, 27, -1, 66);
        }

        float minWidth, maxWidth;
        restoreButtonStyle.CalcMinMaxWidth(new GUIContent(TextConstants.SELECT_LEVEL_RESTORE_BUY), out minWidth, out maxWidth);
        rect.width = maxWidth;

        int addX = 9;
        int addRight= 7;
        int addY = 6;
        int addBottom = 11;
        
        rect.x -= addX;
        rect.width += addX + addRight;
        rect.y -= addY;
        rect.height += addY + addBottom;

        // Mirrors x so that the right margin equals the left margin of the back button. For
        // example, screen width 1024, x 4 and width 76 give x 944.
        rect.x = GUIScreen.width - rect.x - rect.width;

        restore.Position =rect;

        return restore;
    }
    
    /// <summary>
    /// Widens by 160 and shifts left by 80, so the horizontal center stays put, and doubles the
    /// height downward from the same top. For example, (100, 50, 200, 40) becomes (20, 50, 360,
    /// 80).
    /// </summary>
    public static void AdjustDialogButtonWidth(GUIButton comp){
        Rect position = comp.Position;
        position.width += 160;
        position.height *=2;
        position.x -= 80;
        comp.Position = position;
    }

}
