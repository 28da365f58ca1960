using UnityEngine;

public class GUILevelLoading : GUIComponent
{

    public const int levelLoadingSize = 128;

    public Rect Position { get; set; }

    public bool Enabled { get; set; }

    private Texture2D texture;

    /// <summary>
    /// Position x and y act as the rotation pivot, while width and height set the drawn size.
    /// </summary>
    public GUILevelLoading(Texture2D texture)
    {
        this.texture = texture;
        Enabled = true;
    }

    public override void Render()
    {
        if (Enabled)
        {
            Matrix4x4 matrix = GUI.matrix;
            float degreesPerSecond = 200f;
            // Spins at 200 degrees per second of Time.time, offset by half of the fixed
            // levelLoadingSize so a texture that wide turns about its centre.
            GUI.matrix = Matrix4x4.TRS(new Vector3(Position.x, Position.y, 0f), Quaternion.Euler(0f, 0f, Time.time * degreesPerSecond), Vector3.one) * Matrix4x4.TRS(new Vector3(-levelLoadingSize / 2f, -levelLoadingSize / 2f, -levelLoadingSize / 2f), Quaternion.identity, Vector3.one);
            GUI.DrawTexture(new Rect(0f, 0f, Position.width, Position.height), texture);
            GUI.matrix = matrix;
        }
    }
}
