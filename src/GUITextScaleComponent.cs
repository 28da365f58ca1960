/*
 * Draws the label enlarged by Scale while dividing the rectangle by Scale, so only the glyph size
 * changes: with Scale 2, x 100 becomes local 50 and is drawn at 100.
 */
using UnityEngine;

public class GUITextScaleComponent : GUITextComponent
{

    public float Scale { get; set; }

    public GUITextScaleComponent()
    {
        Scale = 1f;
    }

    public override void Render()
    {
        Matrix4x4 matrix = GUI.matrix;
        GUI.matrix *= Matrix4x4.Scale(new Vector3(Scale, Scale, Scale));
        GUI.color = ForegroundColor;
        Rect position = Position;
        position.width /= Scale;
        position.height /= Scale;
        position.x /= Scale;
        position.y /= Scale;
        GUI.Label(position, Text, GuiStyle);
        GUI.matrix = matrix;
    }
}
