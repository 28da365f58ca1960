/*
 * Holds a serializable GUI rect whose position is the rect's center, measured from an anchor
 * chosen by the two alignment values. GetRect converts it to screen coordinates using the
 * GUIScreen dimensions, and can treat position and size as fractions of the screen. GetRectRaw
 * returns the stored values unconverted, and Set copies every field from another instance.
 */
using UnityEngine;

[System.Serializable]
public class GUIPosition {
    public enum HorizontalAlignment {
        Left = 0,
        Center = 1,
        Right = 2,
    };
    public enum VerticalAlignment {
        Top = 0,
        Center = 1,
        Bottom = 2,
    };

    public bool relativePosition = false;
    public bool relativeSize = false;
    public float positionX;
    public float positionY;
    public float width;
    public float height;
    public HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center;
    public VerticalAlignment verticalAlignment = VerticalAlignment.Center;


    public Rect GetRect() {
		float x = positionX;
		float y = positionY;
		float w = width;
		float h = height;
		
        if (relativePosition) {
            x *= GUIScreen.width;
            y *= GUIScreen.height;
        }
        if (relativeSize) {
            w *= GUIScreen.width;
            h *= GUIScreen.width;
        }
        // Position is the center of the rect: with Center/Center alignment, position 0,0 and size
        // 100x50 on a 1024x768 screen, the origin is 512,384 and the rect starts at 462,359.
        Vector2 origin = GetOrigin();

        return new Rect(x  + origin.x - w * 0.5f, y  + origin.y - h * 0.5f, w, h);
    }
	public Rect GetRectRaw() {
		return new Rect(positionX,positionY,width,height);
	}
    private Vector2 GetOrigin() {
        float x;
        switch (horizontalAlignment) {
            case GUIPosition.HorizontalAlignment.Left:
                x = 0;
                break;
            case GUIPosition.HorizontalAlignment.Center:
                x = GUIScreen.width * 0.5f;
                break;
            case GUIPosition.HorizontalAlignment.Right:
            // Any value outside the declared ones anchors at the right edge, and likewise at the
            // bottom in the vertical switch below.
            default:
                x = GUIScreen.width;
                break;
        }
        float y;
        switch (verticalAlignment) {
            case GUIPosition.VerticalAlignment.Top:
                y = 0;
                break;
            case GUIPosition.VerticalAlignment.Center:
                y = GUIScreen.height * 0.5f;
                break;
            case GUIPosition.VerticalAlignment.Bottom:
            default:
                y = GUIScreen.height;
                break;
        }
        return new Vector2(x,y);
    }

    public void Set(GUIPosition pos) {
        horizontalAlignment = pos.horizontalAlignment;
        verticalAlignment = pos.verticalAlignment;
        relativePosition = pos.relativePosition;
        relativeSize = pos.relativeSize;
        positionX = pos.positionX;
        positionY = pos.positionY;
        width = pos.width;
        height = pos.height;
    }
}
