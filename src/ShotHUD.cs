/*
 * Shows the current stroke count as a texture number beside a strokes label, and slides the whole
 * panel out of view when it should be hidden. The Shots setter updates the number, its color
 * relative to Par, and the visibility. Visible only starts an animation, which Render advances on
 * each repaint by moving currentOffsetFraction between 0 (shown) and 1 (hidden). Awake and Start
 * must both run before Shots is set: Awake creates the number component and Start fetches
 * GameState.instance. Start also registers for game state changes, which recompute visibility.
 */
using UnityEngine;


public class ShotHUD : GUITransform
{

    public int Par { get; set; }

    private bool animating;
    /// <summary>
    /// 0 means fully shown at the normal position, and 1 means fully hidden and shifted by
    /// visibleOffset.
    /// </summary>
    private float currentOffsetFraction;
    /// <summary>
    /// The negative bottom edge of the text rect, set by RebuildGUIPositions. Applying it shifts
    /// the panel up by its own bottom edge.
    /// </summary>
    private float visibleOffset;
    private float animationSpeed;

    private float maxX;

    private bool visible;

    private int shots;

    private GUITextureComponent shotsLabel;
    private GUITextComponent shootNumberTxt;
    private GUITextAnimated shootNumber;
    private GUIPosition shootPosition;

    private GameState gameState;

    private AnimationCurve curve;

    private GUITextureNumber shotNumberIOS;

