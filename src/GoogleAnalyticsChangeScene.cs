/*
 * Logs each scene holding this component as a screen view, through the persistent GoogleAnalytics
 * component.
 */
using UnityEngine;

public class GoogleAnalyticsChangeScene:MonoBehaviour {
    public static void ScreenName (string name)
    {
        GoogleAnalytics googleAnalytics = FindObjectOfType<GoogleAnalytics> ();
        googleAnalytics.SceneName (name);
    }

    void Awake ()
    {
        ScreenName (Application.loadedLevelName);
    }
}
