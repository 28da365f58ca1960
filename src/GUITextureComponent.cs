/*
 * Draws TextureImage into Position, tinted by TextureColor, and passes the scale mode, alpha
 * blending and aspect ratio straight to GUI.DrawTexture. By default it stretches to fill with
 * blending on.
 */
using UnityEngine;

public class GUITextureComponent : GUIComponent
{

    public Texture TextureImage { get; set; }

    public Color TextureColor { get; set; }

    public Rect Position { get; set; }

    public ScaleMode Scale { get; set; }

    public bool Blend { get; set; }

    public float ImageAspect { get; set; }

    public GUITextureComponent()
    {
        TextureColor = Color.white;
        Scale = ScaleMode.StretchToFill;
        Blend = true;
        ImageAspect = 1f;
    }

    public override void Render()
    {
        GUI.color = TextureColor;
        GUI.DrawTexture(Position, TextureImage, Scale, Blend, ImageAspect);
    }
}
