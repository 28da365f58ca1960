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
        int num;
        // Width 1 uses the four edge neighbours. Any other width uses the four diagonals, always
        // offset by one pixel whatever the width.
        if (this.ShadowWidth == 1)
        {
            this.shadowRects = new Rect[4];
            num = 0;
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if ((i == 0 && j != 0) || (j == 0 && i != 0))
                    {
                        this.shadowRects[num] = new Rect((float)this.rect.xMin + (float)i, (float)this.rect.yMin + (float)j, this.rect.width, this.rect.height);
                        num++;
                    }
                }
            }
        }
        else
        {
            this.shadowRects = new Rect[4];
            num = 0;
            for (int k = -1; k <= 1; k++)
            {
                for (int l = -1; l <= 1; l++)
                {
                    if ((double)(Mathf.Abs(k) + Mathf.Abs(l)) == 2.0)
                    {
                        this.shadowRects[num] = new Rect((float)this.rect.xMin + (float)k, (float)this.rect.yMin + (float)l, this.rect.width, this.rect.height);
                        num++;
                    }
                }
            }
        }
    }

    public override void Render()
    {
        // Shadows are drawn first in ShadowColor so the foreground label covers them.
        if (this.ShadowWidth > 0)
        {
            GUI.color = this.ShadowColor;
            Rect[] array = this.shadowRects;
            for (int i = 0; i < array.Length; i++)
            {
                Rect position = array[i];
                GUI.Label(position, this.Text, this.GuiStyle);
            }
        }
        GUI.color = this.ForegroundColor;
        GUI.Label(this.rect, this.Text, this.GuiStyle);
    }
}
