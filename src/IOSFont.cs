using UnityEngine;

public class IOSFont : MonoBehaviour
{

    public enum FontSize
    {
        Small,
        Medium,
        Large
    }

    /// <summary>
    /// Any size other than Small or Medium falls through to the 60-point font.
    /// </summary>
    public static Font LoadFont(IOSFont.FontSize fontSize)
    {
        string str;
        if (fontSize == IOSFont.FontSize.Small)
        {
            str = "futurastdcondensedextrabd_iOS_20";
        }
        else if (fontSize == IOSFont.FontSize.Medium)
        {
            str = "futurastdcondensedextrabd_iOS_30";
        }
        else
        {
            str = "futurastdcondensedextrabd_iOS_60";
        }
        return Resources.Load(str, typeof(Font)) as Font;
    }
}
