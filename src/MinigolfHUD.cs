/*
 * Builds and draws the in-game heads-up display for a minigolf hole: shot and par counter, hole
 * header, hole preview dialog, scoreboard, play-again screen, in-game menu and a message queue.
 * Awake creates each component and wraps each panel in its own scaling transform; Start sizes
 * positions and fills the hole preview from GameState; OnGUI draws them. While dialogTransform has
 * a child, that dialog and its overlay are the only things drawn, and otherwise
 * gameState.currentState picks the extra panel. Opening the menu sets Time.timeScale to 0, and
 * MenuListener sets it back to 1 on every label except the settings one, which keeps a dialog
 * open.
 */
using UnityEngine;

public class MinigolfHUD : MonoBehaviour 
{
    private const int MENU_UNSELECTED = -1;
    private const int MENU_POSITION = 0;
    private const int MENU_AIM      = 1;
    private const int MENU_POWER    = 2;
    private const int MENU_SHOOT    = 3;

    public Ball        ball;
    public GameState   gameState;

    public Texture2D inGameMenu;
    public Texture2D inGameMenuLarge;
    public Texture   logo;

    private Texture    usedLogo;
    
    public GUISkin   fontLargeOrange;
    public GUISkin   fontLargeGreen;
    public GUISkin   fontLargeBlue;
    public GUISkin   fontMediumOrange;
    public GUISkin   fontMediumGreen;
    public GUISkin   fontMediumBlue;
    public GUISkin   fontSmall;
    public GUISkin   fontXSmall;
    public GUISkin   fontTiny;
    public GUISkin   grayButton;
    public GUISkin   disabledLarge;
    public GUISkin   highlightLeaderboardLabel;
    
#pragma warning disable
    public GUIPosition logoPosition       = new GUIPosition();
    public GUIPosition shootPosition      = new GUIPosition();
    public GUIPosition infoPosition       = new GUIPosition();
    public GUIPosition menuButton         = new GUIPosition();
    public GUIPosition messagePosition    = new GUIPosition();
    public GUIPosition centerPosition     = new GUIPosition();

    public GUITransform       scoreboardHUDTransform;
    private  GUITransform      messageQueueTransform;

    public ScoreboardHUD      scoreboardHUD         = new ScoreboardHUD();

    private ShotHUD           shotHUD;
    private GUITransform      shotHUDTransform;

    private GUITransform      topGUITransform;
    private GUIGroup          topGUIGroup;

	private HoleInfoTopHUD 	  holeInfoTopHUD;
	private GUITransform 	  holeInfoTopHUDTransform;
	private GUITextComponent  holeInfoPlayer;
    private GUITextComponent  holeInfo;
    private GUIButton         menuButtonComponent;
    private GUITextureComponent logoComponent;
    private ScreenSizeListener screenSizeListener;
    public  MessageQueue      messageQueue          = new MessageQueue();

    public Texture dialogOverlay;
    private GUITransform dialogTransform;

    private DialogHUD         holeInfoHUD;
    private GUITransform      holeInfoHUDTransform;
    private PlayAgainHUD      playAgainHUD;
    private GUITransform      playAgainTransform;
    private GUITextComponent  holeInfoHUDPlayerName;
    private GUITextComponent  holeInfoHUDNumber;
    private GUITextureComponent  holeInfoNumberTexture;
    private GUITextureNumber  holeNumber;
    private GUITextComponent  holeInfoHUDPar;

    private SoundGroup        soundGroup;
    private GameController    gameController;
    private Players           players;
    private Texture2D         outOfBoundsPenaltyTexture;
    private Texture2D         outOfBoundsTexture;

    /// <summary>
    /// Write-only and forwarded to shotHUD, so it may only be set after Awake has created shotHUD.
    /// </summary>
    public int Shots 
    {
        set
        {
            shotHUD.Shots = value;
        }
    }

    /// <summary>
    /// Reads and writes go straight through to shotHUD; UpdateHoleInfoHUD sets it from the current
    /// hole's par.
    /// </summary>
    public int Par 
    {
        get 
        {
            return shotHUD.Par;
        }
        set 
        {
            if (Debug.isDebugBuild) 
            {
                Debug.Log("Show par " + value);
            }
            shotHUD.Par = value;
        }
    }

