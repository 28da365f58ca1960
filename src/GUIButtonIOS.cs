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

    /// <summary>
    /// Builds a fresh style per call, with normal and active states only, so hover and focus fall
    /// back to empty states.
    /// </summary>
    public void Init(GUIButtonIOS.ColorType color, IOSFont.FontSize fontSize = IOSFont.FontSize.Medium)
    {
        GUIStyle gUIStyle = new GUIStyle();
        gUIStyle.font = IOSFont.LoadFont(fontSize);
        // Overflow lets the background texture extend past the button rect, so the drawn image is
        // larger than the clickable area.
        gUIStyle.overflow = new RectOffset(14, 14, 0x22, 0x28);
        gUIStyle.border = new RectOffset(6, 6, 6, 4);
        gUIStyle.padding = new RectOffset(6, 6, 13, 3);
        gUIStyle.alignment = TextAnchor.MiddleCenter;
        GUIStyleState gUIStyleState = new GUIStyleState();
        GUIStyleState gUIStyleState2 = new GUIStyleState();
        // ColorType.None matches no case, so both backgrounds stay null and the button draws only
        // its text.
        switch (color)
        {
            case GUIButtonIOS.ColorType.Green:
                gUIStyleState.background = (Resources.Load("iOSgreenButton", typeof(Texture2D)) as Texture2D);
                gUIStyleState2.background = (Resources.Load("iOSgreenButton_down", typeof(Texture2D)) as Texture2D);
				break;

            case GUIButtonIOS.ColorType.Blue:
                gUIStyleState.background = (Resources.Load("iOSblueButton", typeof(Texture2D)) as Texture2D);
                gUIStyleState2.background = (Resources.Load("iOSblueButton_down", typeof(Texture2D)) as Texture2D);
				break;
            case GUIButtonIOS.ColorType.Orange:
                gUIStyleState.background = (Resources.Load("iOSorangeButton", typeof(Texture2D)) as Texture2D);
                gUIStyleState2.background = (Resources.Load("iOSorangeButton_down", typeof(Texture2D)) as Texture2D);
				break;
        }
        gUIStyleState.textColor = Color.white;
        gUIStyleState2.textColor = Color.white;
        gUIStyle.normal = gUIStyleState;
        gUIStyle.active = gUIStyleState2;
        base.GuiStyle = gUIStyle;
    }
}
