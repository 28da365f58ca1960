/*
 * Static settings kept in PlayerPrefs, each falling back to a default when its key is absent.
 * Graphics quality is detected and stored on the first read. UpdateGraphicsQuality applies the
 * stored index as Unity's quality level.
 */
using UnityEngine;

public class MinigolfSettings 
{
    public const int QUALITY_FAST = 0;
    public const int QUALITY_NORMAL = 1;
    public const int QUALITY_FANTASTIC = 2;

    public static int GraphicsQuality {
        get {
            if (PlayerPrefs.HasKey("GraphicsQuality")) {
                return PlayerPrefs.GetInt("GraphicsQuality");
            } else {
                // Only the first read without a stored key runs detection; the result is saved, so
                // later reads return it directly.
                int quality = AutodetectGraphicsQuality.Detect();
                PlayerPrefs.SetInt("GraphicsQuality", quality);
                return quality;
            }
        }
        set {
            PlayerPrefs.SetInt("GraphicsQuality", value);
        }        
    }

    public static float MusicVolume {
        get {
            if (PlayerPrefs.HasKey("MusicVolume")) {
                return PlayerPrefs.GetFloat("MusicVolume");
            }
            else {
                return Music.DEFAULT_VOLUME;
            }
        }
        set {
            PlayerPrefs.SetFloat("MusicVolume", value);   
        }
    }

    public static float SoundFxVolume {
        get {
            if (PlayerPrefs.HasKey("SoundFxVolume")) {
                 return PlayerPrefs.GetFloat("SoundFxVolume");
            }
            else {
                return 1.0f;
            }
        }
        set {
            PlayerPrefs.SetFloat("SoundFxVolume",
             value);
        }
    }

    public static float CommentaryVolume {
        get {
            if (PlayerPrefs.HasKey("CommentaryVolume")) {
                return PlayerPrefs.GetFloat("CommentaryVolume");
            }
            else {
                return Music.COMMENTARY_VOLUME;
            }
        }
        set {
            PlayerPrefs.SetFloat("CommentaryVolume", value);
        }
    }

    public static void UpdateGraphicsQuality() {
        QualityLevel[] mapping = { QualityLevel.Fast, QualityLevel.Good, QualityLevel.Fantastic};
        // The stored index must be 0 to 2, in the order of the QUALITY_ constants; any other value
        // makes this array access throw.
        QualitySettings.currentLevel = mapping[GraphicsQuality];
    }

    public static bool IsFirstLaunch {
        get {
            if (PlayerPrefs.HasKey("LaunchedBefore")) {
                return false;
            }
            // If any of these keys exists, an earlier run already saved settings, so that install
            // is not treated as a first launch even though LaunchedBefore is missing.
            bool isWhitelisted = PlayerPrefs.HasKey("CommentaryVolume") || PlayerPrefs.HasKey("SoundFxVolume") || PlayerPrefs.HasKey("MusicVolume") || PlayerPrefs.HasKey("Language") || PlayerPrefs.HasKey("loadLevel") || PlayerPrefs.HasKey("NumberOfPlayers");
            // Reading the property sets the flag, so only the first read in an install can ever
            // return true.
            PlayerPrefs.SetInt("LaunchedBefore", 1);
            return !isWhitelisted;
        }
    }
}
