/*
 * Lays out the four level leaderboards side by side and pages between them horizontally, following
 * the selected value of the shared MoveLeftRight. Each board is a LeaderboardInstanceHUD under its
 * own offset transform. All the boards sit in one group under leaderboardTranslate, whose position
 * Update rewrites every frame. On phone, a SwipeListener also scrolls that group vertically, and
 * the first clear gesture of a touch decides whether vertical scrolling follows. Update also stops
 * drawing boards that lie away from the current view.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardHUD : GUIGroup
{
    private enum MovementState
    {
        Init, Cancelled, Moving
    };
	
	private MoveLeftRight moveLeftRight;
	private LeaderboardGUI leaderboardGUI;

    private GUIButton closeButton;
	private GUITransform leaderboardTranslate = new GUITransform();
	/// <summary>
	/// One entry per loaded leaderboard. Update addresses entries 0 to 3, so four are expected.
	/// </summary>
	public LeaderboardInstanceHUD[] leaderBoardInstances;

	private SwipeListener swipeListener;
    private float offsetY;

    private MovementState movmentState;
    private Vector3 totalMovement;

	/// <summary>
	/// Gap between boards; lowered to 40 on phone before any board is placed.
	/// </summary>
	public int PADDING = 100;
    /// <summary>
    /// Starts at a value that selected never holds, so the first Update always sets board
    /// visibility.
    /// </summary>
    private float lastSelected = -999;

    private Rect leftPosition = new Rect();
    private Rect rightPosition = new Rect();

    public LeaderboardHUD(LeaderboardGUI leaderboardGUI, GUIButton.ButtonPressed onBack)
    {
        if (iOSGUI.isIPhone())
        {
            PADDING = 40;
            swipeListener = new SwipeListener();
        }

        this.leaderboardGUI = leaderboardGUI;
        moveLeftRight = leaderboardGUI.moveLeftRight;

        List<Leaderboard> leaderBoards = GetLeaderboard();
		
		GUISkin xLargeOrange = Resources.Load("iOS_FontXLargeOrange", typeof(GUISkin)) as GUISkin;
		GUISkin largeOrange = Resources.Load("iOS_FontLargeOrange", typeof(GUISkin)) as GUISkin;
		GUISkin grayButton = Resources.Load("iOS_GrayButton", typeof(GUISkin)) as GUISkin;

		// Content
		GUISkin mediumBlue = Resources.Load("iOS_FontMediumBlue", typeof(GUISkin)) as GUISkin;
		GUISkin largeBlue = Resources.Load("iOS_FontLargeBlue", typeof(GUISkin)) as GUISkin;
        GUISkin highlightLabel = Resources.Load("iOS_LeaderboardHighlightLabel", typeof(GUISkin)) as GUISkin;

        GUIGroup guiGroup = new GUIGroup();
        float closeMarginX = (GUIScreen.width - LeaderboardInstanceHUD.WIDTH) / 2f;

        leaderBoardInstances = new LeaderboardInstanceHUD[leaderBoards.Count];

        for (int i = 0; i < leaderBoards.Count; i++)
        {
            Leaderboard leaderBoard = leaderBoards[i];

            int levelIndex = leaderBoard.LevelIndex;
            if(Debug.isDebugBuild) {
                Debug.Log("levelIndex " + levelIndex + " leaderboardGUI.levelPreviews " + leaderboardGUI.levelPreviews.Length);
            }
            // levelPreviews is indexed with LevelIndex - 1, so level 1 uses element 0.
            LeaderboardInstanceHUD leaderBoardInstanceHUD = new LeaderboardInstanceHUD(leaderBoard, largeOrange.label, largeOrange.customStyles[0],
                                                                mediumBlue.GetStyle("AlignLeft"), mediumBlue.GetStyle("AlignRight"),
                                                                largeBlue.GetStyle("AlignLeft"), largeBlue.GetStyle("AlignRight"), highlightLabel.box, 
                                                                leaderboardGUI.levelPreviews[levelIndex - 1], leaderboardGUI.levelPreviewSize);

            leaderBoardInstances[i] = leaderBoardInstanceHUD;

            GUITransform transform = new GUITransform();
            // Board i starts at i × (WIDTH + PADDING) plus a margin that centres a board on
            // screen. For example, on tablet with a 768-wide screen, board 1 starts at 650 + 109 =
            // 759.
            transform.Position = new Vector3( (LeaderboardInstanceHUD.WIDTH + PADDING) * i + closeMarginX, 0, 0);
            transform.Child = leaderBoardInstanceHUD;
            guiGroup.Add(transform);
        }

        leaderboardTranslate.Child = guiGroup;

        // Set after every board is built, because each LeaderboardInstanceHUD constructor may
        // raise the static TOTAL_HEIGHT.
        leaderboardGUI.contentPosition.height = LeaderboardInstanceHUD.TOTAL_HEIGHT;
        Add(leaderboardTranslate);

		closeButton = iOSGUI.CreateBack(onBack);

		Add (closeButton);

        GUITextureComponent title = iOSGUI.CreateTitleTexture(TextConstants.MAIN_MENU_LEADERBOARD);
        Add(title);

        UpdatePosition(); 
    }

    private void UpdatePosition()
    {
        Vector3 position = leaderboardTranslate.Position;

        if (iOSGUI.isIPhone())
        {
            // Same value as the upper clamp in Update, so the phone view starts scrolled to the
            // top.
            position.y = 129;
        }
        else
        {
            position.y = leaderboardGUI.contentPosition.GetRect().y;
        }

        leaderboardTranslate.Position = position;
    }

    public void Update()
    {
        float selected = moveLeftRight.selected;
        if (lastSelected != selected)
        {
            lastSelected = selected;

            // Each board draws only while selected lies near it. At 1.5, boards 1 and 2 are on and
            // boards 0 and 3 are off; at exactly 1, only board 1 is on.
            leaderBoardInstances[0].Enabled = selected < 0.98f;
            leaderBoardInstances[1].Enabled = selected > 0.01f && selected < 1.98f;
            leaderBoardInstances[2].Enabled = selected > 1.02f && selected < 2.98f;
            leaderBoardInstances[3].Enabled = selected > 2.02f;
        }

        // Shifts the row left by one board step per unit of selected. With tablet padding,
        // selected 2 gives -2 × 650 = -1300.
        float x = -selected * (LeaderboardInstanceHUD.WIDTH + PADDING);

        if (iOSGUI.isIPhone())
        {
            swipeListener.Update();
            float y = leaderboardTranslate.Position.y;

            if (Input.GetMouseButtonDown(0))
            {
                // A new touch resets the gesture state and its accumulated offset.
                movmentState = MovementState.Init;
                totalMovement = Vector3.zero;
            }
            else if (Input.GetMouseButton(0) && movmentState != MovementState.Cancelled && movmentState == MovementState.Init)
            {
                totalMovement = swipeListener.SwipeOffset / GUIScreen.Scale;

                // More than 25 units sideways with under 25 vertically cancels vertical scrolling
                // for the rest of the touch. More than 25 vertically locks the touch into Moving.
                // Once the state leaves Init, this check stops running.
                if (Mathf.Abs(totalMovement.x) > 25 && Mathf.Abs(totalMovement.y) < 25)
                {
                    movmentState = MovementState.Cancelled;
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Horizontal - Cancel swipe");
                    }
                }
                else if (Mathf.Abs(totalMovement.y) > 25)
                {
                    movmentState = MovementState.Moving;
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Horizontal - Do Moving");
                    }
                }
                else
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Horizontal - total offset " + totalMovement);
                    }
                }
            }

            if (movmentState != MovementState.Cancelled)
            {
                // The vertical swipe offset, scaled by GUIScreen.Scale as in the gesture check, is
                // applied with the opposite sign.
                y -= swipeListener.SwipeOffset.y / GUIScreen.Scale;
            }
            // Vertical range on phone runs from 129 at the top down to -421, a span of 550 units.
            y = Mathf.Clamp(y, -(421), (129));
            leaderboardTranslate.Position = new Vector3(x, y, 0);
        }
        else
        {
            // Tablet keeps the y set in UpdatePosition and only pages horizontally.
            leaderboardTranslate.Position = new Vector3(x, leaderboardTranslate.Position.y, 0);
        }
    }

    private List<Leaderboard> GetLeaderboard()
    {
        List<Leaderboard> leaderboards = new List<Leaderboard>();
        for (int i = 0; i < 4; i++)
        {
            // Passes level numbers 1 to 4, which later code uses as 1-based indexes into
            // levelPreviews and the title arrays.
            Leaderboard leaderboard = LeaderboardDB.LoadLeaderboard(i+1);
            leaderboards.Add(leaderboard);
        }
        return leaderboards;
    }

}
