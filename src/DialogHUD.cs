/*
 * Lays out dialog widgets (buttons, toggle buttons, labels and positioned components) in rows on a
 * grid centered on screen. Each Add method computes a rect from a row index and an alignment, adds
 * the widget to the shared GUIGroup, widens the tracked row range and calls Relayout. Relayout
 * moves the whole transform so the row block sits at the screen middle. Widget x positions are
 * relative to the horizontal center and y positions to the first row.
 */
using UnityEngine;

public class DialogHUD : GUITransform {
    /// <summary>
    /// The order of these members matters: width checks treat every value from SmallCenter on as
    /// small and every value from XSmall1 on as extra small.
    /// </summary>
    public enum HorizontalAlignment {
        Center = 0,
        Left,
        Right,
        SmallCenter,
        SmallLeft,
        SmallRight,
		
		XSmall1,
		XSmall2,
		XSmall3,
		XSmall4
    };
	
	private const int height = 80;
	private int paddingX;
	private int paddingY;
	
	protected float relativeOffsetY;
	public float offsetY = 0;
	
	private	GUIGroup components = new GUIGroup();
	private float minPositionY = float.MaxValue;
	private float maxPositionY = -float.MaxValue;
	
	private ScreenSizeListener screenSizeListener = new ScreenSizeListener();
	
	public DialogHUD()
	{
		Child = components;
	} 
	
	/// <summary>
	/// Padding is read when a widget's rect is computed, so set it before adding widgets.
	/// </summary>
	public void SetPadding(int paddingX, int paddingY)
	{
		this.paddingX = paddingX;
		this.paddingY = paddingY;
	}
	
	public void AddComponent(GUIComponent component)
	{
		components.Add(component);
	}
	public GUITransform AddComponent(GUIComponent component, float positionY, HorizontalAlignment hAlign)
	{
		GUITransform transform = new GUITransform();
		// Only the wrapper's position is set, from the rect's corner; the wrapped component keeps
		// its own size.
		transform.Child = component;
		
		components.Add(transform);
		
		Rect rect = GetPositionButton(positionY, hAlign);
		transform.Position = new Vector3(rect.x,rect.y,0);
		AdjustBoundaries(positionY);
		Relayout();
		return transform;
	}
		
	public GUIButton AddButton(string label, GUIStyle style, float positionY, HorizontalAlignment hAlign, GUIButton.ButtonPressed listener)
	{
        GUIButton button = new GUIButton();
        button.Label = label;
        button.GuiStyle = style;
        button.Position = GetPositionButton(positionY,hAlign);
		button.ButtonListener = listener;
		components.Add(button);
		AdjustBoundaries(positionY);
		Relayout();
		return button;
	}
	
    public GUIToggleButton AddToogleButton(Texture2D texture, GUIStyle styleNormal, GUIStyle styleSelected, float positionY, HorizontalAlignment hAlign, GUIButton.ButtonPressed listener)
    {
        GUIToggleButton button = new GUIToggleButton();
        button.TextureLabel = texture;
        button.GuiStyle = styleNormal;
        button.GuiStyleSelected = styleSelected;
        button.Position = GetPositionButton(positionY,hAlign);
        button.ButtonListener = listener;
        components.Add(button);
        AdjustBoundaries(positionY);
        Relayout();
        return button;
    }
  	public GUIToggleButton AddToogleButton(string label, GUIStyle styleNormal, GUIStyle styleSelected, float positionY, HorizontalAlignment hAlign, GUIButton.ButtonPressed listener)
		{
    	GUIToggleButton button = new GUIToggleButton();
	    button.Label = label;
		button.GuiStyle = styleNormal;
  	    button.GuiStyleSelected = styleSelected;
    	button.Position = GetPositionButton(positionY,hAlign);
	    button.ButtonListener = listener;
    	components.Add(button);
    	AdjustBoundaries(positionY);
	    Relayout();
		return button;
    }
	
	
		
