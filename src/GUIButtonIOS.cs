/*
 * Builds a GUIStyle for a button from a colour choice and a font size, and assigns it as the base
 * button's GuiStyle. Init loads a normal and a pressed background texture by name from Resources
 * for Green, Blue or Orange, while None leaves both backgrounds unset. Text is white in both
 * states and centred.
 */
using UnityEngine;

public class GUIButtonIOS : GUIButton
{

    public enum ColorType
    {
        Green,
        Blue,
        Orange,
        None
    }

    public void Init(GUIButtonIOS.ColorType color, IOSFont.FontSize fontSize = IOSFont.FontSize.Medium)
    {
        GUIStyle style = new GUIStyle();
        style.font = IOSFont.LoadFont(fontSize);
        // The overflow lets the background image extend past the button rectangle on every side,
        // most of all above and below.
        style.overflow = new RectOffset(14, 14, 34, 40);
        style.border = new RectOffset(6, 6, 6, 4);
        style.padding = new RectOffset(6, 6, 13, 3);
        style.alignment = TextAnchor.MiddleCenter;
        GUIStyleState normalState = new GUIStyleState();
        GUIStyleState activeState = new GUIStyleState();
        switch (color)
        {
            case GUIButtonIOS.ColorType.Green:
                // Resources.Load returns null for an unknown name, which leaves that state without
                // a background.
                normalState.background = (Resources.Load("iOSgreenButton", typeof(Texture2D)) as Texture2D);
                activeState.background = (Resources.Load("iOSgreenButton_down", typeof(Texture2D)) as Texture2D);
				break;

            case GUIButtonIOS.ColorType.Blue:
                normalState.background = (Resources.Load("iOSblueButton", typeof(Texture2D)) as Texture2D);
                activeState.background = (Resources.Load("iOSblueButton_down", typeof(Texture2D)) as Texture2D);
				break;
            case GUIButtonIOS.ColorType.Orange:
                normalState.background = (Resources.Load("iOSorangeButton", typeof(Texture2D)) as Texture2D);
                activeState.background = (Resources.Load("iOSorangeButton_down", typeof(Texture2D)) as Texture2D);
				break;
        }
        normalState.textColor = Color.white;
        activeState.textColor = Color.white;
        style.normal = normalState;
        style.active = activeState;
        base.GuiStyle = style;
    }
}
