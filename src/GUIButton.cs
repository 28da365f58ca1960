/*
 * Draws a clickable button and reports clicks. While Enabled, Render shifts the rectangle down by
 * ClickMoveOffsetY when the left mouse button is held over it, and applies ContentColor and
 * LabelColor for the GUI.Button call. It draws LabelTexture when one is set, or else Label, and
 * then restores the previous colours. A click passes ClickID, or Label when ClickID is null, to
 * ButtonListener.
 */
using System;
using UnityEngine;

public class GUIButton : GUIComponent
{

    public delegate void ButtonPressed(string buttonLabel);

    public string Label { get; set; }

    public GUIStyle GuiStyle { get; set; }

    public Rect Position { get; set; }

    public GUIButton.ButtonPressed ButtonListener { get; set; }

    public Color LabelColor { get; set; }

    public bool Enabled { get; set; }

    public Texture LabelTexture { get; set; }

    public Color ContentColor { get; set; }

    public int ClickMoveOffsetY { get; set; }

    public string ClickID { get; set; }

    public GUIButton()
    {
        LabelColor = Color.white;
        Enabled = true;
        ContentColor = Color.white;
        ClickMoveOffsetY = 2;
    }

    public override void Render()
    {
        if (Enabled)
        {
            Rect position = Position;
            if (IsButtonPressed())
            {
                position.y += this.ClickMoveOffsetY;
            }
            Color contentColor = GUI.contentColor;
            Color color = GUI.color;
            GUI.contentColor = this.ContentColor;
            GUI.color = this.LabelColor;
            bool clicked;
            if (LabelTexture != null)
            {
                clicked = GUI.Button(position, LabelTexture, GuiStyle);
            }
            else
            {
                clicked = GUI.Button(position, Label, GuiStyle);
            }
            if (clicked && this.ButtonListener != null)
            {
                this.ButtonListener(ClickID ?? Label);
            }
            GUI.contentColor = contentColor;
            GUI.color = color;
        }
    }

    private bool IsButtonPressed()
    {
        return Input.GetMouseButton(0) && Position.Contains(GetMousePositionScreen());
    }

    /// <summary>
    /// Flips Unity's bottom-up mouse y into top-down GUI space and divides by GUIScreen.Scale; e.g.
    /// screen height 1136, mouse y 100 and scale 2 give y 518.
    /// </summary>
    public static Vector3 GetMousePositionScreen()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.y = Screen.height - mousePosition.y;
        return mousePosition / GUIScreen.Scale;
    }
}
