/*
 * Keeps one analytics component alive across scene loads. Awake attaches and configures a
 * GoogleAnalyticsV4 component and starts its session. Start logs either a first launch or a normal
 * launch, resuming after a pause logs a return, and OnDestroy stops the session. Events pass
 * through notifyAnalytics, which drops them in the editor; screen views and transactions bypass
 * it.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
    private const string TRACKER_ID = "YOUR_TRACKING_ID";
    private const string APP_NAME = "minigolf";
    private GoogleAnalyticsV4 analytics;
    private const string STOP_VALUE = "stop";

    private const string APP_OPENED_CATEGORY = "App Opened";
    private const string APP_FIRST_LAUNCH = "App Launched First Time";
    private const string APP_LAUNCHED = "App Launched";
    private const string APP_RETURNED_FROM_BACKGROUND = "App Returned From Background";



    void Awake ()
    {
        // Survives scene changes, so GoogleAnalyticsChangeScene can find it in every scene.
        DontDestroyOnLoad (this);
        DontDestroyOnLoad (gameObject);
        analytics = gameObject.AddComponent<GoogleAnalyticsV4> ();
        analytics.androidTrackingCode = TRACKER_ID;
        analytics.otherTrackingCode = TRACKER_ID;
        analytics.bundleIdentifier = "com.solvotra.minigolf";
        analytics.bundleVersion = "1.4.1";
        analytics.dispatchPeriod = 5;
        analytics.sampleFrequency = 100;
        analytics.logLevel = GoogleAnalyticsV4.DebugMode.VERBOSE;
        analytics.anonymizeIP = false;
        analytics.dryRun = false;
        analytics.StartSession ();

    }

    public void SceneName (string name)
    {

        analytics.LogScreen ("minigolf - " + name);
    }

    /// <summary>
    /// Callers pass null as the label and -1 as the value when they have none.
    /// </summary>
    private void notifyAnalytics(string category, string action, string label, long value)
    {
        if (Application.isEditor)
            return;
        analytics.LogEvent(category, action, label, value);
    }

    public void NotifyAchievement (string name)
    {
        notifyAnalytics("achievement", name, null, -1);
    }

    public void NotifyLevelStarted (string levelname, long players)
    {
        // The player count is the event value, so a two-player start logs 2.
        notifyAnalytics ("level", "started", levelname, players);
    }

    /// <summary>
    /// Logs the sale through the short overload with tax and shipping at 0. It logs it again
    /// through a transaction builder, plus one item with quantity 1. None of it is skipped in the
    /// editor.
    /// </summary>
    public void SendInAppPurchaseTransaction(string transactionIdentifier, float price, string currencyCode, string localizedTitle, string productIdentifier)
    {
        analytics.LogTransaction(transactionIdentifier, "Google Play", price, 0, 0, currencyCode);

        TransactionHitBuilder transaction = new TransactionHitBuilder();
        transaction.SetTransactionID(transactionIdentifier);
        transaction.SetAffiliation("Google Play");
        transaction.SetRevenue(price);
        transaction.SetShipping(0);
        transaction.SetCurrencyCode(currencyCode);
        analytics.LogTransaction(transaction);
        
        ItemHitBuilder item = new ItemHitBuilder();
        item.SetTransactionID(transactionIdentifier);
        item.SetName(localizedTitle);
        item.SetSKU(productIdentifier);
        item.SetPrice(price);
        item.SetQuantity(1);
        item.SetCurrencyCode(currencyCode);
        analytics.LogItem(item);
    }

    void Start ()
    {

        if (MinigolfSettings.IsFirstLaunch) {
            notifyAnalytics (APP_OPENED_CATEGORY, APP_FIRST_LAUNCH, null, -1);
        } else {
            notifyAnalytics (APP_OPENED_CATEGORY, APP_LAUNCHED, null, -1);
        }

    }

    void OnApplicationPause (bool pauseStatus)
    {
        // Ignores pause callbacks in the first ten frames, so the startup resume is not counted as
        // a return from background.
        if (Time.frameCount > 10)
            if (!pauseStatus) {
                notifyAnalytics (APP_OPENED_CATEGORY, APP_RETURNED_FROM_BACKGROUND, null, -1);
            }
    }

    void OnDestroy ()
    {
        Debug.Log ("Stop google tracking");
        analytics.StopSession ();
    }

}