	public GUITextComponent AddLabel(string labelText, GUIStyle style, float positionY, HorizontalAlignment hAlign)
	{
		GUITextComponent component = new GUITextComponent();
		component.Text = labelText;
		component.GuiStyle = style;
		component.ForegroundColor = ColorConstants.DARK_GRAY;
		component.Position = GetPositionLabel(positionY, hAlign);
        component.ShadowWidth = 2;

		components.Add(component);
		
		AdjustBoundaries(positionY);
		Relayout();
		return component;
	}
	
	private void AdjustBoundaries(float positionY)
	{
		// Stores one past the lowest row, so max minus min is the number of rows spanned; rows 0
		// and 2 give a span of 3.
		maxPositionY = Mathf.Max(maxPositionY, positionY+1);
		minPositionY = Mathf.Min(minPositionY, positionY);
	}
	
	protected Rect GetPositionLabel(float positionY, HorizontalAlignment hAlign)
	{
		int width = 350;
		if (hAlign >= HorizontalAlignment.SmallCenter)
		{
			width = 200;
		}
		float x = GetHorizontalOffset(hAlign, width, paddingX);
		Rect rect = new Rect(x, (height + paddingY) * positionY, width,height);
		return rect;
	}
		
	private Rect GetPositionButton(float positionY, HorizontalAlignment hAlign)
	{
		int width = 250;
		if (hAlign >= HorizontalAlignment.XSmall1)
		{
			width = 75;
		} 
		else if (hAlign >= HorizontalAlignment.SmallCenter)
		{
			width = 200;
		}
		else if (hAlign == HorizontalAlignment.Center)
		{
			width = 300;
		}
		float x = GetHorizontalOffset(hAlign, width, paddingX);
		// Each row takes height plus paddingY; with paddingY 20, row 2 starts at y 200.
		Rect rect = new Rect(x, (height + paddingY) * positionY, width, height);
		return rect;
	}
	
	private float GetHorizontalOffset(HorizontalAlignment hAlign, int width, int padding)
	{
		float x = 0;
		
		if (hAlign == HorizontalAlignment.Center || hAlign == HorizontalAlignment.SmallCenter)
		{
			x = -0.5f * width;
		}	
		else if (hAlign == HorizontalAlignment.Left)
		{
			// Left and Right sit on either side of the center with a gap of padding; width 250 and
			// padding 20 give x -260 and 10, with edges at -10 and 10.
			x = -(width + padding*0.5f);
		}
		else if (hAlign == HorizontalAlignment.Right)
		{
			x = padding*0.5f;
		} 
		else if (hAlign == HorizontalAlignment.SmallLeft)
		{
			x = -(width*1.5f+padding);
		}
		else if (hAlign == HorizontalAlignment.SmallRight)
		{
			x = width*0.5f+padding;
		} 
		else if (hAlign == HorizontalAlignment.XSmall1 || hAlign == HorizontalAlignment.XSmall2 || hAlign == HorizontalAlignment.XSmall3 || hAlign == HorizontalAlignment.XSmall4)
		{
			// The four extra-small columns are symmetric around the center: width 75 and padding
			// 20 give x -180, -85, 10 and 105, with 20-unit gaps.
			int column = hAlign == HorizontalAlignment.XSmall1 ? 0 : hAlign == HorizontalAlignment.XSmall2 ? 1 : hAlign == HorizontalAlignment.XSmall3 ? 2 : 3;
			x = -(width* 2 + padding* 1.5f) + (width + padding)*column;
		}
		return x;
	}
	
	public void Relayout()
	{
		// Total block height is rows times 80 plus the gaps between rows; three rows with paddingY
		// 20 give 280. Half of that is subtracted to center the block, then offsetY and
		// relativeOffsetY shift it.
		float height = (maxPositionY-minPositionY)*80+(maxPositionY-minPositionY-1)*paddingY;
		float y = -height*0.5f+offsetY;
		Position = new Vector3(GUIScreen.width * 0.5f, GUIScreen.height * (0.5f+relativeOffsetY) + y, 0);
	}
	
	public override void Render()
	{
	    if (screenSizeListener.IsScreenSizeChanged())
		{
		    Relayout();
		}
		base.Render();
	}
}