    public int CurrentHole 
    {
        set 
        {
            // Fills the placeholders in the localized template, for example value 3 with
            // holesTotal 18 puts "3" and "18" in place; gameState is read here, so before Start it
            // is whatever the inspector assigned.
            string message = TextConstants.HUD_HOLE_X_OF_Y.Replace("$HOLE_NO$", value.ToString()).Replace("$HOLES_TOTAL$", gameState.holesTotal.ToString());
			holeInfoTopHUD.Text = message;
        }
    }

    void Awake()
    {
        if (iOSGUI.isIPhone())
        {
            //Note: use medium as large, large as extra large etc on iPhone sice we do not show smallest sizes on phones.
            this.fontTiny = this.fontSmall;
            // The shift runs from small to large, so each slot copies the next larger one before
            // that one is itself replaced, leaving only the three large slots and the button skin
            // loaded from Resources.
            this.fontXSmall = this.fontSmall;
            this.fontSmall = this.fontMediumOrange;
            this.fontMediumOrange = this.fontLargeOrange;
            this.fontMediumGreen = this.fontLargeGreen;
            this.fontMediumBlue = this.fontLargeBlue;

            fontLargeOrange = Resources.Load("iOS_FontXLargeOrange", typeof(GUISkin)) as GUISkin;
            fontLargeGreen = Resources.Load("iOS_FontXLargeGreen", typeof(GUISkin)) as GUISkin;
            fontLargeBlue = Resources.Load("iOS_FontXLargeBlue", typeof(GUISkin)) as GUISkin;
            grayButton = Resources.Load("iOS_GrayButtonIPhone", typeof(GUISkin)) as GUISkin;
            // On phones the message area takes 80% of the screen width, which also widens the tap
            // area that IsMenu checks in PlaceBall.
            messagePosition.width = GUIScreen.width * 0.8f;
        }

        holeInfoNumberTexture = new GUITextureComponent();
        // The hole badge texture is picked per device by building the resource name from the
        // device type.
        holeInfoNumberTexture.TextureImage = Resources.Load("hole_" + (iOSGUI.isIPhone() ? "iphone" : "ipad"), typeof(Texture2D)) as Texture2D;
        // The badge digits are drawn at 64 on phones and 32 otherwise, matching the larger phone
        // badge texture.
        holeNumber = new GUITextureNumber(iOSGUI.isIPhone() ? 64 : 32, GUITextureNumber.NumberColor.Yellow);

		outOfBoundsTexture = Resources.Load("out_of_bounds_iphone", typeof(Texture2D)) as Texture2D;
		outOfBoundsPenaltyTexture = Resources.Load("penalty_iphone", typeof(Texture2D)) as Texture2D;
        
		players = new Players();
        screenSizeListener = new ScreenSizeListener();

        // Start reads usedLogo's width and height, so either logoSmall or the inspector logo must
        // be set.
        usedLogo          = TextureConstants.logoSmall != null ? TextureConstants.logoSmall : logo;
        scoreboardHUD.minigolfHUD = this;
        messageQueue.hud  = this;
        gameController    = FindObjectOfType(typeof(GameController)) as GameController;
        soundGroup        = FindObjectOfType(typeof(SoundGroup)) as SoundGroup;

        GUITextAnimated animatedText = new GUITextAnimated();
        animatedText.ForegroundColor = ColorConstants.DARK_GRAY;
        animatedText.ShadowWidth = 2;
        animatedText.ShadowColor = Color.white;
        // This animated text and the static label below are handed to ShotHUD.Awake together with
        // shootPosition.
        animatedText.GuiStyle        = fontLargeOrange.label;
        animatedText.Text = string.Empty;


        GUITextComponent staticText = new GUITextComponent();
        staticText.ForegroundColor = ColorConstants.DARK_GRAY;
        staticText.ShadowWidth = 2;
        staticText.ShadowColor = Color.white;
        staticText.GuiStyle = fontLargeOrange.customStyles[1];
        staticText.Text = TextConstants.HUD_CURRENT_SHOT;

        shotHUD = new ShotHUD();
        shotHUD.Awake(staticText, animatedText, shootPosition);

        // A long localized header template (more than 35 characters, say 40) switches the header
        // labels to fontXSmall instead of fontSmall.
        bool statementsTooLong = TextConstants.HUD_HOLE_X_OF_Y.Length > 35;
            
        // The player label exists only in multiplayer; in single-player holeInfoPlayer stays null
        // and is passed to HoleInfoTopHUD as null.
        if (players.NumberOfPlayers > 1) 
        {
            holeInfoPlayer = new GUITextComponent();
            holeInfoPlayer.Text = "QWERTY";
            holeInfoPlayer.ForegroundColor = ColorConstants.DARK_GRAY;
            holeInfoPlayer.ShadowWidth = 0;
            holeInfoPlayer.ShadowColor = Color.white;
            holeInfoPlayer.GuiStyle = statementsTooLong ? fontXSmall.label : fontSmall.label;
        }

        holeInfo = new GUITextComponent();
        holeInfo.ForegroundColor = ColorConstants.DARK_GRAY;
        holeInfo.ShadowWidth = 0;
        holeInfo.ShadowColor = Color.white;
        holeInfo.GuiStyle = statementsTooLong ? fontXSmall.label : fontSmall.label;

        menuButtonComponent = new GUIButton();
        menuButtonComponent.GuiStyle = grayButton.GetStyle("inGameMenu");
        if(iOSGUI.isIPhone())
        {
            menuButtonComponent.LabelTexture = inGameMenuLarge;
        }
        else
        {
            menuButtonComponent.LabelTexture = inGameMenu;
        }

        // The menu button opens the in-game menu through MenuPressed; the label argument is
        // ignored.
        menuButtonComponent.ButtonListener = new GUIButton.ButtonPressed(MenuPressed);

        holeInfoTopHUD = new HoleInfoTopHUD();
        holeInfoTopHUD.Awake(holeInfo, infoPosition, holeInfoPlayer, shotHUD);

        holeInfoHUD = new DialogHUD();

        if(iOSGUI.isIPhone())
        {
            if (players.NumberOfPlayers > 1)
            {
                // The player name label is only added for more than one player, matching the
                // player-count test in UpdateHoleInfoHUD that writes to it.
                holeInfoHUDPlayerName = holeInfoHUD.AddLabel(players.GetPlayerName(0), fontLargeOrange.label, -1, DialogHUD.HorizontalAlignment.Center);
                Rect playerNamePosition = holeInfoHUDPlayerName.Position;
                // Setting x to minus half the screen width and width to the full width spans the
                // label across the screen; for a 960-wide screen that is x = -480, width 960.
                playerNamePosition.x = -GUIScreen.width / 2;
                playerNamePosition.width = GUIScreen.width;
                holeInfoHUDPlayerName.Position = playerNamePosition;
            }

            holeInfoHUDNumber = holeInfoHUD.AddLabel(string.Empty, fontLargeOrange.label, 0, DialogHUD.HorizontalAlignment.Center);

            Rect numberPosition = holeInfoHUDNumber.Position;
            numberPosition.x = -GUIScreen.width / 2;
            numberPosition.width = GUIScreen.width;
            holeInfoHUDNumber.Position = numberPosition;

            holeInfoHUDPar = holeInfoHUD.AddLabel(string.Empty, (iOSGUI.isIPhone() ? fontMediumGreen.label : fontSmall.label), 0.8f,
				DialogHUD.HorizontalAlignment.Center);
            
			Rect parPosition = holeInfoHUDPar.Position;
			parPosition.x = -GUIScreen.width / 2;
			parPosition.width = GUIScreen.width;
			holeInfoHUDPar.Position = parPosition;
           	// The par label's style given to AddLabel is replaced here with a skin loaded from
           	// Resources, so that loaded skin is what the par line uses on phones.
           	GUISkin parSkin = Resources.Load("iOS_FontLargeOrange", typeof(GUISkin)) as GUISkin;
			holeInfoHUDPar.GuiStyle = parSkin.label;
        }
        else
        {
            if (players.NumberOfPlayers > 1)
            {
                holeInfoHUDPlayerName = holeInfoHUD.AddLabel(players.GetPlayerName(0), fontLargeOrange.label, -1,
                    DialogHUD.HorizontalAlignment.Center);
            }
            holeInfoHUDNumber = holeInfoHUD.AddLabel(string.Empty, fontLargeOrange.label, 0,
                DialogHUD.HorizontalAlignment.Center);
            // Outside the phone branch the ternary resolves to fontSmall.label.
            holeInfoHUDPar = holeInfoHUD.AddLabel(string.Empty, (iOSGUI.isIPhone() ? fontMediumGreen.label : fontSmall.label), 0.5f,
                DialogHUD.HorizontalAlignment.Center);
        }

        // The badge texture is centered horizontally by offsetting it half its width (a 128-wide
        // texture gets x = -64) and shares the hole number label's y.
        holeInfoNumberTexture.Position = new Rect(-holeInfoNumberTexture.TextureImage.width / 2,
            holeInfoHUDNumber.Position.y, holeInfoNumberTexture.TextureImage.width, holeInfoNumberTexture.TextureImage.height);

        holeInfoHUD.AddComponent(holeInfoNumberTexture);

        // The digits sit 40 units into the badge on phones and 20 otherwise, one unit lower on
        // phones; the number stays 1 until UpdateHoleInfoHUD sets the real hole.
        holeNumber.Position = new Vector2(iOSGUI.isIPhone() ? 40 : 20,
            holeInfoNumberTexture.Position.y + (iOSGUI.isIPhone() ? 1 : 0));
        
        holeNumber.Number = 1;
        holeInfoHUD.AddComponent(holeNumber);

        holeInfoHUDNumber.ForegroundColor = ColorConstants.ORANGE;

        // The play-again buttons route to LoadNextLevel and GotoMainMenu, both of which ignore the
        // button label.
        playAgainHUD = new PlayAgainHUD(fontLargeOrange, fontLargeBlue, new GUIButton.ButtonPressed(LoadNextLevel),
            new GUIButton.ButtonPressed(GotoMainMenu));
        playAgainTransform = GUIScreen.CreateScalingTransform();
        playAgainTransform.Child = playAgainHUD;

        // GUITransform for menu components

        topGUITransform = GUIScreen.CreateScalingTransform();

        // GUITransform for Shot HUD

        shotHUDTransform = GUIScreen.CreateScalingTransform();
        // Each panel has its own scaling transform so that RebuildGUIPositions can give all of
        // them the same scale at once.
        shotHUDTransform.Child = shotHUD;

        // Group for logo, shoot, hole info and menu buttons

        topGUIGroup = new GUIGroup();
        topGUITransform.Child = topGUIGroup;

        // dialogTransform starts without a child; OnGUI treats any child as a modal dialog that
        // replaces the rest of the HUD.
        dialogTransform = GUIScreen.CreateScalingTransform();

        // Group for hole info HUD
        holeInfoTopHUDTransform = GUIScreen.CreateScalingTransform();
        holeInfoTopHUDTransform.Child = holeInfoTopHUD;
            
        holeInfoHUDTransform = GUIScreen.CreateScalingTransform();
        holeInfoHUDTransform.Child = holeInfoHUD;

        // Group for scoreboard
        scoreboardHUDTransform = GUIScreen.CreateScalingTransform();
        scoreboardHUDTransform.Child = scoreboardHUD;
    
        // Group for messages
        messageQueueTransform = GUIScreen.CreateScalingTransform();
        messageQueueTransform.Child = messageQueue;

        // The menu button is the only component added to the top group.
        topGUIGroup.Add(menuButtonComponent);
    }

