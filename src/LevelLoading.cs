/*
 * Loads a scene by way of a "loading" scene. The static LoadLevel stores the target name in
 * PlayerPrefs and opens "loading". In that scene, this component's Start reads the name and loads
 * it asynchronously, while OnGUI draws the background and a texture.
 */
using UnityEngine;
using System.Collections;

public class LevelLoading : MonoBehaviour {

    private const int levelLoadingSize = 128;

    public Texture2D levelLoading;

    GUILevelLoading levelLoadingTexture;

    IEnumerator Start() {
        // Falls back to "mainmenu" when no target has been stored.
        string loadLevel = PlayerPrefs.GetString("loadLevel", "mainmenu");
        AsyncOperation async = Application.LoadLevelAsync(loadLevel);
        yield return async;
    }

    void Awake() {
        levelLoadingTexture = new GUILevelLoading(levelLoading);
        // The 64 offset cancels half the 128 size, so the texture's top-left corner lands on the
        // screen centre; on a 1024x768 screen the rect starts at (512, 384).
        levelLoadingTexture.Position = new Rect(64 + (Screen.width - levelLoadingSize) / 2f, 64 + (Screen.height - levelLoadingSize) / 2f, levelLoadingSize, levelLoadingSize);
    }

    public static void LoadLevel(string levelName) {
        PlayerPrefs.SetString("loadLevel", levelName);
        Application.LoadLevel("loading");
    }

    public static void LoadSelectLevel() {
        PlayerPrefs.SetInt("GotoNewGame", 1);
        LoadLevel("mainmenu_ios");
    }

    public static void LoadMainMenu() {
        LoadLevel("mainmenu_ios");
	}
    
    public void OnGUI() {
        BackgroundGUI.Render();
        levelLoadingTexture.Render();
    }
}
