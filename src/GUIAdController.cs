/*
 * Drives one interstitial ad shown before a level loads. On the first Awake of the process, it
 * prefetches outside the editor if no level has been bought. StartShowAdd shows a loaded ad, or
 * otherwise goes straight to AddCloseButtonPressed. That method, also reached when the ad closes,
 * prefetches the next ad and loads the selected level. Static fields keep the ad and its flags
 * across scene reloads. A failed load schedules a retry with a doubling delay.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class GUIAdController : MonoBehaviour {
					private const string adUnitId = "YOUR_AD_UNIT_ID";
					public LevelLoadingAnim levelLoadingAnim;
					public SelectPlayers selectPlayers;
					public SelectLevel selectLevel;

					/// <summary>
					/// Statics outlive scene loads, so only the process's first Awake sees firstRun
					/// as true.
					/// </summary>
					private static bool firstRun = true;
					private static bool adFetched = false;
					/// <summary>
					/// Retry delay in seconds, doubled after each failure: 30, then 60, then 120.
					/// Nothing in this class resets it.
					/// </summary>
					private static int adFailRetry = 30;
					public static bool recievedAd = false;

					private static InterstitialAd interstitial;


					public bool DoShowAd ()
					{
										// Ads are shown only while the player owns no level.
										var show = !selectLevel.buyLevel.IsAnyLevelOwned ();
										Debug.Log ("Do show ad " + show);

										return show;
					}

					public void Awake ()
					{
										bool showAd = DoShowAd ();

										Debug.Log ("GUIAdController first run: " + firstRun + " show ad " + showAd);
										if (!Application.isEditor && showAd && firstRun) {
															FetchAdd ();
										}
										firstRun = false;
					}




					/// <summary>
					/// Called by name through Invoke; force skips the adFetched check so a retry
					/// always builds a new request.
					/// </summary>
					void ResendRequest ()
					{
										FetchAdd (true);
					}


					void FailedToReceiveAdEvent (string reason)
					{
										Debug.Log ("FailedToReceiveAdEvent " + reason);
										recievedAd = true;
					}

					void LeavingApplicationEvent ()
					{
										Debug.Log ("LeavingApplicationEvent");
					}

					void PresentingScreenEvent ()
					{
										Debug.Log ("PresentingScreenEvent");
					}

					void ReceivedAdEvent ()
					{
										Debug.Log ("ReceivedAdEvent");
										recievedAd = true;
					}

					public void Destroy ()
					{


					}

					void FetchAdd (bool force = false)
					{
										if ((adFetched) && !force) {
															Debug.Log ("Ad prefetch - skipped - already fetched");
															return;
										}

										interstitial = new InterstitialAd (adUnitId);
										interstitial.OnAdLoaded += (object sender, EventArgs args) => {
															recievedAd = true;
															Debug.Log ("interstitial.OnAdLoaded");

															Debug.Log ("Loaded successfully");
										};
										// A failed load clears the flag so StartShowAdd will not
										// try to show this ad.
										interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
															recievedAd = false;
															Invoke ("ResendRequest", adFailRetry);
															adFailRetry *= 2;
															Debug.Log ("interstitial.OnAdFailedToLoad " + args.Message);
										};
										interstitial.OnAdClosed += (object sender, EventArgs args) => {
															// The static interstitial can outlive the controller
															// that created it, so the handler looks up whichever
															// controller is live. With none, it loads the level
															// directly.
															GUIAdController adController = GameObject.FindObjectOfType<GUIAdController> ();
															if (adController != null) {
																				adController.AddCloseButtonPressed ();
															} else {
																				SelectLevel.LoadSelectedLevel ();
															}
										};
										interstitial.OnAdLeavingApplication += (object sender, EventArgs args) => {
															Debug.Log ("interstitial.OnAdLeavingApplication");
										};


										// Create an ad request.
										AdRequest request = new AdRequest.Builder ()
															// Add the test device and check your logs for the hashed device ID to
															// get test ads on a physical device.
															.AddTestDevice ("YOUR_TEST_DEVICE_ID")
															.Build ();

										// Load the interstitial with the request.
										interstitial.LoadAd (request);

			
										// A normal fetch clears the flag until OnAdLoaded sets it
										// for the new ad.
										if (!force)
															recievedAd = false;
					}



					public void StartShowAdd ()
					{
						if (Application.isEditor) {
							SelectLevel.LoadSelectedLevel ();

						} else {
							selectPlayers.enabled = false;
							levelLoadingAnim.enabled = true;
							// Stops a later Awake from prefetching again.
							firstRun = false;
							// Needs both the flag and IsLoaded; otherwise it proceeds as if the ad
							// had been closed.
							if (recievedAd && interstitial.IsLoaded ()) {
								interstitial.Show ();
							} else {
								AddCloseButtonPressed ();

							}
						}

					}


					public void AddCloseButtonPressed ()
					{
										FetchAdd ();

										Debug.Log ("DismissingScreenEvent");
										SelectLevel.LoadSelectedLevel ();
					}

					/// <summary>
					/// This overload takes one string so SendMessage-style callers, which pass one
					/// argument, can reach it.
					/// </summary>
					public void AddCloseButtonPressed (string neededForSendMessage)
					{
										FetchAdd ();
										SelectLevel.LoadSelectedLevel ();

					}

					/// <summary>
					/// Hides the loading animation and re-enables level selection before calling
					/// SetLevel2AndBuy.
					/// </summary>
					public void AddRemoveAddPressed (string neededForSendMessage)
					{
					                        levelLoadingAnim.enabled = false;
					                        selectLevel.enabled = true;
					                        selectLevel.SetLevel2AndBuy ();
					}

}