    public void Start() 
    {
        // Start must follow Awake, since every component used here is created there.
        scoreboardHUD.Start();
        messageQueue.Start();
        holeInfoTopHUD.Start();
        // Logo-based sizes are multiplied by GUIScreen.Scale, for example a 100x50 logo at scale 2
        // gives 200x100; the shoot and info areas reuse that height.
        logoPosition.width    = usedLogo.width * GUIScreen.Scale;
        logoPosition.height   = usedLogo.height * GUIScreen.Scale;
        shootPosition.width   = 200;
        shootPosition.height  = usedLogo.height * GUIScreen.Scale;
        shootPosition.width   = 200;
        shootPosition.height  = usedLogo.height * GUIScreen.Scale;
        infoPosition.width    = 200;
        infoPosition.height   = usedLogo.height * GUIScreen.Scale;
        // gameState has to be assigned before UpdateHoleInfoHUD, which reads the current player
        // and hole from it.
        gameState = GameState.instance;
        shotHUD.Start();
        UpdateHoleInfoHUD();
    }

    public void GotoMainMenu(string label)
    {
        // Both play-again handlers receive the clicked label but only delegate to GameController.
        gameController.GotoMainMenu();
    }

    public void LoadNextLevel(string label)
    {
        gameController.LoadNextLevel();
    }

