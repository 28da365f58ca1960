/*
 * Wraps a text component in a transform so the text can be scaled about its own centre. It
 * animates a text change by shrinking the old text to nothing, swapping in the new text and
 * colour, and then growing the text back. Position, style, text, colours and shadow width pass
 * through to the inner text component, while Scale goes to the transform. The animation advances
 * only on Repaint events, so extra events in one frame do not speed it up, but every event still
 * draws through the pushed matrix.
 */
using UnityEngine;

public class GUITextAnimated : GUIComponent
{

    private enum AnimationState
    {
        NOT_ANIMATING,
        HIDE,
        SHOW
    }

    public float Scale
    {
        get
        {
            return this.textTransform.Scale.x;
        }
        set
        {
            this.textTransform.Scale = new Vector3(value, value, value);
        }
    }

    public Rect Position
    {
        get
        {
            return this.textComponent.Position;
        }
        set
        {
            // Stores the rectangle centred on the origin and moves the transform to the
            // rectangle's centre, so scaling shrinks the text toward its middle; e.g. (10, 20,
            // 100, 40) gives a local rect of (-50, -20, 100, 40) and a transform at (60, 40).
            float halfWidth = value.width * 0.5f;
            float halfHeight = value.height * 0.5f;
            this.textComponent.Position = new Rect(-halfWidth, -halfHeight, value.width, value.height);
            this.textTransform.Position = new Vector3(halfWidth + value.x, halfHeight + value.y, 0f);
        }
    }

    public GUIStyle GuiStyle
    {
        get
        {
            return this.textComponent.GuiStyle;
        }
        set
        {
            this.textComponent.GuiStyle = value;
        }
    }

    public string Text
    {
        get
        {
            return this.textComponent.Text;
        }
        set
        {
            this.textComponent.Text = value;
        }
    }

    public Color ForegroundColor
    {
        get
        {
            return this.textComponent.ForegroundColor;
        }
        set
        {
            this.textComponent.ForegroundColor = value;
        }
    }

    public Color ShadowColor
    {
        get
        {
            return this.textComponent.ShadowColor;
        }
        set
        {
            this.textComponent.ShadowColor = value;
        }
    }

    public int ShadowWidth
    {
        get
        {
            return this.textComponent.ShadowWidth;
        }
        set
        {
            this.textComponent.ShadowWidth = value;
        }
    }

    private GUITextAnimated.AnimationState animationState;

    private float animationTimer;

    private float animationDurationInverse;

    private Color animatedColor;

    private string animationText;

    private GUITextComponent textComponent = new GUITextComponent();

    private GUITransform textTransform = new GUITransform();

    public GUITextAnimated()
    {
        this.Scale = 1f;
    }

    public void AnimatedTextChange(string text, Color animatedColor, float duration)
    {
        // Each half of the animation covers a timer range of 1, so the rate is doubled: a duration
        // of 0.5 gives 4 per second, which is 0.25 seconds for each half.
        this.animationDurationInverse = 1f / duration * 2f;
        this.animationText = text;
        this.animationTimer = 1f;
        this.animatedColor = animatedColor;
        this.animationState = GUITextAnimated.AnimationState.HIDE;
    }

    public override void Render()
    {
        if (Event.current.type == EventType.Repaint)
        {
            if (this.animationState == GUITextAnimated.AnimationState.HIDE)
            {
                this.animationTimer -= Time.deltaTime * this.animationDurationInverse;
                if (this.animationTimer <= 0f)
                {
                    this.animationState = GUITextAnimated.AnimationState.SHOW;
                    this.Text = this.animationText;
                    this.ForegroundColor = this.animatedColor;
                    // Restarts growth just above zero; the Scale assignment below uses this value,
                    // so the swapped text draws at a tiny size in this frame.
                    this.animationTimer = 0.001f;
                }
                this.Scale = this.animationTimer;
            }
            else if (this.animationState == GUITextAnimated.AnimationState.SHOW)
            {
                this.animationTimer += Time.deltaTime * this.animationDurationInverse;
                if (this.animationTimer >= 1f)
                {
                    this.animationState = GUITextAnimated.AnimationState.NOT_ANIMATING;
                    this.animationTimer = 1f;
                }
                this.Scale = this.animationTimer;
            }
        }
        this.textTransform.PushGUIMatrix();
        this.textComponent.Render();
        this.textTransform.PopGUIMatrix();
    }
}
