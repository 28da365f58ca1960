/*
 * Bridges game events to the platform's social achievement service. Start keeps the component
 * alive across scene loads and publishes it through a static instance. It then starts
 * authentication, and on success the achievements already earned are loaded into a static
 * dictionary keyed by id. Static wrappers such as HoleInOne pass a fixed id to NotifyAchievement.
 * NotifyAchievement reports 100 percent progress only when the instance exists, is initialised and
 * authenticated, and the cached entry is not marked completed. A successful report plays the
 * component's audio, and the id is also passed to analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class AchievementHandheld : MonoBehaviour {

	/// <summary>
	/// Shared by the static NotifyAchievement and the instance callbacks; stays null until Start
	/// creates it.
	/// </summary>
	private static Dictionary<string, IAchievement> achievements = null;

	/// <summary>
	/// Set true by the authentication callback whether or not authentication succeeded, so
	/// NotifyAchievement still reports after a failed login.
	/// </summary>
	private bool authenticated = false;
	/// <summary>
	/// Guards InitAchievement so that authentication is requested at most once per component.
	/// </summary>
	private bool isInit = false;
	
	private static AchievementHandheld instance = null;
	private GoogleAnalytics analytics;
	
	
	void Start() {
		
		Debug.Log("Init AchievementHandheld");
		// Looked up once here; NotifyAchievement dereferences it on every new report.
		analytics = FindObjectOfType<GoogleAnalytics>();
		instance = this;
		authenticated = false;
		DontDestroyOnLoad(this);
		
		achievements = new Dictionary<string, IAchievement>();
		
		InitAchievement();
		
	}
	
	
	public void InitAchievement()
	{
		if ( isInit ) {
			Debug.Log( "Achievement is already inited" );
			return;
		}
		
		if ( Debug.isDebugBuild )
		{
			Debug.Log( "Achievement INIT" );
		}
		isInit = true;
		Debug.Log("Invoke Social.localUser.Authenticate");
		// Authentication is asynchronous: ProcessAuthentication runs later, so this log line can
		// appear before the result.
		Social.localUser.Authenticate(ProcessAuthentication);
		Debug.Log("Post Social.localUser.Authenticate");
	}
	
	/// <summary>
	/// Callback for ResetAllAchievements; it empties the cache whatever the success flag says.
	/// </summary>
	void ResetAchievements(bool success) {
		Debug.Log("ResetAchievements " + success);
		achievements.Clear();
	}
	
	
	void ProcessAuthentication (bool success) {
		Debug.Log("ProcessAuthentication " + success);
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		authenticated = true;
		
		if ( Debug.isDebugBuild && success) {
			// Debug builds wipe every achievement on the service after each successful login, and
			// the cache is cleared when that reset reports back.
			UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(ResetAchievements);
		}
		
		if (success) {
			Social.LoadAchievements (ProcessLoadedAchievements);
		}
	}
	
	/// <summary>
	/// The parameter hides the static field of the same name, which is why the loop assigns through
	/// the class name. Entries with an existing id are overwritten.
	/// </summary>
	private void ProcessLoadedAchievements (IAchievement[] achievements) {
		Debug.Log("ProcessLoadedAchievements " + achievements.Length);
		foreach (IAchievement a in achievements)
			AchievementHandheld.achievements[a.id] = a;
	}
	
	private void resetAchievementsFinished() {
		if (Debug.isDebugBuild) {
			Debug.Log("GameCenter - Achievement reset");
		}
	
		achievements.Clear();
	}
	
	
	/// <summary>
	/// Callback for ReportProgress. It plays the attached audio only on success, when nothing is
	/// already playing, and when either the effects volume or the music volume is above zero.
	/// </summary>
	private void AchievementFinished(bool success) {
		
		if (Debug.isDebugBuild) {
			Debug.Log("AchievementFinished " + success);
		}
		if(success && !audio.isPlaying) {
			
			if(MinigolfSettings.SoundFxVolume > 0f || MinigolfSettings.MusicVolume > 0f) {
				audio.Play();
			}
		}
	}
	
	
	/// <summary>
	/// Reports an achievement at 100 percent unless the cache already holds it as completed. Calls
	/// before Start, before authentication or without an instance are only logged and dropped.
	/// </summary>
	private static void NotifyAchievement(string id)
	{
		if (Debug.isDebugBuild) {
			Debug.Log("Notify achievement " + id);
		}
		if (instance != null){
			if ( instance.isInit && instance.authenticated ) {
				
				if ( achievements.ContainsKey(id) && achievements[id].completed ) {
					
					if (Debug.isDebugBuild) {
						Debug.Log("Achievement " + id + " is already issues");
					}
					
				} else {
					if (Debug.isDebugBuild) {
						Debug.Log("Report Achievement " + id);
					}
					IAchievement a = Social.CreateAchievement ();
					a.id = id;
					a.percentCompleted = 100.0;
					// The cache is updated before the report finishes, so the new entry exists
					// whatever ReportProgress later returns.
					achievements[id] = a;
					a.ReportProgress (instance.AchievementFinished);
					// Analytics is notified straight away, without waiting for the report's
					// result.
					instance.analytics.NotifyAchievement(id);
				}
				
			} else {
				if (Debug.isDebugBuild) {
					Debug.Log("isInit " + instance.isInit + " authenticated: " + instance.authenticated + " id " + id );
				}
			}
		} else {
			Debug.Log("Cannot find AchievementHandheld - ignore achievement " + id );
		}

	}
	
	/// <summary>
	/// Each of these wrappers forwards one fixed achievement id to NotifyAchievement.
	/// </summary>
	public static void HoleInOne() {
		NotifyAchievement("lanrivo.minigolf.hole_in_one");
	}
	
	public static void UpToPar() {
		NotifyAchievement("lanrivo.minigolf.up_to_par");
	}
	
	public static void Hattrick() {
		NotifyAchievement("lanrivo.minigolf.hattrick");
	}
	
	public static void OwnLeague() {
		NotifyAchievement("lanrivo.minigolf.own_league");
	}
	
	public static void Fore() {
		NotifyAchievement("lanrivo.minigolf.fore");	
	}
	
	public static void AboutTime() {
		NotifyAchievement("lanrivo.minigolf.about_time");
	}
		
	public static void CrashLanding() {
		NotifyAchievement("lanrivo.minigolf.crash_landing");
	}
		
	public static void PinballDream() {
		NotifyAchievement("lanrivo.minigolf.pinball_dream");
	}
	
	public static void ShareTheSpoils() {
		NotifyAchievement("lanrivo.minigolf.share_the_spoils");
	}
		
	public static void SettleForPar() {
		NotifyAchievement("lanrivo.minigolf.settle_for_par");
	}
} 
