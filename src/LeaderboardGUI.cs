/*
 * Hosts the leaderboard screen as a MonoBehaviour. Awake builds a MoveLeftRight for horizontal
 * paging and a LeaderboardHUD under a scaling transform, then disables this component until
 * another screen enables it. While it is enabled, OnGUI draws the background and the HUD, Update
 * advances the HUD, and the back button returns control to MainMenu.
 */
using UnityEngine;


public class LeaderboardGUI : MonoBehaviour
{
	private const float mouseClickDelay = 0.3f;
	private LeaderboardHUD leaderboardHUD;
	public MoveLeftRight moveLeftRight;
	
	private GUITransform scaleTransform;
	private float mouseClickValidAfter;

	public static LeaderboardGUI leaderboardGUI;

	public Texture2D[] levelPreviews = new Texture2D[0];
	public Rect levelPreviewSize = new Rect(0,0,245,170);

	public GUIPosition closeButton = new GUIPosition();
    public GUIPosition titleLabel = new GUIPosition();
    public GUIPosition contentPosition = new GUIPosition();
	
	private void Awake()
	{
        leaderboardGUI = this;
		scaleTransform = GUIScreen.CreateScalingTransform();
        moveLeftRight = gameObject.AddComponent<MoveLeftRight>();
        moveLeftRight.enabled = false;
        moveLeftRight.maxElements = 3;

		// Must follow the MoveLeftRight setup, because the HUD constructor reads moveLeftRight
		// from this object.
		leaderboardHUD = new LeaderboardHUD(this, new GUIButton.ButtonPressed(OnBack));
        // Set after the HUD exists, because its constructor lowers PADDING to 40 on phone. The
        // spacing is then 590 on phone or 650 on tablet, matching the board layout.
        moveLeftRight.distanceBetweenElements = LeaderboardInstanceHUD.WIDTH + leaderboardHUD.PADDING;

		MainMenu.SetMenuCamera();

		scaleTransform.Child = leaderboardHUD;
		enabled = false;


        if (iOSGUI.isIPhone())
        {
            moveLeftRight.ForceHorizontal = true;
        }
	}

    private void OnEnable()
    {
        // Restarts, each time the screen is shown, the 0.3 s window in which OnBack ignores
        // presses.
        mouseClickValidAfter = mouseClickDelay + Time.time;
        moveLeftRight.enabled = true;
    }

    private void OnDisable()
    {
        moveLeftRight.enabled = false;
    }

	// Use this for initialization
	private void Start ()
	{
		mouseClickValidAfter = mouseClickDelay + Time.time;
	}
	
	void OnGUI ()
	{		
		BackgroundGUI.Render();
		scaleTransform.Render();
	}

	void Update ()
	{
		leaderboardHUD.Update();
	}
	
	private bool IsMouseClickValid()
	{
		return mouseClickValidAfter < Time.time;
	}
	
	public void OnBack (string label)
	{
		// For example, if the screen was enabled at time 10.0, presses up to 10.3 do nothing.
		if (IsMouseClickValid())
		{
			enabled = false;
			MainMenu.mainMenu.enabled = true;
		}
	}
}