    /// <summary>
    /// Computed lazily: a value of 0 triggers RebuildGUIPositions, which needs the text components
    /// passed to Awake.
    /// </summary>
    public float MaxX
    {
        get
        {
            if( maxX == 0 )
            {
                RebuildGUIPositions();
            }
            return maxX;
        }
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            // Only a real change restarts the animation, so assigning the same value again does
            // nothing.
            if( visible != value )
            {
                visible = value;
                animating = true;
            }
        }
    }

    public int Shots
    {
        set
        {
            if( value != shots)
            {
                bool showAnimation = shots > 0 && value > 0;
                shots = value;
                // Hidden when there are 0 strokes and during the scoreboard or leaderboard states,
                // and shown otherwise.
                Visible = shots != 0 && gameState.currentState!=GameState.GameStateType.Scoreboard && !(gameState.currentState == GameState.GameStateType.Leaderboard);

                // The color is judged against par: green below par, yellow at par, orange above.
                // For example, Par 3 with 4 shots shows orange.
                if (shots < Par) {
                    shotNumberIOS.TextColor = GUITextureNumber.NumberColor.Green;
                } else if (shots == Par) {
                    shotNumberIOS.TextColor = GUITextureNumber.NumberColor.Yellow;
                }else{
                    shotNumberIOS.TextColor = GUITextureNumber.NumberColor.Orange;
                }

                // Capped at 99, so 120 strokes are displayed as 99.
                shotNumberIOS.Number = Mathf.Min(99, shots);

                if (iOSGUI.isIPhone()){
                    // On iPhone, the number moves 20 left once it has two digits: x 244 for 0 to
                    // 9, and x 224 from 10.
                    shotNumberIOS.Position = new Vector2( shots< 10 ? 244 : 224, 10);
                }
            }
        }
    }

    public void Awake(GUITextComponent shootNumberTxt, GUITextAnimated shootNumber, GUIPosition shootPosition)
    {
        this.shootNumberTxt = shootNumberTxt;

        this.shootNumber = shootNumber;

        this.shootPosition = shootPosition;

        GUIGroup main = new GUIGroup();

        shotsLabel = new GUITextureComponent();
        shotsLabel.TextureImage = (Texture2D) Resources.Load("strokes"+(iOSGUI.isIPhone()?"_iphone":"_ipad"), typeof(Texture2D));
        int shotsLabelx = iOSGUI.isIPhone() ? -5 : 307;
        int shotsLabely = iOSGUI.isIPhone() ? 10 : 23;
        shotsLabel.Position = new Rect(shotsLabelx, shotsLabely, shotsLabel.TextureImage.width, shotsLabel.TextureImage.height);

        main.Add(shotsLabel);

        shotNumberIOS = new GUITextureNumber(iOSGUI.isIPhone() ? 64 : 32, GUITextureNumber.NumberColor.Green);
        shotNumberIOS.Number = 12;
        shotNumberIOS.Position = iOSGUI.isIPhone() ? new Vector2(224, 10) : new Vector2(430, 23);

        main.Add(shotNumberIOS);

        // The ease-in-out curve turns the linear fraction into a smoothed offset.
        this.curve = AnimationCurve.EaseInOut(0, 0, 1, 1);

        // Starts fully hidden. At speed 4, a full slide takes a quarter of a second.
        currentOffsetFraction = 1;
        animationSpeed = 4;

        this.Child = main;
    }
    
    public void Start()
    {
        gameState = GameState.instance;

		GameState.GameStateChangedHandler handler = GameStateUpdated;
        gameState.AddListener(handler);

        // Sets the field directly, so no slide animation starts and the panel stays hidden until
        // Shots changes.
        this.visible = false;

    }

    private void GameStateUpdated(GameState.GameStateType oldValue, GameState.GameStateType newValue)
    {
        Visible = shots != 0 && newValue !=GameState.GameStateType.Scoreboard && !(gameState.currentState == GameState.GameStateType.Leaderboard);
    }

    private float CalcOffsetX(){
        return 80;
    }

    /// <summary>
    /// Lays out the shot text and the number side by side, and stores visibleOffset and maxX. On
    /// iPhone the text starts at x 16, is 100 high, and is as wide as its text needs; for example,
    /// a 90-wide text puts the 100-wide number at x 106 and maxX at 206. On other devices,
    /// shootPosition's rect is centered on screen, moved 80 left, and followed by a 60-wide number.
    /// </summary>
    public void RebuildGUIPositions()
    {

        if (iOSGUI.isIPhone()){

            Rect position;
            position = new Rect(16, 0, 127, 100);

            float minWidth, maxWidth;
            shootNumberTxt.GuiStyle.CalcMinMaxWidth(new GUIContent(shootNumberTxt.Text), out minWidth, out maxWidth);
            position.width = maxWidth;
            shootNumberTxt.Position = position;

            visibleOffset = - position.yMax;

            position.x += position.width;
            position.width = 100;
            shootNumber.Position = position;

            maxX = position.xMax;
        }else{
            Rect position = shootPosition.GetRect();

            visibleOffset = - position.yMax;

            position.x = (GUIScreen.width - position.width)*0.5f - CalcOffsetX();
            shootNumberTxt.Position = position;

            position.x += position.width;
            position.width = 60;
            shootNumber.Position = position;

            maxX = position.xMax;
        }
    }

    public override void Render()
    {
        // The animation advances only during repaint events, so the other GUI events in the same
        // frame do not move it again.
        if( Event.current.type == EventType.repaint )
        {
            if( animating ){
                if( visible ){
                    // Moves toward 0 when shown and toward 1 when hidden. For example, a 0.05 s
                    // frame at speed 4 changes the fraction by 0.2.
                    currentOffsetFraction -= Time.deltaTime * animationSpeed;
                }else{
                    currentOffsetFraction += Time.deltaTime * animationSpeed;
                }

                // Clamping at either end stops the animation and snaps the panel to its exact end
                // position.
                if( currentOffsetFraction < 0 ){
                    currentOffsetFraction = 0;
                    animating = false;
                    Position = new Vector3(0, 0, 0);
                }else if( currentOffsetFraction > 1 )
                {
                    currentOffsetFraction = 1;
                    animating = false;
                    Position = new Vector3(0, visibleOffset, 0);
                }else{
                    Position = new Vector3(0, visibleOffset * curve.Evaluate(currentOffsetFraction), 0);
                }

            }

            // The children are drawn unless the panel is fully hidden.
            if( currentOffsetFraction < 1 )
            {
                base.Render();
            }
        }
    }

}
