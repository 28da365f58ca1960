// The scenes the scripts load by name, built in code as the engine would load them: objects are
// created in the order their Awake and Start calls need, with their inspector fields set. The art
// and sounds are placeholders (Resources/ and blank clips).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Registration only maps names to builders; a scene's objects are created when the engine
    /// loads that name.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("mainmenu_ios", MainMenuScene);
        Engine.RegisterScene("loading", LoadingScene);
        Engine.RegisterScene("unit_test", UnitTestScene);
        for (int level = 1; level <= SelectLevel.numberOfLevels; level++)
        {
            // The loop variable is copied because a C# for loop shares one variable across
            // iterations. Without the copy, every lambda would see its final value, numberOfLevels
            // + 1.
            int course = level;
            Engine.RegisterScene("levelpack" + level + "_ios", () => CourseScene(course));
        }
    }

    /// <summary>
    /// Resources.Load returns null for a name it cannot find, and casting that null gives a null
    /// field instead of an error.
    /// </summary>
    static Texture2D Tex(string name) { return (Texture2D)Resources.Load(name, typeof(Texture2D)); }
    static GUISkin Skin(string name) { return (GUISkin)Resources.Load(name, typeof(GUISkin)); }

    static GameObject Go(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        // The parent is set before the local position, so the position is relative to the parent;
        // with no parent it is the world position.
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>An AudioSource playing a blank clip of the given length.</summary>
    static AudioSource Sound(GameObject go, string clip, float seconds)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // The clip has seconds × 44100 samples, mono, at 44100 Hz, not streamed; for example, 1.2
        // seconds gives 52920 samples.
        source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static AudioSource SoundChild(Transform parent, string name, float seconds)
    {
        return Sound(Go(name, parent, Vector3.zero), name, seconds);
    }

    static void MainCamera()
    {
        // The tag is what lets Camera.main find this camera.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
    }

    static Texture2D[] Previews()
    {
        // The same array fills SelectLevel's four preview fields in this order and is given whole
        // to the leaderboard.
        return new[] { Tex("preview_thepark"), Tex("preview_theamusementpark"), Tex("preview_theforest"), Tex("preview_thebeach") };
    }

    static void MainMenuScene()
    {
        MainCamera();
        // These three objects are created only when FindObjectOfType finds none, so loading the
        // menu while one is still present adds no second copy. The GameState below is added on
        // every load.
        if (Object.FindObjectOfType<GoogleAnalytics>() == null) new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        if (Object.FindObjectOfType<AchievementHandheld>() == null)
        {
            var achievements = new GameObject("AchievementHandheld");
            // The AudioSource is added before the component, so it is already on the object when
            // AchievementHandheld is added; the same order holds for Music.
            Sound(achievements, "achievement", 1.5f);
            achievements.AddComponent<AchievementHandheld>();
        }
        if (Object.FindObjectOfType<Music>() == null)
        {
            var music = new GameObject("Music");
            Sound(music, "music", 90f).loop = true;
            SoundChild(music.transform, "jingle", 6.5f);
            music.AddComponent<Music>();
        }
        new GameObject("GameState").AddComponent<GameState>();
        new GameObject("BackgroundGUI").AddComponent<BackgroundGUI>().topTexture = Tex("background-top");
        new GameObject("InGameShop").AddComponent<InGameShop>();

        var selectLevel = new GameObject("SelectLevel").AddComponent<SelectLevel>();
        Texture2D[] previews = Previews();
        selectLevel.previewTextureBg1 = previews[0];
        selectLevel.previewTextureBg2 = previews[1];
        selectLevel.previewTextureBg3 = previews[2];
        selectLevel.previewTextureBg4 = previews[3];
        selectLevel.buyLevelTexture = Tex("buy_level_overlay");
        selectLevel.levelLoading = Tex("level_loading");
        selectLevel.largeOrange = Skin("iOS_FontLargeOrange");
        selectLevel.mediumGray = Skin("iOS_FontMediumGray");

        var selectPlayers = new GameObject("SelectPlayers").AddComponent<SelectPlayers>();
        selectPlayers.label = Skin("iOS_FontLargeOrange");
        selectPlayers.labelPlayers = Skin("iOS_FontLargeOrange");
        selectPlayers.playerName = Skin("iOS_PlayerName");
        selectPlayers.playerButton = Skin("iOS_PlayersDeselected");
        selectPlayers.playerButtonSelected = Skin("iOS_FontLargeOrangeAlt");
        selectPlayers.playersBackground = Skin("iOS_PlayersBackground");
        selectPlayers.startButton = Skin("iOS_FontXLargeGreen");

        var loadingAnim = new GameObject("LevelLoadingAnim").AddComponent<LevelLoadingAnim>();
        loadingAnim.levelLoading = Tex("level_loading");
        // The loading animation starts disabled and is reached through the ad controller's
        // reference.
        loadingAnim.enabled = false;

        var adController = new GameObject("GUIAdController").AddComponent<GUIAdController>();
        adController.levelLoadingAnim = loadingAnim;
        adController.selectPlayers = selectPlayers;
        adController.selectLevel = selectLevel;
        // The ad controller and SelectPlayers refer to each other, so both exist before either
        // reference is set.
        selectPlayers.adController = adController;

        new GameObject("LeaderboardGUI").AddComponent<LeaderboardGUI>().levelPreviews = previews;

        var instructions = new GameObject("InstructionsGUI").AddComponent<InstructionsGUI>();
        // The chained assignment sets entries 0 to 6 of both scale arrays to 1. Either array being
        // shorter than 7 would throw.
        for (int i = 0; i < 7; i++) instructions.textScaleIpad[i] = instructions.textScaleIphone[i] = 1f;

        new GameObject("SettingsGUI").AddComponent<SettingsGUI>();

        var moreGames = new GameObject("MoreGamesGUI").AddComponent<MoreGamesGUI>();
        moreGames.texture = Tex("more_games_background");
        moreGames.topTextureTrans = Tex("more_games_top");

        new GameObject("GameStatisticPublish").AddComponent<GameStatisticPublish>();
        new GameObject("GoogleAnalyticsChangeScene").AddComponent<GoogleAnalyticsChangeScene>();

        var mainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
        mainMenu.logo = Tex("logo");
        mainMenu.lanrivoLogo = Tex("logo_lanrivo");
        mainMenu.logoPosition = new GUIPosition { verticalAlignment = GUIPosition.VerticalAlignment.Top, positionY = 330, width = 500, height = 250 };
        mainMenu.newGameSkin = Skin("iOS_FontXLargeGreen");
        mainMenu.otherSkin = Skin("iOS_GrayButton");
        mainMenu.menuButtons = Skin("iOS_MenuButtons");
    }

    static void LoadingScene()
    {
        MainCamera();
        new GameObject("BackgroundGUI").AddComponent<BackgroundGUI>().topTexture = Tex("background-top");
        // The loading scene holds only a camera, the background and the loader.
        new GameObject("LevelLoading").AddComponent<LevelLoading>().levelLoading = Tex("level_loading");
    }

    static void UnitTestScene()
    {
        MainCamera();
        // The test scene holds only a camera and the test suite.
        new GameObject("TestSuite").AddComponent<TestSuite>();
    }
}