    public void UpdateHoleInfoHUD() 
    {
        if (players.NumberOfPlayers > 1) 
        {
            // holeInfoHUDPlayerName is non-null here only because Awake created it under the same
            // player-count condition.
            string playerName = players.GetPlayerName(gameState.currentPlayer);
            holeInfoHUDPlayerName.Text = playerName;
			holeInfoTopHUD.PlayerName = playerName;
        }

        // Setting Par also pushes the value into shotHUD through the property setter.
        Par = gameState.GetCurrentHole().par;
        holeNumber.Number = gameState.currentHole;
        // The par template gets the hole's par substituted, for example par 3 puts "3" where $PAR$
        // was.
        holeInfoHUDPar.Text = TextConstants.HOLE_PREVIEW_PAR.Replace("$PAR$", gameState.GetCurrentHole().par.ToString());
    }

    public void ClearHoleInfoHUD() 
    {
        // Only the text labels are cleared; the badge texture and its number stay as they were.
        holeInfoHUDNumber.Text = string.Empty;
        holeInfoHUDPar.Text = string.Empty;
    }



    private void MenuPressed(string label) 
    {
        // A new menu is built on every press and installed as the dialog, so OnGUI draws only it
        // from the next event on.
        GUIButton.ButtonPressed buttonPressed = new GUIButton.ButtonPressed(MenuListener);

        MainMenuHUD menu = new MainMenuHUD();
        dialogTransform.Child = menu;
        menu.InitInGame(fontMediumGreen, fontMediumOrange, fontMediumBlue, buttonPressed);

        // Stop time while showing the menu
        Time.timeScale = 0;
    }

