/*
 * Builds a scrolling instructions page from a background texture, three screenshots and seven text
 * blocks, choosing phone or tablet assets when it is constructed. The content sits in a group
 * under a GUITransform, and SetY moves that transform vertically within a clamped range. The back
 * button is added beside the transform, so it stays fixed while the content scrolls. Rebuild takes
 * positions, fonts and scales from layout arrays on the InstructionsGUI passed in, so those arrays
 * must be filled before the constructor runs. GetY reads back the current scroll offset.
 */
using System;
using UnityEngine;

public class InstructionsHUD : GUIGroup
{


    /// <summary>
    /// Scrollable content height in GUI units. SetY uses it as the lower scroll limit, and the
    /// constructor sets it per device.
    /// </summary>
    public float height;

    private InstructionsGUI gui;
    private GUITransform transform;
    private GUIGroup transformGroup;

    private GUITextureComponent helpDescription = new GUITextureComponent();
    /// <summary>
    /// Three slots, one per screenshot loaded in the constructor; BuildIPad and BuildIPhone write
    /// to all three.
    /// </summary>
    private GUITextureComponent[] textureComponents = new GUITextureComponent[3];
    /// <summary>
    /// Seven slots, matching the seven entries of texts; the build methods write to all seven.
    /// </summary>
    private GUITextScaleComponent[] textComponents = new GUITextScaleComponent[7];

    private string text1 = "Play a game of Minigolf and see how few strokes you need, to make it through all the holes.";
    private string text2 = "Choose course";
    private string text3 = "You can choose between different courses, each with their own theme.";
    private string text4 = "Choose number of players";
    private string text5 = "You can play with up to 4 players on the same iPhone/iPad. When playing multiplayer games, you have to finish one hole before the turn passes to the next player.";
    private string text6 = "Hitting the ball";
    private string text7 = "When a course begins, you can drag the ball to where you want, within the dark grey area. Often it will already be in a good place from the start.\n" +
    "To hit the ball, click it and pull it towards yourself. This indicates both the direction of the ball and how powerful your stroke will be. The power in your stroke is also shown on the side of the ball as green, yellow and red markings. The harder you hit it, the bigger the markings will be. For soft strokes, only the green markings will be shown.\n" +
    "When you let go, the ball will shoot off in your chosen direction and speed.\n" + 
    "You can also rotate around the ball, by clicking the ground of the course and pulling around the ball.";

    private string[] texts;

