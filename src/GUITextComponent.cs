/*
 * Draws a label with an optional one-pixel outline. When ShadowWidth is above zero, the text is
 * drawn first in ShadowColor at four offset rectangles and then in ForegroundColor at Position.
 * The offset rectangles are rebuilt whenever Position or ShadowWidth is set, so Render only loops
 * over a cached array.
 */
using UnityEngine;

public class GUITextComponent : GUIComponent
{

    public string Text { get; set; }

    public Color ForegroundColor { get; set; }

    public Color ShadowColor { get; set; }

    public GUIStyle GuiStyle { get; set; }

    public int ShadowWidth
    {
        get
        {
            return this.shadowWidth;
        }
        set
        {
            this.shadowWidth = value;
            this.UpdateShadowRects();
        }
    }

    public Rect Position
    {
        get
        {
            return this.rect;
        }
        set
        {
            this.rect = value;
            this.UpdateShadowRects();
        }
    }

    private int shadowWidth;

    private Rect rect;

    private Rect[] shadowRects = new Rect[0];

    public GUITextComponent()
    {
        this.Text = string.Empty;
        this.ForegroundColor = Color.black;
        this.ShadowColor = Color.white;
        this.ShadowWidth = 0;
    }

    private void UpdateShadowRects()
    {
        int index;
        // A width of 1 offsets by one pixel left, up, down and right, in the order (x-1, y), (x,
        // y-1), (x, y+1), (x+1, y).
        if (this.ShadowWidth == 1)
        {
            this.shadowRects = new Rect[4];
            index = 0;
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if ((i == 0 && j != 0) || (j == 0 && i != 0))
                    {
                        this.shadowRects[index] = new Rect(this.rect.xMin + i, this.rect.yMin + j, this.rect.width, this.rect.height);
                        index++;
                    }
                }
            }
        }
        else
        {
            // Any other width, 0 included, uses the four diagonal one-pixel offsets, where |k| +
            // |l| is 2; a larger value never widens the offset.
            this.shadowRects = new Rect[4];
            index = 0;
            for (int k = -1; k <= 1; k++)
            {
                for (int l = -1; l <= 1; l++)
                {
                    if (Mathf.Abs(k) + Mathf.Abs(l) == 2)
                    {
                        this.shadowRects[index] = new Rect(this.rect.xMin + k, this.rect.yMin + l, this.rect.width, this.rect.height);
                        index++;
                    }
                }
            }
        }
    }

    public override void Render()
    {
        // A width of 0 skips the cached rects, though they are still built.
        if (this.ShadowWidth > 0)
        {
            GUI.color = this.ShadowColor;
            foreach (Rect position in this.shadowRects)
            {
                GUI.Label(position, this.Text, this.GuiStyle);
            }
        }
        GUI.color = this.ForegroundColor;
        GUI.Label(this.rect, this.Text, this.GuiStyle);
    }
}
