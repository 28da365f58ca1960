/*
 * Builds and drives the player setup screen: four name buttons, a 1 to 4 player toggle group and a
 * start button inside a scaling transform. The toggles set Players.NumberOfPlayers and enable only
 * that many name buttons. Tapping a name opens or retargets the touch keyboard; Render copies its
 * text into the button and Players, capped at 16 characters, and Update blinks a cursor.
 * selectedNameIndex links these steps and is reset to -1 once the keyboard closes.
 */
using UnityEngine;

public class SelectPlayersHUD : GUIGroup {
   private const int MAX_NAME_LENGTH = 16;
   
   /// <summary>
   /// Name buttons indexed by player row.
   /// </summary>
   private GUIButton[] guiButtons = new GUIButton[ 4 ];
   private Players players;

   private GUITransform scale;
   private GUIStyle playerName;
   private TouchScreenKeyboard keyboard;
   /// <summary>
   /// Row being edited, or -1 after editing ends; it starts at 0, so the first Render with no
   /// keyboard resets row 0's label and sets -1.
   /// </summary>
   private int selectedNameIndex;
   private GUIStyle labelStyle;
   private GUIStyle playersLabelStyle;
   private GUIStyle playersButtonNormal;
   private GUIStyle playersButtonSelected;
   private GUIStyle playersBackground;
   private GUIStyle startStyle;

   private GUIButton.ButtonPressed onStart;

   /// <summary>
   /// Holds the rect from the last loop pass because each row overwrites it; PlayerNameClicked
   /// compares only its x range, which is the same for every row.
   /// </summary>
   private Rect deleteButtonRect;

   private bool isCursorVisible;


   public SelectPlayersHUD( GUIStyle labelStyle, GUIStyle playersLabelStyle, GUIStyle playerName, GUIStyle playersButtonNormal, GUIStyle playersButtonSelected, GUIStyle playersBackground, GUIStyle startStyle, GUIButton.ButtonPressed onStart, Players players ) {
      this.players = players;
      this.playerName = playerName;

      this.labelStyle = labelStyle;
      this.playersLabelStyle = playersLabelStyle;
      this.playersButtonNormal = playersButtonNormal;
      this.playersButtonSelected = playersButtonSelected;
      this.playersBackground = playersBackground;
      this.startStyle = startStyle;
      this.onStart = onStart;
      BuildGUI ();
   }

