/*
 * Shows a non-negative integer as a row of digit textures. The constructor loads ten digit images
 * for each of three colours by size and colour name. Setting Number or TextColor rebuilds the
 * cached digit list, and Render draws that list left to right with overlapping spacing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUITextureNumber : GUIComponent
{

    public enum NumberColor
    {
        Orange,
        Green,
        Yellow
    }

    public Vector2 Position { get; set; }

    public GUITextureNumber.NumberColor TextColor
    {
        get
        {
            return this.numberColor;
        }
        set
        {
            if (numberColor != value)
            {
                numberColor = value;
                UpdateText();
            }
        }
    }

    public int Number
    {
        get
        {
            return this.number;
        }
        set
        {
            if (number != value)
            {
                // Negative input is stored as its absolute value, so -42 shows 42.
                number = Mathf.Abs(value);
                UpdateText();
            }
        }
    }

    /// <summary>
    /// Starts at -1 so that nothing shows until Number is set, and setting 0 first still counts as
    /// a change.
    /// </summary>
    private int number = -1;

    private Texture2D[][] textures;

    private List<Texture2D> currentNumber;

    private GUITextureNumber.NumberColor numberColor;

    public GUITextureNumber(int size, GUITextureNumber.NumberColor numberColor)
    {
        this.numberColor = numberColor;
        this.currentNumber = new List<Texture2D>();
        this.textures = new Texture2D[3][];
        for (int i = 0; i < 3; i++)
        {
            this.textures[i] = new Texture2D[10];
            string colorName;
            // Row order must match the NumberColor values (0 orange, 1 green, 2 yellow), since
            // UpdateText indexes the rows by the enum.
            if (i == 1)
            {
                colorName = "green";
            }
            else if (i == 0)
            {
                colorName = "orange";
            }
            else
            {
                colorName = "yellow";
            }
            for (int j = 0; j <= 9; j++)
            {
                this.textures[i][j] = (Resources.Load("number_" + size + "_" + colorName + "_" + j, typeof(Texture2D)) as Texture2D);
            }
        }
    }

    private void UpdateText()
    {
        this.currentNumber.Clear();
        // Peels digits from the lowest end and inserts each at the front, so 305 becomes textures
        // 3, 0, 5. A value of 0 yields the single digit 0.
        for (int i = this.number; i > 0 || (i == 0 && this.currentNumber.Count == 0); i /= 10)
        {
            int index = i % 10;
            this.currentNumber.Insert(0, this.textures[(int)this.numberColor][index]);
        }
    }

    public override void Render()
    {
        Vector2 pos = Position;
        for (int i = 0; i < this.currentNumber.Count; i++)
        {
            Texture2D digit = this.currentNumber[i];
            GUI.DrawTexture(new Rect(pos.x, pos.y, digit.width, digit.height), digit);
            // Each digit advances by 60% of its width, so neighbouring digits overlap; a 50-pixel
            // digit moves the next one 30 pixels right.
            pos.x += digit.width * 0.6f;
        }
    }
}
