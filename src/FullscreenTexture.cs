/*
 * Draws an assigned texture stretched over the whole screen on every GUI pass, tinted by a color
 * that Start sets to white at 20% alpha.
 */
using UnityEngine;

public class FullscreenTexture : MonoBehaviour 
{
	public Texture2D texture;
    public Color color;

    // Use this for initialization
    public void Start () 
    {
        color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
    }
    
    public void OnGUI()
    {
        if (texture != null)
        {
            // GUI.color tints every later GUI draw, so it is put back to white after the texture
            // is drawn.
            GUI.color = color;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
            GUI.color = Color.white;
        }
    }
}