   private void BuildGUI() {
      this.scale = GUIScreen.CreateScalingTransform ();
      GUIGroup layoutGroup = new GUIGroup ();

      this.Add( this.scale ); 

      this.scale.Child = layoutGroup; 

      bool isIPhoneVar = iOSGUI.isIPhone();
      layoutGroup.Add( iOSGUI.CreateTitleTexture( TextConstants.SELECT_PLAYERS_NEW_GAME ) );

      GUIButton.ButtonPressed[] nameListeners = new GUIButton.ButtonPressed[4];
      nameListeners[0] = PlayerName1Clicked;
      nameListeners[1] = PlayerName2Clicked;
      nameListeners[2] = PlayerName3Clicked;
      nameListeners[3] = PlayerName4Clicked;

      // iPad rows start at y 437 and step 80 (437, 517, 597, 677); iPhone rows start at 325 and
      // step 100.
      int posX = 128;
      int firstY = 437;
      int width = 511;
      int height = 61;
      int strokeWidth = 1;
      int yIncrement = 80;

      if( isIPhoneVar ) {
         posX = 24;
         firstY = 325;
         width = 593;
         height = 82;
         yIncrement = 100;
      }

      if( isIPhoneVar ) {
         GUISkin skin = Resources.Load( "iOS_PlayerNameiPhone", typeof(GUISkin) ) as GUISkin;
         this.playerName = skin.button;
      }

      this.guiButtons = new GUIButton[ 4 ];
      for( int i = 0; i < 4; ++i ) {
         int posY = firstY + yIncrement * i;

         // Grows the row by the 1-unit stroke on every side, e.g. iPad row 0 becomes (127, 436,
         // 513, 63).
         Rect buttonPos = new Rect( posX - strokeWidth, posY - strokeWidth, width + strokeWidth * 2, height + strokeWidth * 2 ); 
           
         GUIButton nameButton = new GUIButton();
         nameButton.Position = buttonPos;
         nameButton.Label = players.GetPlayerName( i );
         nameButton.ButtonListener = nameListeners[ i ];
         nameButton.GuiStyle = playerName;
         nameButton.ContentColor = ColorConstants.DARK_GRAY;
         this.guiButtons[i] = nameButton;

         float widthDelete = 32;
         // The delete area starts 461 units into the row on iPad as a 32 square, and 520 units in
         // on iPhone as a 50 square.
         this.deleteButtonRect = new Rect( buttonPos.x + 461f, buttonPos.y+17f, widthDelete, widthDelete );
         if( isIPhoneVar ) {
            this.deleteButtonRect = new Rect( buttonPos.x + 520f, buttonPos.y+20f, widthDelete+18f, widthDelete+18f );
         }

         layoutGroup.Add( nameButton );
      }

      GUITextureComponent playersTexture = new GUITextureComponent();

      playersTexture.TextureImage = Resources.Load( "new_game_players" + ( isIPhoneVar ? "_iphone" : "_ipad" ), typeof(Texture2D) ) as Texture2D;

      if( isIPhoneVar ) {
         playersTexture.Position = new Rect( 32f, 191f, playersTexture.TextureImage.width, playersTexture.TextureImage.height );
      } else {
         playersTexture.Position = new Rect( 127f, 314f, playersTexture.TextureImage.width, playersTexture.TextureImage.height );
      }

      layoutGroup.Add( playersTexture );

      Rect groupPosition;
      if( isIPhoneVar ) {
         groupPosition =  new Rect( 199, 173, 418, 100 );
      } else {
         groupPosition = new Rect( 348, 316, 290, 64 );
      }

      GUIBox backgroundGroup = iOSGUI.CreateDarkBackground( groupPosition );
      layoutGroup.Add( backgroundGroup );

      string resourceNameOrange = isIPhoneVar ? "iOS_FontXLargeOrangeAlt" : "iOS_FontLargeOrangeAlt";
      string resourceNameGray = isIPhoneVar ? "iOS_PlayersDeselectedXL" : "iOS_PlayersDeselected";
      GUISkin orangeSkin = Resources.Load( resourceNameOrange, typeof(GUISkin) ) as GUISkin;
      GUISkin graySkin = Resources.Load( resourceNameGray, typeof(GUISkin) ) as GUISkin;

      GUIButtonGroup buttonGroup = new GUIButtonGroup();

      for( int i = 0; i < 4; ++i ) {
         GUIToggleButton button = new GUIToggleButton();
         button.GuiStyle = graySkin.button;
         button.GuiStyleSelected = orangeSkin.button;

         int xPadding = 4;
         int yPadding = 4;
         int buttonWidth = 69;
         int buttonHeight = 55;
         int xStroke = 0;
         int yStroke = 0;
         int yShadow = 0;

         if( isIPhoneVar ) {
            buttonWidth = 102;
            buttonHeight = 84;
            yPadding = 8;
            xPadding = 2;
         }
         // Toggles sit side by side from the group's left edge; on iPad x is 352, 421, 490 and
         // 559. Stroke and shadow are zero, so the size is unchanged.
         button.Position = new Rect( groupPosition.x + xPadding + buttonWidth*i - xStroke, groupPosition.y + yPadding - yStroke, buttonWidth+xStroke*2, buttonHeight + yStroke + yShadow );
         // The click id is the zero-based index, and PlayersButtonPressed adds 1 to get the count
         // shown in the label.
         button.clickId = "" + i;
         button.Label = ( i + 1 ) + "";
         button.ButtonGroup = buttonGroup;
         button.ButtonListener = PlayersButtonPressed;

         // Preselects the toggle that matches the stored player count.
         if( i == ( players.NumberOfPlayers - 1) ) {
            buttonGroup.selectedButton = button;
         }

         layoutGroup.Add(button);
      }

      float startButtonWidth = 258;
      float startButtonHeight = 108;

      // Centres the button horizontally in GUI width; iPhone recomputes this after changing the
      // width.
      float startButtonXPos = ( GUIScreen.width - startButtonWidth ) / 2f;
      float startButtonYPos = 850;

      if( isIPhoneVar ) {
         startButtonYPos = 734;
         startButtonWidth = 474f;
         startButtonHeight = 170f;
         startButtonXPos = ( GUIScreen.width - startButtonWidth ) / 2f;

         GUISkin startSkin = (GUISkin) Resources.Load( "iOS_FontXLargeGreen", typeof(GUISkin) );
         this.startStyle = startSkin.button;
      }

      // Checked after the iPhone branch so iPhone 5 keeps the iPhone size but uses y 910.
      if( iOSGUI.isIPhone5() ) {
         startButtonYPos = 910f;
      } 

      GUIButtonIOS startButton = new GUIButtonIOS();
      if( isIPhoneVar ) {
         startButton.Init( GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Large );
      } else {
         startButton.Init( GUIButtonIOS.ColorType.Green, IOSFont.FontSize.Medium );
      }
      startButton.Position = new Rect( startButtonXPos, startButtonYPos, startButtonWidth, startButtonHeight );
      startButton.ButtonListener = this.onStart;
      startButton.Label = TextConstants.SELECT_PLAYERS_START_GAME;
      layoutGroup.Add( startButton );

      // Runs after all name buttons exist so their enabled states match the stored count from the
      // start.
      UpdateNumberOfPlayers ();

      layoutGroup.Add( iOSGUI.CreateBack( new GUIButton.ButtonPressed( GoBack ) ) );
   }

   private void GoBack( string label ) {
      
      SelectPlayers.selectPlayersGUI.enabled =false;
      // SetVisible also restarts the level screen's 0.2 second click guard.
      SelectLevel.selectLevel.SetVisible();
   }

   private void UpdateNumberOfPlayers() {
      for ( int i = 0; i < 4; ++i ) {
         // Enables the first NumberOfPlayers rows; a count of 2 enables rows 0 and 1 only.
         bool enabled = players.NumberOfPlayers > i;
         this.guiButtons[ i ].Enabled = enabled;
      }
   }

