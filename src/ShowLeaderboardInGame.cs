/*
 * Shows a leaderboard titled as a new highscore and slides it up from the bottom of the GUI screen
 * to a fixed spot. Start loads the skins from Resources and builds the board. It nests the board
 * in a position transform under a scaling transform, marks the highlighted rows and starts an
 * eased slide of about a third of a second. OnGUI renders the scaling transform every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ShowLeaderboardInGame : MonoBehaviour {

    public Leaderboard leaderboard;
    private LeaderboardInstanceHUD leaderboardInstance;

	public GUIStyle header;
	public GUIStyle alignLeft;
	public GUIStyle alignRight;
	
	public GUIStyle alignLeftLarge;
    public GUIStyle alignRightLarge;
	
	public GUIStyle highlightLeaderboardLabel;
    /// <summary>
    /// Negative entries are skipped, so they can fill unused slots.
    /// </summary>
    public int[] hightlightIndices;
    
	private GUITransform scaleTransform;
	private GUITransform guiTransform;
    private Vector3 fromPosition;
    private Vector3 toPosition;
    
    void Start () {
		GUISkin xLargeOrange = Resources.Load("iOS_FontXLargeOrange", typeof(GUISkin)) as GUISkin;
    	GUISkin buttonSkin = Resources.Load("iOS_GrayButton", typeof(GUISkin)) as GUISkin;
    	GUISkin fontMediumBlue = Resources.Load("iOS_FontMediumBlue", typeof(GUISkin)) as GUISkin;
    	GUISkin fontLargeBlue = Resources.Load("iOS_FontLargeBlue", typeof(GUISkin)) as GUISkin;
    	GUISkin highlightLabelSkin = Resources.Load("iOS_LeaderboardHighlightLabel", typeof(GUISkin)) as GUISkin;


		// The coroutine below evaluates this curve, so it has to be set before the coroutine
		// starts.
		animation = MathUtil.EasyIn;

		leaderboardInstance = new LeaderboardInstanceHUD(leaderboard, xLargeOrange.label, xLargeOrange.customStyles[0],
                           fontMediumBlue.GetStyle("AlignLeft"), fontMediumBlue.GetStyle("AlignRight"),
                           fontLargeBlue.GetStyle("AlignLeft"), fontLargeBlue.GetStyle("AlignRight"),
                           highlightLabelSkin.box, null, new Rect());
        leaderboardInstance.SetTitle(TextConstants.LEADERBOARD_NEW_HIGHSCORE);
        
        guiTransform = new GUITransform();
        guiTransform.Child = leaderboardInstance;
        scaleTransform = GUIScreen.CreateScalingTransform();
        scaleTransform.Child = guiTransform;

        foreach (int index in hightlightIndices) {
            if (index >= 0) {
                leaderboardInstance.SetHighlight(index);
            }
        }
        
        // Centres a board-wide span horizontally. The iPhone layout sits lower, at y 200
        // instead of 157.
        if (iOSGUI.isIPhone()) {
        	toPosition = new Vector3((GUIScreen.width - LeaderboardInstanceHUD.WIDTH) / 2, 200f, 0);
        }
        else {
        	toPosition = new Vector3((GUIScreen.width - LeaderboardInstanceHUD.WIDTH) * 0.5f, 157f, 0);
    	}
    	
        // Same x as the target but at the bottom edge, so the board moves straight up.
        fromPosition = new Vector3(toPosition.x, GUIScreen.height, 0f);

        UpdatePosition(0f);
        StartCoroutine(UpdatePosition());
    }

	AnimationCurve animation;
	
    IEnumerator UpdatePosition() {
        // Progress runs three times faster than seconds; at 60 fps each frame adds 0.05, so the
        // slide ends after about 20 frames.
        float totalTime = Time.deltaTime * 3;
        while (totalTime < 1f) {
            UpdatePosition(animation.Evaluate(totalTime));
            yield return null;
            totalTime += Time.deltaTime * 3;
        }
        // The loop exits with progress still below 1, so the board is snapped exactly onto the
        // target.
        UpdatePosition(1f);
    }

    void UpdatePosition(float f) {
        guiTransform.Position = Vector3.Lerp(fromPosition, toPosition, f);
    }

    private void OnGUI() {
        // Rendering is skipped until Start has built the board.
        if (leaderboardInstance != null) {
            scaleTransform.Render();
        }
    }
}
