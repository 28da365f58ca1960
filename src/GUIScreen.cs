/*
 * Provides a resolution-independent GUI coordinate space whose width is fixed at 640 units on
 * iPhone and 768 otherwise. Every accessor recomputes the scale from Screen.width first, so width,
 * height, the mouse conversions and the scaling transform follow the current screen size.
 */
using UnityEngine;

public static class GUIScreen
{

    private static float scale = 1f;

    public static float Scale
    {
        get
        {
            GUIScreen.UpdateScale();
            return GUIScreen.scale;
        }
        set
        {
            GUIScreen.UpdateScale();
            GUIScreen.scale = value;
        }
    }

    public static float height
    {
        get
        {
            GUIScreen.UpdateScale();
            return Screen.height / GUIScreen.scale;
        }
    }

    public static float width
    {
        get
        {
            GUIScreen.UpdateScale();
            return Screen.width / GUIScreen.scale;
        }
    }

    public static GUITransform CreateScalingTransform()
    {
        GUITransform transform = new GUITransform();
        GUIScreen.UpdateScale();
        transform.Scale = new Vector3(GUIScreen.scale, GUIScreen.scale, GUIScreen.scale);
        return transform;
    }

    public static Vector2 TransformMousePosition(Vector2 mousePosition)
    {
        GUIScreen.UpdateScale();
        return mousePosition / GUIScreen.scale;
    }

    public static Vector3 TransformMousePosition(Vector3 mousePosition)
    {
        GUIScreen.UpdateScale();
        return mousePosition / GUIScreen.scale;
    }

    private static void UpdateScale()
    {
        if (iOSGUI.isIPhone())
        {
            // For example, a 1280-pixel-wide iPhone screen gives scale 2, so width reads 640 and a
            // height of 2272 pixels reads 1136.
            GUIScreen.scale = Screen.width / 640f;
        }
        else
        {
            GUIScreen.scale = Screen.width / 768f;
        }
    }
}
