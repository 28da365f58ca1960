/*
 * Shows a swipeable row of four level previews and sends a tap on the centred, owned level to the
 * player-selection screen. Awake builds the preview panel inside an offset transform. It nests
 * that panel in a scaled layout with the title, back, restore and a loading indicator, then
 * disables itself until SetVisible is called. Each LateUpdate shifts the panel by the
 * MoveLeftRight selection so the chosen preview sits at screen centre. Unowned levels get a dark
 * overlay and a buy button, kept in dictionaries keyed by level index so shop callbacks can
 * relabel, remove or re-add them. The loading indicator also acts as a busy flag that blocks
 * clicks while a purchase or restore is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SelectLevel : MonoBehaviour {
   private const int blueButtonDimension = 88;
   public GUIPosition titlePosition = new GUIPosition ();
   public GUIPosition leftPosition = new GUIPosition ();
   public GUIPosition rightPosition = new GUIPosition ();
   /// <summary>
   /// Also gives MoveLeftRight its last selectable index (4 - 1 = 3); the texture and name arrays
   /// in BuildLevelPreviewsPanel hold four entries to match.
   /// </summary>
   public const int numberOfLevels = 4;
   public Texture previewTextureBg1;
   public Texture previewTextureBg2;
   public Texture previewTextureBg3;
   public Texture previewTextureBg4;
   public Texture buyLevelTexture;

   /// <summary>
   /// Extra height added below the centred preview in the tap rectangle of IsHittingCurrentLevel.
   /// </summary>
   private const float levelTextHeight = 60f;

   private LoadingArrow loadingArrow;
   private GUIPosition guiPosition;

   private GUITransform scaleTransform;
   private GUIGroup fullLayout;

   private GUITransform levelPreviewOffset;
   private GUIGroup levelPreviewPanel;

   public GUISkin largeOrange;
   public GUISkin mediumGray;
   public GUISkin blueLeftStyle;
   public GUISkin blueRightStyle;
   /// <summary>
   /// Time of the last scroll-wheel step; CheckMouseHorizontalScroll allows at most one step per
   /// second.
   /// </summary>
   private float lastScroll = 0f;
   /// <summary>
   /// Preview size in GUI units; Awake scales both sides by 1.3 off iPhone (490 x 340 becomes 637 x
   /// 442). The preview spacing, the swipe step and the tap rectangle all derive from these.
   /// </summary>
   private float textureWidth = 490.0f;
   private float textureHeight = 340f;
   private int texturePadding = 30;

   private MoveLeftRight moveLeftRight;

   /// <summary>
   /// Set in Awake so the static LoadLevel and other screens, such as the players screen's back
   /// button, can reach the live instance.
   /// </summary>
   public static SelectLevel selectLevel;

   // We need to make sure we dont touch a buy button more than one time or it will come multiple buy pop ups.
   private float appearTime = 0f;

   /// <summary>
   /// Buy button per unowned level index; entries are added only while building the panel and are
   /// not removed from the dictionary, so LockLevel can put a button back after UnlockLevel took it
   /// off.
   /// </summary>
   private Dictionary<int,GUIButtonIOS> lookupBuyButton;   
   private Dictionary<int,GUITextureComponent> lookupBuyOverlay;
   
   public BuyLevel buyLevel;
   private InGameShop inGameShop;
   public Texture2D levelLoading;

   /// <summary>
   /// Spinner shown while a purchase or restore runs; its Enabled flag is the busy state read by
   /// StartBuy and IsValidClick.
   /// </summary>
   private GUILevelLoading levelLoadingTexture;

   /// <summary>
   /// Polled in OnGUI; a screen size change rebuilds the top layout.
   /// </summary>
   private ScreenSizeListener listener = new ScreenSizeListener ();

   /// <summary>
   /// Runs each time the screen is shown and turns swipe handling back on after Awake or OnDisable
   /// turned it off.
   /// </summary>
   void OnEnable () {
      GoogleAnalyticsChangeScene.ScreenName ("select_level");
      moveLeftRight.enabled = true;
   }

   void Awake () {

      inGameShop = FindObjectOfType(typeof(InGameShop)) as InGameShop;

      lookupBuyButton = new Dictionary<int, GUIButtonIOS>();
      lookupBuyOverlay = new Dictionary<int, GUITextureComponent>();

      buyLevel = BuyLevel.GetBuyLevel();

      // iPad previews are 30% larger than iPhone ones in both directions.
      if( !iOSGUI.isIPhone() ) {
         this.textureWidth *= 1.3f;
         this.textureHeight *= 1.3f;
      }
      // With zero padding the previews touch, so one swipe step equals exactly one preview width.
      this.texturePadding = 0;

      this.levelLoadingTexture = new GUILevelLoading( this.levelLoading );
      // Centres the spinner on the raw screen size, then shifts it 64 units right and down.
      this.levelLoadingTexture.Position = new Rect( 64 + ( Screen.width - GUILevelLoading.levelLoadingSize ) / 2f, 64 + ( Screen.height - GUILevelLoading.levelLoadingSize ) / 2f, GUILevelLoading.levelLoadingSize, GUILevelLoading.levelLoadingSize );
      this.levelLoadingTexture.Enabled = false; 

      selectLevel = this;

      MainMenu.SetMenuCamera ();

      loadingArrow = FindObjectOfType(typeof(LoadingArrow)) as LoadingArrow;
      // An existing MoveLeftRight keeps its own maxElements; only a newly added one gets index 3
      // as its limit.
      this.moveLeftRight = FindObjectOfType(typeof(MoveLeftRight)) as MoveLeftRight;
      if( moveLeftRight == null ) {
         moveLeftRight = gameObject.AddComponent<MoveLeftRight>();
         moveLeftRight.maxElements = numberOfLevels - 1;
      }

      moveLeftRight.enabled = false; // Workaround to listen to just swipes!
      // The swipe step matches the x spacing of previews, so selected index n lines up with
      // preview n in GetOffset.
      moveLeftRight.distanceBetweenElements = (int) (textureWidth + texturePadding);

      // BuildLevelPreviewsPanel must run first because BuildTopGUIiOS adds the levelPreviewOffset
      // it creates.
      BuildLevelPreviewsPanel ();
      BuildTopGUIiOS ();

      // The screen stays hidden until SetVisible enables it.
      this.enabled = false;
   }

   void OnDisable()
   {
      moveLeftRight.enabled = false; // Workaround to listen to just swipes!
   }

   /// <summary>
   /// Recording appearTime makes IsValidClick ignore clicks for 0.2 seconds, so the touch that
   /// opened this screen can't also hit a buy button.
   /// </summary>
   public void SetVisible() {
      this.enabled = true;
      appearTime = Time.time;
   }

   public void SetPrice( int levelId, string price ) {
      // The indexer requires the level to have a buy button, which only unowned levels get;
      // UpdateBuyInfo is the variant that checks first.
      this.lookupBuyButton[ levelId ].Label = price; 
   }


   // Called from inAppShop when it is determined that this one is OK to play
   public void UnlockLevel( int levelId ) {
      // Only the panel entries are removed; a level with no entry is left unchanged.
      if( Debug.isDebugBuild ) {
         Debug.Log( "UnlockLevel " + levelId );
      }
      if( lookupBuyButton.ContainsKey( levelId ) ) {
         this.levelPreviewPanel.Remove( lookupBuyButton[ levelId ] );
      }
      if( lookupBuyOverlay.ContainsKey( levelId ) ) {
         this.levelPreviewPanel.Remove( lookupBuyOverlay[ levelId ] );
      }
   }

   /// <summary>
   /// Positions are in panel coordinates whose origin is the centre of level 0's preview. Level i
   /// is centred at x = i * (textureWidth + texturePadding); for example, iPhone level 2 spans x
   /// 735 to 1225.
   /// </summary>
   void BuildLevelPreviewsPanel () {
      this.levelPreviewPanel = new GUIGroup ();

      this.levelPreviewOffset = new GUITransform();
      this.levelPreviewOffset.Child = this.levelPreviewPanel;

      Texture[] textureBgs = new Texture[]{ previewTextureBg1, previewTextureBg2, previewTextureBg3, previewTextureBg4 };

      string[] levelNames = new string[]{TextConstants.SELECT_LEVEL_LEVEL_1, TextConstants.SELECT_LEVEL_LEVEL_2, TextConstants.SELECT_LEVEL_LEVEL_3, TextConstants.SELECT_LEVEL_LEVEL_4 };

      GUIStyle mediumGreyLabel = mediumGray.label;

      if ( iOSGUI.isIPhone() ) {
         mediumGreyLabel = new GUIStyle( mediumGreyLabel );
         mediumGreyLabel.font = Resources.Load( "futurastdcondensedextrabd_iOS_40", typeof(Font) ) as Font;
      }

      // Each name is a resource prefix; "_iphone" or "_ipad" is appended to load the level-name
      // image. The loop count comes from this array.
      string[] levelFileNames = new string[]{ "thepark", "theamusementpark", "theforest", "thebeach" };
      for( int i = 0; i < levelFileNames.Length; ++i ) {
         GUITextureComponent textureComponent = new GUITextureComponent();
         float x = (-textureWidth*0.5f + i * (texturePadding+textureWidth));
         float y = -textureHeight*0.5f;

         textureComponent.Position = new Rect( x, y, textureWidth, textureHeight );
         textureComponent.TextureImage = textureBgs[i];
         this.levelPreviewPanel.Add( textureComponent );

         // The overlay is inset inside the preview frame: on iPhone 18 per side and 15 at the top,
         // giving 454 x 302; on iPad 23 and 19, giving 592 x 392.
         if( !buyLevel.IsLevelOwned( i ) ) {
            GUITextureComponent blackBg = new GUITextureComponent(); 
            if( iOSGUI.isIPhone() ) {
               float blackPadding = 18f;
               float blackTopBottom = 15f;
               float blackHeight = textureHeight - blackTopBottom * 2f - 8f;
               blackBg.Position = new Rect( x + blackPadding, y+blackTopBottom, textureWidth-2f * blackPadding, blackHeight);
            } else {
               float blackPadding = 23f;
               float blackTopBottom = 19f;
               float blackHeight = textureHeight - blackTopBottom * 2f - 12f;
               float blackWidth = textureWidth - 2f * blackPadding + 1f;
               blackBg.Position = new Rect( x + blackPadding, y+blackTopBottom, blackWidth, blackHeight );
            }
            blackBg.TextureImage = buyLevelTexture;
            this.levelPreviewPanel.Add( blackBg );

            GUIButtonIOS buyButton = new GUIButtonIOS();
            // Both dictionaries are keyed by the loop index, which is also the level id the shop
            // uses.
            this.lookupBuyButton[ i ] = buyButton; 
            this.lookupBuyOverlay[ i ] = blackBg;
            buyButton.ClickMoveOffsetY = 0;
            // Placeholder label until SetPrice or UpdateBuyInfo supplies a price, or LockLevel
            // sets the buy label.
            buyButton.Label = TextConstants.SELECT_LEVEL_BUY_UNAVAILABLE;
            // The index travels as a string through the button listener, and StartBuy parses it
            // back to an int.
            buyButton.ClickID = i.ToString();

            if( iOSGUI.isIPhone() ) {
               buyButton.Init( GUIButtonIOS.ColorType.Orange, IOSFont.FontSize.Large );
            } else {
               buyButton.Init( GUIButtonIOS.ColorType.Orange, IOSFont.FontSize.Medium );
            }


            
            float minWidth;
            float maxWidth;
            float extrawidth = iOSGUI.isIPhone() ? 160 : 120;
            // The width fits the unavailable text plus a margin of 160 (iPhone) or 120 (iPad). The
            // button is centred on the overlay both ways because its top sits half its height
            // above the overlay centre.
            buyButton.GuiStyle.CalcMinMaxWidth( new GUIContent( TextConstants.SELECT_LEVEL_BUY_UNAVAILABLE ), out minWidth, out maxWidth  );
            float buttonWidth = maxWidth + extrawidth;
            float height = iOSGUI.isIPhone() ? 170 : 50;
            float offsetY = iOSGUI.isIPhone() ? -height/2f : -height/2f;
            buyButton.Position = new Rect( blackBg.Position.center.x - buttonWidth / 2f, blackBg.Position.center.y + offsetY, buttonWidth, height );
            buyButton.ClickID = i.ToString();
            buyButton.ButtonListener = OnBuyButton;

            this.levelPreviewPanel.Add( buyButton );
         }
       
         GUITextureComponent levelNameTex = new GUITextureComponent();
         levelNameTex.TextureImage = Resources.Load( levelFileNames[i] + ( iOSGUI.isIPhone() ? "_iphone" : "_ipad" ), typeof(Texture2D) ) as Texture2D;
         // Centres the name image under its preview's centre, 45 units below the preview's bottom
         // edge.
         float levelNameX = i * (texturePadding+textureWidth) - (levelNameTex.TextureImage.width/2);

         float levelNameY =  y + textureHeight + 45;

         levelNameTex.Position = new Rect( levelNameX, levelNameY, levelNameTex.TextureImage.width, levelNameTex.TextureImage.height );

         this.levelPreviewPanel.Add( levelNameTex );
      }
   }

   /// <summary>
   /// The label argument is the button's ClickID, the level index as text.
   /// </summary>
   void OnBuyButton( string label ) {
      if( IsValidClick() ) {
         StartBuy( label );
      }
   }

   void StartBuy( string id ) {
      // Busy check: while the spinner shows, a second tap does not start another purchase.
      if( !levelLoadingTexture.Enabled ) {
         levelLoadingTexture.Enabled = true;
         if( Debug.isDebugBuild ) {
            Debug.Log( "OnBuyButton - clickid:" + id );
         }
         inGameShop.Buy( int.Parse( id ) );
      }

   }

   /// <summary>
   /// Lets the shop clear or set the busy state once a purchase or restore finishes.
   /// </summary>
   public void SetWaitState( bool state ) {
      levelLoadingTexture.Enabled = state;
   }

   public void LockLevel( int levelId ) {
      GUIButtonIOS buyButton = null;
      if( this.lookupBuyButton.TryGetValue( levelId, out buyButton ) ) {
         buyButton.Label = TextConstants.SELECT_LEVEL_BUY_LABEL;
         // The Contains checks stop duplicates when a level is locked again while its button is
         // still on the panel.
         if( !this.levelPreviewPanel.Contains( buyButton ) ) {
            this.levelPreviewPanel.Add( buyButton );
         }
         if( !this.levelPreviewPanel.Contains( lookupBuyOverlay[levelId] ) ) {
            this.levelPreviewPanel.Add( lookupBuyOverlay[levelId] );
         }
      }
   }

   /// <summary>
   /// Called from Awake and again from OnGUI after a screen resize. Each call makes a new scaling
   /// transform and group but reuses levelPreviewOffset and levelLoadingTexture, so their state
   /// carries over.
   /// </summary>
   void BuildTopGUIiOS() {
      this.scaleTransform = GUIScreen.CreateScalingTransform();
      this.fullLayout = new GUIGroup();
      this.scaleTransform.Child = this.fullLayout;

      this.fullLayout.Add( this.levelPreviewOffset );
      this.fullLayout.Add( iOSGUI.CreateTitleTexture( TextConstants.SELECT_LEVEL_TITLE ) );

      this.fullLayout.Add( iOSGUI.CreateBack( new GUIButton.ButtonPressed( GotoMainMenu ) ) );
      
      this.fullLayout.Add( iOSGUI.CreateRestore( new GUIButton.ButtonPressed( RestoreBuy ) ) );

      this.fullLayout.Add( this.levelLoadingTexture );
   }

   public void UpdateBuyInfo( int id, string price ) {
      GUIButtonIOS button = null;
      // Levels without a buy button are ignored.
      if( this.lookupBuyButton.TryGetValue( id, out button ) ) {
         button.Label = price;
      }
   }
   
   void RestoreBuy( string label ) {
      if( IsValidClick() ) {
         // The spinner stays up, blocking clicks, until SetWaitState(false).
         levelLoadingTexture.Enabled = true;
         inGameShop.RestoreBuy();
      }
   }

   void GotoMainMenu( string label ) {
      if( IsValidClick() ) {
         this.enabled = false;
         MainMenu.mainMenu.enabled = true;
      }
   }

   /// <summary>
   /// Alternative layout with a text title and arrow buttons wired to MoveLeftRight; each arrow is
   /// added only when its skin is assigned.
   /// </summary>
   void BuildTopGUI () {
      this.scaleTransform = GUIScreen.CreateScalingTransform();
      this.fullLayout = new GUIGroup();
      this.scaleTransform.Child = this.fullLayout;

      this.fullLayout.Add( this.levelPreviewOffset );

      GUITextComponent title = new GUITextComponent();
      title.Text = TextConstants.SELECT_LEVEL_TITLE;
      title.ShadowWidth = 2;
      title.Position = titlePosition.GetRect ();
      title.GuiStyle = largeOrange.label;
      title.ForegroundColor = ColorConstants.ORANGE;
      this.fullLayout.Add ( title );

      if ( blueLeftStyle != null ) {
         GUIButton leftArrow = new GUIButton();
         leftArrow.GuiStyle = blueLeftStyle.button;
         leftArrow.Position = leftPosition.GetRect();
         leftArrow.ButtonListener =new GUIButton.ButtonPressed( moveLeftRight.GoLeft );
         this.fullLayout.Add ( leftArrow );
      }

      if ( blueRightStyle != null ) {
         GUIButton rightArrow = new GUIButton();
         rightArrow.GuiStyle = blueRightStyle.button;
         rightArrow.Position = rightPosition.GetRect();
         rightArrow.ButtonListener = new GUIButton.ButtonPressed( moveLeftRight.GoRight );
         this.fullLayout.Add ( rightArrow );
      }
   }
   
   private Vector3 GetOffset() 
   {
      // Puts the panel origin at screen centre minus selected times the step, which centres the
      // selected preview. Selected is fractional while sliding; 1.5 with a 490 step shifts by 735.
      return new Vector3( GUIScreen.width * 0.5f - moveLeftRight.selected * ( textureWidth + texturePadding ), GUIScreen.height * 0.5f );
   }

   private void UpdatePreviewTransform() {
      this.levelPreviewOffset.Position = GetOffset();
   }

   private bool isMoving() {
      // For example, selected 1.9 gives 0.1 (moving), while 1.97 gives 0.03 (settled).
      float diff = Mathf.Abs( moveLeftRight.selected - Mathf.Round( moveLeftRight.selected ) );
      return diff > 0.05f;
   }

   void LateUpdate() {
      UpdatePreviewTransform();
      // A level starts only on release of the primary button inside the centred preview, when the
      // release is not a swipe, no purchase is pending, the 0.2 second guard has passed, the slide
      // has settled and the level is owned.
      if( Input.GetMouseButtonUp(0) && IsHittingCurrentLevel() && !moveLeftRight.swipeListener.IsSwipe && IsValidClick() && 
          !isMoving() && buyLevel.IsLevelOwned( moveLeftRight.target ) ) {

         // Level numbers in file names start at 1, so target 0 loads "levelpack1_ios".
         LoadLevel( moveLeftRight.target+1 );
      }
   }
      
   /// <summary>
   /// Does not load the scene. It stores the file name in PlayerPrefs and switches to the player
   /// screen, whose start button later calls LoadSelectedLevel.
   /// </summary>
   private static void LoadLevel( int level ) {
      string platformSuffix = "_ios";
      string levelFileName = "levelpack" + level + platformSuffix;

      PlayerPrefs.SetString( "Level", levelFileName );
      selectLevel.enabled = false;
      SelectPlayers.selectPlayersGUI.enabled = true;

      if( Debug.isDebugBuild ) {
         Debug.LogWarning( "Load level " + levelFileName );
      }
   }

   /** Only use for testing! */
   public static void LoadLevelDirectly( int level ) {
      // Loads immediately, skipping PlayerPrefs and the player screen.
      string platformSuffix = "_ios";
      string levelFileName = "levelpack" + level + platformSuffix;
      LevelLoading.LoadLevel( levelFileName );
      Debug.LogWarning( "Load level directly " + levelFileName );
   }

   public static void LoadSelectedLevel() {
      // PlayerPrefs.GetString returns an empty string when "Level" was never stored, which takes
      // the error branch.
      string levelFileName = PlayerPrefs.GetString( "Level" );

      if( levelFileName != null && levelFileName.Length > 0 ) {
         LevelLoading.LoadLevel( levelFileName );
      } else {
         Debug.LogError( "Cannot load level " + levelFileName );
      }
   }

   private bool IsHittingCurrentLevel () {

      Vector3 touchPos = Input.mousePosition;
      if( IsHittingArrows( touchPos ) ) {
         // Disreguard if we are hitting on the arrows
         return false;
      }

      // The rectangle is the centred preview in scaled GUI units, extended downward by
      // levelTextHeight; the mouse position is transformed into the same units.
      return new Rect( ( GUIScreen.width - textureWidth) * 0.5f, ( GUIScreen.height - textureHeight) * 0.5f, textureWidth, textureHeight + levelTextHeight ).Contains( GUIScreen.TransformMousePosition( Input.mousePosition ) );
   }
   private bool IsHittingArrows( Vector3 mousePosition ) {
      mousePosition = GUIScreen.TransformMousePosition( mousePosition );
      if( leftPosition.GetRect().Contains( mousePosition ) ) {
         return true;
      } else if( rightPosition.GetRect().Contains( mousePosition ) ) {
         return true;
      }
      return false;
   }

   void OnGUI() {
      // Runs for every GUI event, but only scroll-wheel events have an effect.
      CheckMouseHorizontalScroll();
      BackgroundGUI.Render();
      GUI.depth = 0;
      if( this.listener.IsScreenSizeChanged() ) {
         BuildTopGUIiOS();
      }
      this.scaleTransform.Render();
   }

   private bool IsValidClick() {
      bool isWaiting = levelLoadingTexture != null && levelLoadingTexture.Enabled == true;
      // For example, with appearTime 10.0, clicks count only after 10.2 seconds.
      bool validAppearTime = (appearTime + 0.2f < Time.time);
      return !isWaiting && validAppearTime;
   }
   public void SetLevel2AndBuy() {
      // Only acts from the first level: it slides to index 1 and buys it after 1.5 seconds, so
      // level 1 must still have a buy button entry.
      if( moveLeftRight.selected == 0 ) {
         moveLeftRight.GoRight( string.Empty );
         StartCoroutine( AutoBuy( 1.5f ) );
      }
   }

   IEnumerator AutoBuy( float seconds ) {
      yield return new WaitForSeconds(seconds);
      // If the screen was closed during the wait, MoveLeftRight is disabled and no purchase
      // starts.
      if( moveLeftRight.enabled ) {
         StartBuy( this.lookupBuyButton[1].ClickID );
      }
   }

   
   
   void CheckMouseHorizontalScroll() {
      Event e = Event.current;
      if ( e.type == EventType.ScrollWheel ) {
         Vector2 scrollDelta = e.delta;
         
         // A horizontal delta above 4 in magnitude moves one level, at most once per second; a
         // negative delta moves left.
         if( ( Mathf.Abs( scrollDelta.x ) > 4 ) && ( lastScroll < (Time.time-1) ) ) {
            if( scrollDelta.x < 0 ) {
               moveLeftRight.GoLeft( string.Empty );
            } else {
               moveLeftRight.GoRight( string.Empty );
            }
            lastScroll = Time.time;
         }
      }
   }
}