    public InstructionsHUD(InstructionsGUI gui)
    {
        this.gui = gui;
        transform = new GUITransform();
        transformGroup = new GUIGroup();
        transform.Child = transformGroup;
        Add(transform);

        if (!iOSGUI.isIPhone())
        {
            // Tablet only: each Insert puts a line break just before the first occurrence of the
            // searched word. The words must stay in text7, because IndexOf gives -1 when a word is
            // absent and Insert then throws.
            text7 = text7.Insert(text7.IndexOf("to where"), "\n"); //newline to where you want
            text7 = text7.Insert(text7.IndexOf("grey"), "\n"); //newline after grey area
            text7 = text7.Insert(text7.IndexOf("good"), "\n"); //newline after being in a good place
        }
        
        // Built after the inserts: strings are immutable, so the array holds the values current at
        // this point.
        texts = new string[] { text1, text2, text3, text4, text5, text6, text7 };

        transformGroup.Add(helpDescription);
        helpDescription.TextureImage = Resources.Load("instructions_background", typeof(Texture2D)) as Texture2D;

        if (iOSGUI.isIPhone())
        {
            helpDescription.Position = new Rect(0,0,640,2296);
            // Scrolling stops when the bottom of the screen reaches 2150 units down the content,
            // short of the 2296-unit background.
            height = 2150;
        }
        else
        {
            helpDescription.Position = new Rect(0, 0, 768, 1200);
            height = 1200;
        }

        //Create images
        string[] imagesResources = new string[3];
        if (iOSGUI.isIPhone()) {
            imagesResources[0] = "instructions-select-level_iphone";
            imagesResources[1] = "instructions-select-players_iphone";
            imagesResources[2] = "instructions-hit-ball_iphone";
        } else {
            imagesResources[0] = "instructions-select-level_ipad";
            imagesResources[1] = "instructions-select-players_ipad";
            imagesResources[2] = "instructions-hit-ball_ipad";
        }
        for (int i = 0; i < imagesResources.Length; i++){
            GUITextureComponent textureComponent = new GUITextureComponent();
            textureComponent.TextureImage = Resources.Load(imagesResources[i], typeof(Texture2D)) as Texture2D;
            transformGroup.Add(textureComponent);

            textureComponents[i] = textureComponent;
        }

        //Add button
        GUIButton backButton = iOSGUI.CreateBack(new GUIButton.ButtonPressed(gui.OnBack));
        // Added to this HUD rather than to transformGroup, so the button does not move with SetY.
        Add(backButton);

        //Create bodytext
        for (int i = 0; i < texts.Length; i++)
        {
            // Text, white colour and zero shadow are set here. Rebuild then sets position, style
            // and scale, and sets the colour again.
            textComponents[i] = new GUITextScaleComponent();
            textComponents[i].ShadowWidth = 0;
            textComponents[i].ForegroundColor = Color.white;
            //Body parts
            textComponents[i].Text = texts[i];
            transformGroup.Add(textComponents[i]);
        }
        // Must run after both component arrays are filled, because the build methods write into
        // every slot.
        Rebuild();

        //Add title
        transformGroup.Add(iOSGUI.CreateTitleTexture(TextConstants.INSTRUCTIONS_TITLE));
    }

    
    private void BuildIPad()
    {

        //Set Positions of Textures
        for (int i = 0; i < 3; i++)
        {
            // Positions come from InstructionsGUI.imagesIPad, which needs at least three entries.
            textureComponents[i].Position = gui.imagesIPad[i];
        }

        //Sepcifying font for image texts
        GUIStyle guiStyle1 = new GUIStyle();
        GUIStyle guiStyle2 = new GUIStyle();
        GUIStyle guiStyle3 = new GUIStyle();

        guiStyle1.font = Resources.Load("futurastdcondensedextrabd_iOS_20", typeof(Font)) as Font;
        guiStyle2.font = Resources.Load("futurastdcondensedextrabd_iOS_30", typeof(Font)) as Font;
        guiStyle3.font = Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font)) as Font;

        guiStyle1.wordWrap = true;
        guiStyle2.wordWrap = true;
        guiStyle3.wordWrap = true;
        guiStyle1.normal.textColor = Color.white;
        guiStyle2.normal.textColor = Color.white;
        guiStyle3.normal.textColor = Color.white;

        // Style per text block: the intro gets the middle font, the three headings (indices 1, 3
        // and 5) get the largest, and the three bodies get the smallest.
        GUIStyle[] guiStyles = new GUIStyle[] { guiStyle2, guiStyle3, guiStyle1, guiStyle3, guiStyle1, guiStyle3, guiStyle1 };

        //Set positions of bodytexts
        for (int i = 0; i < 7; i++)
        {
            textComponents[i].Position = gui.textPositionsIPad[i];
            textComponents[i].GuiStyle = guiStyles[i];
            textComponents[i].ForegroundColor = Color.white;
            // The position and scale arrays on InstructionsGUI need at least seven entries each.
            textComponents[i].Scale = gui.textScaleIpad[i];
        }
    }

    private void BuildIPhone()
    {

        //Set Positions of Textures
        for (int i = 0; i < 3; i++)
        {
            textureComponents[i].Position = gui.imagesIPhone[i];
        }


        //Sepcifying font for image texts
        GUIStyle guiStyle2 = new GUIStyle();
        guiStyle2.font = Resources.Load("futurastdcondensedextrabd_iOS_30", typeof(Font)) as Font;

        GUIStyle guiStyle3 = new GUIStyle();
        guiStyle3.font = Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font)) as Font;

        GUIStyle guiStyle6 = new GUIStyle();
        guiStyle6.font = Resources.Load("futurastdcondensedextrabd_iOS_60", typeof(Font)) as Font;

        guiStyle2.wordWrap = true;
        guiStyle3.wordWrap = true;
        guiStyle6.wordWrap = true;
        guiStyle2.normal.textColor = Color.white;
        guiStyle3.normal.textColor = Color.white;
        guiStyle6.normal.textColor = Color.white;

        // Same pattern as the tablet layout, but with a different set of three fonts: the intro
        // gets the middle font, the headings the largest and the bodies the smallest.
        GUIStyle[] guiStyles = new GUIStyle[] { guiStyle3, guiStyle6, guiStyle2, guiStyle6, guiStyle2, guiStyle6, guiStyle2 };

        //Set positions of bodytexts
        for (int i = 0; i < 7; i++)
        {
            textComponents[i].Position = gui.textPositionsIPhone[i];
            textComponents[i].GuiStyle = guiStyles[i];
            textComponents[i].ForegroundColor = Color.white;
            textComponents[i].Scale = gui.textScaleIphone[i];
        }
    }

    public void Rebuild()
    {
        // Picks the layout by device only, so calling this again reapplies the same layout and
        // loads the fonts again.
        if (iOSGUI.isIPhone())
        {
            BuildIPhone();
        }
        else
        {
            BuildIPad();
        }
    }

    public void SetY(float y)
    {
        Vector3 position = transform.Position;
        // Clamps y to between -(height - GUIScreen.height) and 0. For example, with height 1200
        // and a screen 1024 units tall, y stays within -176 to 0, so the content's top never drops
        // below the screen top and its bottom never rises above the screen bottom.
        position.y = Mathf.Clamp(y, -(height - GUIScreen.height), 0);
        transform.Position = position;
    }

    public float GetY()
    {
        // Scroll offset of the content; 0 means the top of the page is at the top of the screen.
        return transform.Position.y;
    }
}
