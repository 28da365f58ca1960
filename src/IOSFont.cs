/*
 * Maps a font size choice to a font asset name and loads that font from Resources. Small, Medium
 * and Large pick the 20, 30 and 60 variants, and any other value falls back to the 60 one.
 */
using UnityEngine;

public class IOSFont : MonoBehaviour
{

    public enum FontSize
    {
        Small,
        Medium,
        Large
    }

    public static Font LoadFont(IOSFont.FontSize fontSize)
    {
        string fontName;
        if (fontSize == IOSFont.FontSize.Small)
        {
            fontName = "futurastdcondensedextrabd_iOS_20";
        }
        else if (fontSize == IOSFont.FontSize.Medium)
        {
            fontName = "futurastdcondensedextrabd_iOS_30";
        }
        else
        {
            fontName = "futurastdcondensedextrabd_iOS_60";
        }
        return Resources.Load(fontName, typeof(Font)) as Font;
    }
}
