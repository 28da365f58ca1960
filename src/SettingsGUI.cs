/*
 * Shows the settings screen by rendering a SettingsMenuHUD_IOS inside a scaling transform over the
 * shared background. Start builds it, registers the static instance and hides the component until
 * something enables it; the back button returns to the main menu.
 */
using UnityEngine;

public class SettingsGUI : MonoBehaviour {

   public static SettingsGUI settingsGUI;
   private GUITransform scaleTransform;
   private SettingsMenuHUD.MusicVolumeUpdated musicVolumeListener;

   private SettingsMenuHUD_IOS settingsMenuHUD_IOS;

   /// <summary>
   /// May be set before or after Start: the value is stored and passed to the HUD now if it exists,
   /// otherwise Start passes it on.
   /// </summary>
   public SettingsMenuHUD.MusicVolumeUpdated MusicVolumeListener {
      set {
         this.musicVolumeListener = value;
         if( this.settingsMenuHUD_IOS != null ) {
            this.settingsMenuHUD_IOS.musicVolumeListener = this.musicVolumeListener;
         }
      }
   }

   private void Start() {
      settingsGUI = this;
      this.scaleTransform = GUIScreen.CreateScalingTransform();
      this.settingsMenuHUD_IOS = new SettingsMenuHUD_IOS( new GUIButton.ButtonPressed( OnBack ) );
      this.settingsMenuHUD_IOS.musicVolumeListener = this.musicVolumeListener;
      this.scaleTransform.Child = this.settingsMenuHUD_IOS;

      this.enabled = false;
   }
   
   private void OnGUI(){
      BackgroundGUI.Render();

      this.scaleTransform.Render();
   }
   
   public void OnBack(string label){
      this.enabled = false;

      MainMenu.mainMenu.enabled = true;
   }   
}
