/*
 * Drives the main menu screen. Awake builds three scaling transforms: one holds the logo texture,
 * one holds a MainMenuHUD_IOS button group wired to this class's handlers, and one is for a
 * settings HUD. OnGUI draws the background every frame, then draws either the settings HUD, when
 * one is set, or the logo and buttons, unless a visible loading arrow hides them. Button handlers
 * ignore clicks until 0.3 seconds after Start. Most of them then disable this component, enable
 * another screen's component and report a new screen name. A stored preference flag makes the
 * scene go straight to level selection on load.
 */
using Common.Constants;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public Texture logo;
    public Texture lanrivoLogo;
    public GUIPosition logoPosition = new GUIPosition();

    public GUISkin newGameSkin;
    public GUISkin otherSkin;
	public GUISkin menuButtons;
    private GUITextureComponent guiTexture;
    /// <summary>
    /// Start adds this to Time.time to get mouseClickValidAfter, so a click carried over from the
    /// previous screen does not trigger a menu button.
    /// </summary>
    private const float mouseClickDelay = 0.3f;
    private float mouseClickValidAfter;
    public LoadingArrow loadingArrow;
    private SettingsMenuHUD settingsHUD;
    private GameController gameController;
    private Texture actualLogo;
    private GUITransform transform;
    private GUITransform logoTransform;
    private GUITransform settingsTransform;
    private int count;

    /// <summary>
    /// Set in Awake so other screens can reach the most recently created menu through the class.
    /// </summary>
    public static MainMenu mainMenu;

    private void UpdateIPhoneLogo()
    {
        if (iOSGUI.isIPhone())
        {
            Rect guiCurrentRect = guiTexture.Position;
            // Widens the logo by 16% and moves x left by half the increase so it stays centred;
            // height grows by the same factor. For example, width 500 becomes 580 and x moves left
            // by 40.
            float increaseAmt = guiCurrentRect.width*0.16f;
            guiCurrentRect.width += increaseAmt;
            guiCurrentRect.x -= increaseAmt*0.5f;
            guiCurrentRect.height *= 1.16f;
            guiTexture.Position = guiCurrentRect;
        }
    }

    private void OnEnable()
    {
        GoogleAnalyticsChangeScene.ScreenName("mainmenu_ios");
    }

    private void Awake()
    {
        mainMenu = this;
        transform = GUIScreen.CreateScalingTransform();
        logoTransform = GUIScreen.CreateScalingTransform();
        settingsTransform = GUIScreen.CreateScalingTransform();

        guiTexture = new GUITextureComponent();
        guiTexture.Position = logoPosition.GetRect();
        logoTransform.Child = guiTexture;
        // Uses the large logo from the constants when it is set, otherwise the logo assigned to
        // this component.
        actualLogo = TextureConstants.logoLarge != null ? TextureConstants.logoLarge : logo;
        guiTexture.TextureImage = actualLogo;

        UpdateIPhoneLogo();
        var mainMenuHUD = new MainMenuHUD_IOS();
        // Handlers are passed in the order new game, help, close, settings, leaderboard, more
        // games. The HUD also reads this menu's second logo texture and its menuButtons skin.
        mainMenuHUD.InitNormal(this, OnNewGame, OnHelp, OnClose, OnSettings, OnLeaderBoard, OnMoreGames);
        transform.Child = mainMenuHUD;

        SetMenuCamera();
        // Can stay null; OnGUI treats a missing arrow as not visible.
        loadingArrow = FindObjectOfType(typeof(LoadingArrow)) as LoadingArrow;
        gameController = FindObjectOfType(typeof(GameController)) as GameController;
        if(gameController == null)
        {
            // Guarantees that OnClose has a controller to call.
            gameController = this.gameObject.AddComponent<GameController>();
        }

        // The flag is reset as soon as it is read, so the jump to level selection happens once
        // each time it is set. Disabling this component stops its OnGUI from drawing the menu over
        // level selection.
        if(PlayerPrefs.GetInt("GotoNewGame", 0) == 1)
        {
            enabled = false;
            PlayerPrefs.SetInt("GotoNewGame", 0);
            var selectLevel = FindObjectOfType(typeof(SelectLevel)) as SelectLevel;
            selectLevel.enabled = true;
            enabled = false;
        }
    }

    public static void SetMenuCamera()
    {
        // Fixed pose for the menu backdrop: 2 units up and pitched down 20 degrees. The method is
        // public and static so other code can restore this pose.
        Camera.main.transform.position = new Vector3(0, 2, 0);
        Camera.main.transform.rotation = Quaternion.Euler(20, 0, 0);
    }

    private void Start()
    {
        GameState.instance.ForceUpdateState(GameState.GameStateType.MainMenu);
        // Start runs after Awake, so the click delay counts from the first active frame.
        mouseClickValidAfter = mouseClickDelay + Time.time;
    }

    private void OnGUI()
    {
        BackgroundGUI.Render();
        GUI.depth = 0;

        // A settings HUD takes priority over the normal menu; OnSettingsBack is the only method
        // here that clears it.
        if(settingsHUD != null)
        {
            settingsTransform.Child = settingsHUD;
            settingsTransform.Render();
        }
        else if(loadingArrow == null || !loadingArrow.IsVisible())
        {
            DrawNormalGUI();
        }
        
        // The label colour is reset to white afterwards so GUI drawn later is not tinted.
        GUI.color = new Color(0.18431373f, 0.41960785f, 0.50980395f);
        GUI.Label(new Rect(5, 0, 40, 20), "v1.4.1");
        GUI.color = Color.white;

        // The test-scene shortcut appears only in debug builds.
        if (Debug.isDebugBuild && GUI.Button(new Rect(0, 30, 120, 120), "UnitTest"))
        {
            Application.LoadLevel("unit_test");
        }
    }

	private bool IsMouseClickValid()
    {
        // Uses a strict comparison, so a click exactly at the threshold is still ignored.
        return mouseClickValidAfter < Time.time;
    }
	
    public void DrawNormalGUI()
    {
        logoTransform.Render();
        transform.Render();
    }


    public void OnLeaderBoard(string label)
    {
        if (IsMouseClickValid())
        {
            // Disabling stops this OnGUI, so the leaderboard draws alone; re-enabling the menu is
            // left to that screen.
            enabled = false;
            LeaderboardGUI.leaderboardGUI.enabled = true;
            GoogleAnalyticsChangeScene.ScreenName("leaderboard");
        }
    }

    public void OnHelp(string label)
    {
        if (IsMouseClickValid())
        {
            enabled = false;
            InstructionsGUI.instructionsGUI.enabled = true;
            GoogleAnalyticsChangeScene.ScreenName("help");
        }
    }

    public void OnClose(string label)
    {
        if (IsMouseClickValid())
        {
            // Unlike the other handlers, this one leaves the menu enabled.
            gameController.QuitGame(false);
        }
    }

    public void OnMoreGames(string label)
    {
        if (IsMouseClickValid())
        {
            enabled = false;
            MoreGamesGUI.moreGamesGUI.enabled = true;
            GoogleAnalyticsChangeScene.ScreenName("more_games");
        }
    }
    
    public void OnNewGame(string label)
    {
        if (IsMouseClickValid())
        {
            enabled = false;
            // Reaches level selection through its static instance and SetVisible, rather than by
            // enabling the component as Awake does.
            var selectLevel = SelectLevel.selectLevel;
            selectLevel.SetVisible();
        }
    }

    public void OnSettings(string label)
    {
        if (IsMouseClickValid())
        {
            // The listener is assigned before settings is enabled, so volume changes made there
            // reach the Music object through MusicVolumeUpdated.
            SettingsGUI.settingsGUI.MusicVolumeListener = MusicVolumeUpdated;
            enabled = false;
            SettingsGUI.settingsGUI.enabled = true;
            GoogleAnalyticsChangeScene.ScreenName("settings");
        }
    }

    public void OnSettingsBack(string label)
    {
        // Clearing this sends OnGUI back to drawing the normal menu on the next frame.
        settingsHUD = null;
        GoogleAnalyticsChangeScene.ScreenName("mainmenu_ios");
    }

    public void MusicVolumeUpdated(float volume)
    {
        // Looks up the Music object on each call instead of caching it.
        var music = FindObjectOfType(typeof(Music)) as Music;
        music.UpdateMusic(volume);
    }
}
