/*
 * Draws a button that stays selected within a group. Clicking it records the button in
 * ButtonGroup.selectedButton, and each button sharing that group object draws with
 * GuiStyleSelected when it is the recorded one and with GuiStyle otherwise. A click also passes
 * clickId, or Label when clickId is null, to ButtonListener. Each new instance gets its own group,
 * so buttons must be given a shared GUIButtonGroup to exclude each other.
 */
using System;
using UnityEngine;

public class GUIToggleButton : GUIComponent
{

    private Texture2D tex;

    private string label = string.Empty;

    public string clickId;

    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
            // Label and TextureLabel each rebuild guiContent, so whichever was set last is what
            // the button shows.
            this.guiContent = new GUIContent(this.label);
        }
    }

    public Texture2D TextureLabel
    {
        get
        {
            return this.tex;
        }
        set
        {
            this.tex = value;
            this.guiContent = new GUIContent(this.tex);
        }
    }

    public GUIStyle GuiStyle { get; set; }

    public GUIStyle GuiStyleSelected { get; set; }

    public Rect Position { get; set; }

    public GUIButton.ButtonPressed ButtonListener { get; set; }

    public Color LabelColor { get; set; }

    public GUIButtonGroup ButtonGroup { get; set; }

    private GUIContent guiContent;

    public GUIToggleButton()
    {
        LabelColor = Color.white;
        ButtonGroup = new GUIButtonGroup();
        guiContent = new GUIContent(label);
    }

    public override void Render()
    {
        Rect position = Position;

        if (IsButtonPressed())
        {
            position.y += 2f;
        }
        Color color = GUI.color;
        GUI.color = LabelColor;
        // Selection is read before drawing, so after a click the selected style appears from the
        // next GUI pass on.
        bool isSelected = this.ButtonGroup.selectedButton == this;
        GUIStyle style = isSelected ? GuiStyleSelected : GuiStyle;
        if (style == null)
        {
            Debug.LogError("Cannot render " + Label + " Missing guistyle for state " + (isSelected ? "selected" : "unselected"));

            return;
        }

        if (GUI.Button(position, this.guiContent, style))
        {
            this.ButtonGroup.selectedButton = this;
            if (ButtonListener != null)
            {
                this.ButtonListener(clickId ?? Label);
            }
        }
        GUI.color = color;
    }

    private bool IsButtonPressed()
    {
        return Input.GetMouseButton(0) && Position.Contains(GUIButton.GetMousePositionScreen());
    }
}