    private void MenuListener(string label) 
    {
        // The dialog is removed first, so every branch that does not install a new one returns to
        // the normal HUD.
        dialogTransform.Child = null;
        // Both sides are upper-cased, so labels match regardless of case.
        label = label.ToUpper();
        if (label == TextConstants.IN_GAME_MENU_NEW_GAME.ToUpper()) 
        {
            LevelLoading.LoadSelectLevel();
        } 
        else if (label == TextConstants.IN_GAME_MENU_HELP.ToUpper()) 
        {
            gameController.ShowHelp();
        } 
        else if (label == TextConstants.IN_GAME_MENU_QUIT.ToUpper() || label == TextConstants.IN_GAME_MAIN_MENU.ToUpper())
        {
            LevelLoading.LoadMainMenu();
        } 
        else if (label == TextConstants.IN_GAME_MENU_SETTINGS.ToUpper()) 
        {
            // The settings dialog reports its buttons to this same listener, so its OK or back
            // labels come back here and close it.
            SettingsMenuHUD_IOS settingsHUD = new SettingsMenuHUD_IOS(new GUIButton.ButtonPressed(MenuListener));
            settingsHUD.musicVolumeListener = new SettingsMenuHUD.MusicVolumeUpdated(MusicVolumeUpdated);
            settingsHUD.soundFxVolumeListener = new SettingsMenuHUD.SoundFxVolumeUpdated(soundGroup.UpdateSoundEffectVolume);
            dialogTransform.Child = settingsHUD;
            // Returning early keeps Time.timeScale at 0 while settings are shown.
            return;
        }
        else if (label == TextConstants.IN_GAME_MENU_CONTINUE.ToUpper() || label == TextConstants.SETTINGS_OK.ToUpper() || label == TextConstants.BACK_BUTTON.ToUpper()) 
        {
            // do nothing
        }
        else if (label == TextConstants.HUD_GIVE_UP_BUTTON_LABEL.ToUpper()) 
        {
            // The give-up coroutine runs on this component, so it stops if this component is
            // destroyed or deactivated.
            StartCoroutine(gameController.GiveUpHole());
        }
        else 
        {
            if (Debug.isDebugBuild) 
            {
                Debug.LogError("Not handled: " + label);
            }
        }
        // Time resumes for every label except the settings one, including labels that are not
        // recognised.
        Time.timeScale = 1;
    }
    
    void OnGUI() 
    {

        bool isRepaintEvent = Event.current.type == UnityEngine.EventType.Repaint;

        // Positions are rebuilt only on Repaint events, so a screen size change is picked up at
        // most once per drawn frame.
        if (isRepaintEvent && screenSizeListener.IsScreenSizeChanged()) 
        {
            RebuildGUIPositions();
        }

        if (dialogTransform.Child != null)
        {
            if (dialogOverlay != null) 
            {
                // The overlay extends 50 pixels past every screen edge so it fully covers the HUD
                // behind the dialog.
                GUI.DrawTexture(new Rect(-50, -50, Screen.width + 100, Screen.height + 100), dialogOverlay);
            }
            dialogTransform.Render();
            return;
        } 
        else 
        {
            // Don't render shoot animation when dialog is showing

            if (isRepaintEvent) 
            {
                // The shot, hole overview and scoreboard panels are drawn only on Repaint, while
                // the top GUI and the play-again screen also receive input events.
                shotHUDTransform.Render();
            }

            // Always render

            DrawTopGUI();

            // Draw other GUI depending on game state

            switch (gameState.currentState) 
            {

                case GameState.GameStateType.HoleOverview:
                    if (isRepaintEvent) 
                    {
                        holeInfoHUDTransform.Render();
                    }
                    break;

                case GameState.GameStateType.Scoreboard:
                    if (isRepaintEvent) 
                    {
                        scoreboardHUDTransform.Render();
                    }
                    break;

                case GameState.GameStateType.PlayAgain:
                    // The play-again screen is rendered for every event type so its buttons can
                    // react to clicks.
                    playAgainTransform.Render();
                    break;

            }
        }
        // Messages are drawn last, on top of the panels, and are skipped while a dialog is open
        // because of the early return.
        messageQueueTransform.Render();
    }


