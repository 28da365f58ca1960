/*
 * Shows the current hole information, and optionally the player name above it, in a top bar that
 * slides down into view and back up. Awake must be called first with the text components, their
 * layout and the shot HUD; it styles the texts, builds the child tree and places everything. Start
 * subscribes to game state changes, and MenuTrigger drives Show and Hide, which Render animates on
 * each repaint.
 */
using UnityEngine;

public class HoleInfoTopHUD : GUITransform {

    private const int IPHONE_MENU_BUTTON_X = 540;

    private GUITextComponent holeInfo;
    private GUIPosition infoPosition;
	private GUITextComponent holeInfoPlayer;

    private GameState gameState;

    // animation of the component
    private bool visible = false;
	private bool animating = false;
    private float visibleOffset;
    private float animationSpeed;      // Seconds to complete the animation
    private float currentOffsetFraction = 0;     // From 1 (invisible) to 0 (fully visible) - also used for animation
    private ShotHUD shotHud;
    private AnimationCurve curve;
	 
	private GUIStyle iPhoneStyle;
	private GUIStyle normalStyle;
	
	public string PlayerName 
	{
		set {
			this.holeInfoPlayer.Text = value;
			// On iPhone the bar spans only from the shot HUD's right edge to the menu button at x
			// 540. A name wider than that space uses the normal style; otherwise the iPhone style
			// is used.
			if (iOSGUI.isIPhone()) {
				float min, max;
				iPhoneStyle.CalcMinMaxWidth(new GUIContent(value),out min, out max);

				if (max > (IPHONE_MENU_BUTTON_X - shotHud.MaxX)) {
	                this.holeInfoPlayer.GuiStyle = normalStyle;
	            } else {
	                this.holeInfoPlayer.GuiStyle = iPhoneStyle;
	            }
	        }
	    }
		get {
			return holeInfoPlayer.Text;
		}
	}
	public string Text 
	{
		set {
			this.holeInfo.Text = value;
		}
	}
    public void Awake(GUITextComponent holeInfo,GUIPosition infoPosition, GUITextComponent holeInfoPlayer, ShotHUD shotHud) {
        holeInfo.ShadowColor = Color.white;
        holeInfo.ShadowWidth = 3;
		if (holeInfoPlayer != null) {
	        holeInfoPlayer.ShadowColor = Color.white;
	        holeInfoPlayer.ShadowWidth = 3;
		}     
	    if (iOSGUI.isIPhone()) {
			// measure the text width
			string text = TextConstants.HUD_HOLE_X_OF_Y.Replace("$HOLE_NO$","0").Replace("$HOLES_TOTAL$","9");
 	   	  	GUISkin font = Resources.Load("iOS_FontLargeOrange",typeof(GUISkin)) as GUISkin;
            normalStyle = holeInfo.GuiStyle;
			float min, max;
			font.label.CalcMinMaxWidth(new GUIContent(text),out min, out max);
			if (max < (IPHONE_MENU_BUTTON_X - shotHud.MaxX)) {
				holeInfo.GuiStyle = font.label;
			} 
            iPhoneStyle = font.label;
        }
		this.shotHud = shotHud;
        this.infoPosition = infoPosition;
        this.holeInfo = holeInfo;
		this.holeInfoPlayer = holeInfoPlayer;
		if (holeInfoPlayer != null) {
			GUIGroup group = new GUIGroup();
			group.Add(holeInfo);
			group.Add(holeInfoPlayer);
			Child = group;
		} else {
        	Child = holeInfo;
		}
        RebuildGUIPositions();
        animationSpeed = 4;
        // The bar starts fully hidden; at speed 4 a full slide takes a quarter of a second.
        currentOffsetFraction = 1;
        curve = AnimationCurve.EaseInOut(0.0f, 0.0f,1,1);
    }

    public void Start() {
        gameState = GameState.instance;
        gameState.AddListener(new GameState.GameStateChangedHandler(MenuTrigger));
    }

    public void RebuildGUIPositions() {
        Rect rect = infoPosition.GetRect();
        if (iOSGUI.isIPhone()) {
            rect = new Rect(shotHud.MaxX, rect.yMin, IPHONE_MENU_BUTTON_X - shotHud.MaxX, rect.height);
			if (holeInfoPlayer != null) {
				rect.y -= 6;
			}
        } else {
			rect.width += 30;
		}
		// split the rect into two parts
		if (holeInfoPlayer != null){
			// Each line gets three quarters of the rect height, so the two lines together take 1.5
			// times the original height.
			rect.height *= 0.75f;	
			holeInfoPlayer.Position = rect;
			Rect holeInfoRect = new Rect(rect);
			// The second line sits directly below the player line.
			holeInfoRect.y += rect.height;
			holeInfo.Position = holeInfoRect;
			// The offset is minus the bottom edge of the lowest line, so shifting by it moves the
			// content just above the screen. A rect at y 10 with height 40 gives lines at 10 and
			// 40, each 30 high, and an offset of -70.
			visibleOffset = -holeInfoRect.y-holeInfoRect.height;
		} else {
		    visibleOffset = -rect.y - rect.height;
			holeInfo.Position = rect;
		}
    }

    public override void Render() {
        // Only Repaint events advance the animation, so it steps once per frame rather than once
        // per GUI event.
        if (Event.current.type != EventType.Repaint)
        return;
        if (animating) {
            if (visible) {
                currentOffsetFraction -= Time.deltaTime * animationSpeed;
            } else {
                currentOffsetFraction += Time.deltaTime * animationSpeed;
            }
            if (currentOffsetFraction < 0) {
                currentOffsetFraction = 0;
                animating = false;
                this.Position = new Vector3(0,0,0);
            } else if (currentOffsetFraction > 1) {
                currentOffsetFraction = 1;
                animating = false;
                this.Position = new Vector3(0,visibleOffset,0);
            } else {
                this.Position = new Vector3(0,visibleOffset*curve.Evaluate(currentOffsetFraction),0);
            }
        }
        // At a fraction of exactly 1 the bar is fully off screen and nothing is drawn.
        if (currentOffsetFraction < 1) {
            base.Render();
        }

    }
    public void Show() {
        if (!visible) {
            visible = true;
            animating = true;
        }
    }
    public void Hide() {
        if (visible) {
            visible = false;
            animating = true;
        }
    }

    public void MenuTrigger(GameState.GameStateType oldState, GameState.GameStateType newState) {
        if (oldState == GameState.GameStateType.HoleOverview &&  newState == GameState.GameStateType.PlaceBall) {
            Show();
        } else if (newState == GameState.GameStateType.Scoreboard) {
            Hide();
        }
    }
}
