/*
 * Hosts the player-count and name screen. Awake registers the static instance, creates the Players
 * data and hides the component. Start builds a SelectPlayersHUD from the skins' styles, then
 * Update and OnGUI forward to it each frame. The start button saves preferences, then either
 * starts an ad or loads the level that SelectLevel stored.
 */
using UnityEngine;

public class SelectPlayers : MonoBehaviour{
   private Players players;
   private SelectPlayersHUD selectPlayers;
   public GUISkin label;
   public GUISkin labelPlayers;
   public GUISkin playerName;
   public GUISkin playerButton;
   public GUISkin playerButtonSelected;
   public GUISkin playersBackground;
   public GUISkin startButton;

   public static SelectPlayers selectPlayersGUI;

   /// <summary>
   /// If none is assigned in the inspector, one is looked up in the scene.
   /// </summary>
   public GUIAdController adController;

   void Awake() {
      if( this.adController == null ) {
         this.adController = FindObjectOfType<GUIAdController>();
      }
      SelectPlayers.selectPlayersGUI = this;
      this.players = new Players ();
      MainMenu.SetMenuCamera ();
      this.enabled = false;
   }

   void OnEnable() {
      GoogleAnalyticsChangeScene.ScreenName( "select_players" );
   }
   void Start(){
      GUIButton.ButtonPressed startListener = new GUIButton.ButtonPressed (StartGame);
      // Built in Start rather than Awake; labelPlayers must hold at least one custom style.
      this.selectPlayers = new SelectPlayersHUD (
         this.label.label,
         this.labelPlayers.customStyles [0],
         this.playerName.button,
         this.playerButton.button,
         this.playerButtonSelected.button,
         this.playersBackground.label,
         this.startButton.button,
         startListener,
         this.players);
   }

   public void Update() {
      this.selectPlayers.Update ();
   }


   public void OnGUI () {
      BackgroundGUI.Render();
      this.selectPlayers.Render ();
   }

   private void StartGame( string label ) {
      // Saving first writes pending preferences, including the level name stored by
      // SelectLevel.LoadLevel, before either branch runs.
      PlayerPrefs.Save();
      if( this.adController.DoShowAd() ) {
         this.adController.StartShowAdd();
      } else {
         SelectLevel.LoadSelectedLevel();
      }
   }
}