    public void BuildScoreboard(ScoreboardData[] data) 
    {
        scoreboardHUD.BuildScoreboard(data);
    }

    /// <summary>
    /// Determines whether the specified point triggers a menu action.
    /// The point (0,0) is at the upper left corner of the screen.
    /// </summary>
    ///
    /// <param name="point">
    /// The mouse/finger point to evaluate.
    /// </param>
    /// <returns>
    /// True if the specified point is a menu action
    /// </returns>
    public bool IsMenu(Vector3 point) 
    {
        // Input positions count y from the bottom and GUI rects from the top, so y is flipped;
        // with height 768, an input y of 700 becomes 68.
        point.y = GUIScreen.height - point.y;

        // Menu button
        Rect menuArea = menuButton.GetRect();
        if (menuArea.Contains(point)) 
        {
            return true;
        }

        // Continue button on victory screen
        GameState.GameStateType currentState = gameState.currentState;
        // Only in PlaceBall does the message area also count as a menu hit; any other state
        // outside the menu button returns false.
        if (currentState == GameState.GameStateType.PlaceBall) 
        {
            Rect messageRect = messagePosition.GetRect();
            return messageRect.Contains(point);
        } 

        return false;
    }

    void RebuildGUIPositions() 
    {

        // Child HUDs rebuild their own positions before the menu button and transforms are
        // updated.
        shotHUD.RebuildGUIPositions();
        holeInfoTopHUD.RebuildGUIPositions();

        menuButtonComponent.Position = menuButton.GetRect();

        if (iOSGUI.isIPhone()) 
        {
            Rect pos = menuButtonComponent.Position;
            // On phones the button grows 20% leftward, keeping its right edge: x 900, width 50
            // becomes x 890, width 60, still ending at 950; the height grows by half downward.
            pos.x -= pos.width * 0.2f;
            pos.width *= 1.2f;
            pos.height *= 1.5f;
            menuButtonComponent.Position = pos;
        } 

        // A fresh scaling transform supplies the current scale, which is copied to all eight
        // long-lived transforms so they all match the new screen size.
        Vector3 scale = GUIScreen.CreateScalingTransform().Scale;
        playAgainTransform.Scale = scale;
        topGUITransform.Scale = scale;    
        shotHUDTransform.Scale = scale;    
        holeInfoTopHUDTransform.Scale = scale;
        dialogTransform.Scale = scale;
        holeInfoHUDTransform.Scale = scale;
        scoreboardHUDTransform.Scale = scale;
        messageQueueTransform.Scale = scale;
    }

    private void DrawTopGUI() 
    {
        // The header is rendered before the top group, which holds the menu button.
        holeInfoTopHUDTransform.Render();
        topGUITransform.Render();
    }

    public void AddMessage(string message, MessageQueue.OnMessageHide onMessageHide) 
    {
		// The two out-of-bounds messages are matched by exact string equality and shown as images;
		// every other string is queued as text.
		if (message == TextConstants.HUD_OUT_OF_BOUNDS) 
		{
			messageQueue.Add(outOfBoundsTexture, onMessageHide);
		} 
		else if (message == TextConstants.HUD_OUT_OF_BOUNDS_PENALTY) 
		{
			messageQueue.Add(outOfBoundsPenaltyTexture, onMessageHide);
		} 
		else 
		{
			messageQueue.Add(message, onMessageHide);
		}
    }

	public void StartMessageQueue() 
    {
        // The message animation runs as a coroutine on this component and lives only as long as it
        // does.
        StartCoroutine(messageQueue.MessageAnimation());
    }

    public void MusicVolumeUpdated(float volume) 
    {
        // Music is looked up on each call, so a Music object must exist in the scene whenever the
        // volume changes.
        Music music = FindObjectOfType(typeof(Music)) as Music;
        music.UpdateMusic(volume);
    }

}
