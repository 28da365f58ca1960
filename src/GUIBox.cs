/*
 * Draws an empty box at Position on each Render, with GuiStyle when set and Unity's default box
 * style otherwise.
 */
using UnityEngine;

public class GUIBox : GUIComponent
{

    public Rect Position { get; set; }

    public GUIStyle GuiStyle { get; set; }

    public GUIBox()
    {
    }

    public override void Render()
    {
        if (GuiStyle != null)
        {
            GUI.Box(Position, string.Empty, GuiStyle);
        }
        else
        {
            GUI.Box(Position, string.Empty);
        }
    }
}