   private void PlayersButtonPressed( string label ) {
      // Labels "0" to "3" become counts 1 to 4.
      players.NumberOfPlayers = int.Parse( label ) + 1;
      UpdateNumberOfPlayers ();
   }

   private void PlayerNameClicked( int index ) {
      // The first tap opens the keyboard (its input field is hidden off iPhone). Later taps reuse
      // it, reset the previous row's style and load the new row's name into it.
      if( keyboard == null ) {
         TouchScreenKeyboard.hideInput = !iOSGUI.isIPhone();
         this.keyboard = TouchScreenKeyboard.Open( players.GetPlayerName( index ), TouchScreenKeyboardType.ASCIICapable, false, false, false, false );
      } else {
         this.guiButtons[ this.selectedNameIndex ].GuiStyle = this.playerName;
         this.keyboard.text = players.GetPlayerName( index );
      }
      this.selectedNameIndex = index;
      // Refreshing every label removes any blinking cursor left on another row.
      for( int i = 0; i < this.guiButtons.Length; ++i ) {
         this.guiButtons[ i ].Label = players.GetPlayerName( i );
      }
      this.keyboard.active = true;

      // The tap's x is converted to GUI units; inside the delete strip it clears this row's name
      // right after selecting it.
      float x = ( Input.mousePosition / GUIScreen.Scale ).x;
      if( x > this.deleteButtonRect.xMin && x < this.deleteButtonRect.xMax ) {
         DeletePlayerName( index );
      }
   }

   public override void Render() {
      if( keyboard != null ) {
         // The label differs from the keyboard text whenever the cursor is appended; the name is
         // stored only when the text itself changed.
         if( !this.guiButtons[ selectedNameIndex ].Label.Equals( this.keyboard.text ) ) {
            string text = this.keyboard.text;
            // Text over 16 characters is cut to 16 and written back, so the keyboard also shows
            // the limit.
            if( text.Length > MAX_NAME_LENGTH ) {
               text = text.Substring( 0, MAX_NAME_LENGTH );
               this.keyboard.text = text;
            }
            if( !text.Equals( players.GetPlayerName( this.selectedNameIndex ) ) ) {
               this.guiButtons[selectedNameIndex].Label = text;
               players.SetPlayerName( this.selectedNameIndex, text );
            }
         }

         // Dropping the keyboard here lets the next Render restore the plain label and set -1.
         if( this.keyboard.done || !this.keyboard.active ) {
            this.keyboard = null;
         }
      } else if( selectedNameIndex != -1 ) {
         this.guiButtons[ selectedNameIndex ].Label = players.GetPlayerName( selectedNameIndex );
         selectedNameIndex = -1;
      }
      base.Render();
   }

   public void Update() {
      if( keyboard != null ) {
         // The cursor shows in the second half of each 2 second cycle, e.g. at time 3.4 the
         // remainder is 1.4, so it is visible; the label is rewritten only when this state flips.
         float blinkTime = Time.time % 2;
         bool shouldShowCursor = blinkTime > 1;
         
         if( shouldShowCursor != this.isCursorVisible ) {
            this.isCursorVisible = shouldShowCursor;
            this.guiButtons[ selectedNameIndex ].Label = players.GetPlayerName( selectedNameIndex ) + ( this.isCursorVisible ? "|" : string.Empty );
         }
      }
   }

   /// <summary>
   /// Clears the button, the keyboard text and the stored name together, so Render sees no
   /// difference to copy back.
   /// </summary>
   private void DeletePlayerName( int index ) {
      this.guiButtons[ index ].Label = string.Empty;
      if( keyboard != null ) {
         keyboard.text = string.Empty;
      }
      players.SetPlayerName( index, string.Empty );
   }

   /// <summary>
   /// Button listeners receive only a label string, so one wrapper per row maps the click to its
   /// index.
   /// </summary>
   private void PlayerName1Clicked( string label ) {
      this.PlayerNameClicked( 0 );
   }
   private void PlayerName2Clicked( string label ) {
      this.PlayerNameClicked( 1 );
   }
   private void PlayerName3Clicked( string label ) {
      this.PlayerNameClicked( 2 );
   }
   private void PlayerName4Clicked( string label ) {
      this.PlayerNameClicked( 3 );
   }

   /// <summary>
   /// Selects the row for editing first, then clears its name, so the keyboard opens on an empty
   /// field.
   /// </summary>
   private void PlayerNameDelete1Clicked( string label ) {
      this.PlayerNameClicked( 0 );
      DeletePlayerName( 0 );
   }
   private void PlayerNameDelete2Clicked( string label ) {
      this.PlayerNameClicked( 1 );
      DeletePlayerName( 1 );
   }
   private void PlayerNameDelete3Clicked( string label ) {
      this.PlayerNameClicked( 2 );
      DeletePlayerName( 2 );
   }
   private void PlayerNameDelete4Clicked( string label ) {
      this.PlayerNameClicked( 3 );
      DeletePlayerName( 3 );
   }
}
