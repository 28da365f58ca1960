/*
 * Shows a scrollable page of app icon buttons under a top texture, with a back button that returns
 * to the main menu. Awake disables the component, so it runs only once it is enabled again, and
 * GoToMainMenu hands control back to MainMenu. Icons are placed on a grid inside a links group
 * whose transform Update moves vertically from swipe input, clamped by largestOffsetY, which the
 * position calculation updates. A click only records a link through SetHyperlink; Update opens it
 * later if the touch was not a swipe and was below the top margin, using the touch position OnGUI
 * records.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesGUI : MonoBehaviour
{
    private const float buttonOffsetBottom = 120f;

    public Texture2D texture;

    private GUITextureComponent textureComponent;

    public string version;

    public GUISkin buttonSkin;
    public GUISkin titleSkin;
    public GUISkin textSkin;

    public Texture2D topTextureTrans;

    private GUIButton button;

    private float mouseClickValidAfter = 0;

    private GUITransform linksTransform;
    private GUIGroup linksGroup;

    private GUIGroup guiGroup;

    /// <summary>
    /// Set in Awake to this instance.
    /// </summary>
    public static MoreGamesGUI moreGamesGUI;

    private SwipeListener swipeListener;

    /// <summary>
    /// How far the links may scroll up; the last position calculated sets it, so with icons laid
    /// out in index order the last icon decides it.
    /// </summary>
    private float largestOffsetY;

    private GUITransform scaleTransform;

    private string clickedHyperlink; // Used when Link is pressed

    private Vector2 lastTouchPosition;

    private float topMargin;

    /// <summary>
    /// Values for larger screens; Awake replaces them on phones.
    /// </summary>
    private int startPositionY  = 637;
    private int border          = 63;
    private int minPadding      = 13;

    private Vector3 swipeVelocity;

    public float yVal;

    void Awake() 
    {
        clickedHyperlink = null;
        scaleTransform = GUIScreen.CreateScalingTransform();
        moreGamesGUI = this;
        swipeListener = new SwipeListener();
        // Unity does not call Update or OnGUI on a disabled component, so nothing here runs until
        // something enables it.
        this.enabled = false;

        if (iOSGUI.isIPhone())
        {
            border = 23;
            minPadding = 0;
            startPositionY = 1292;
            textSkin = Resources.Load("iOS_FontXLargeOrange", typeof(GUISkin)) as GUISkin;
        }
        else
        {
            border = 63;
            minPadding = 13;
            startPositionY = 637;
        }
    }

    void Start()
    {
        // A BackgroundGUI must exist in the scene, since the top texture takes its rect from it.
        BackgroundGUI backgroundGui = FindObjectOfType(typeof(BackgroundGUI)) as BackgroundGUI;

        // Main group
        guiGroup = new GUIGroup();
        scaleTransform.Child = guiGroup;

        // Back button
        button = iOSGUI.CreateBack(GoToMainMenu);
        guiGroup.Add(button);

        // Links group
        linksTransform = new GUITransform();
        linksGroup = new GUIGroup();
        // The links get their own transform inside the main group so scrolling moves only the
        // icons.
        linksTransform.Child = linksGroup;
        guiGroup.Add(linksTransform);

        // Top texture
        GUITextureComponent topTextureComponent = new GUITextureComponent();
        topTextureComponent.TextureImage = topTextureTrans;
        topTextureComponent.Position = backgroundGui.GetTopTextureRect();
        guiGroup.Add(topTextureComponent);

        // Clip area
        topMargin = topTextureComponent.Position.yMax * 0.6f;

        version = string.Empty;

        textureComponent = new GUITextureComponent();

        guiGroup.Add(textureComponent);

        // Back button
        button = iOSGUI.CreateBack(GoToMainMenu);
        guiGroup.Add(button);

        textureComponent.TextureImage = texture;

        // Top title
        GUITextureComponent topTitle = iOSGUI.CreateTitleTexture(TextConstants.MORE_GAMES_TITLE);
        guiGroup.Add(topTitle);

        // Loaded last, probably too slow to load before opening
        StartCoroutine(LoadImages());

        StartCoroutine(LoadAppImages());
    }

    Rect ComputeImagePosition(int i) 
    {
        float imagesWidth = GUIScreen.width;
        int imageWidth = 117;
        int imageHeight = 102;

        if (iOSGUI.isIPhone())
        {
            imageWidth = (int)(imageWidth * 1.6f);
            imageHeight = (int)(imageHeight * 1.6f);
        }

        // Counts how many icons fit between the borders: with width 1024, icon 117, border 63 and
        // padding 13, (1024 - 117 - 126) / 130 = 6 in integer math, plus one gives 7.
        int imagesPerRow = (int) (imagesWidth - imageWidth - border * 2) / (imageWidth + minPadding) + 1;

        // Spreads the leftover width evenly: 781 / 6 - 117 gives about 13.2 between icons in that
        // example.
        float spacing = ((imagesWidth - imageWidth - border * 2) / (imagesPerRow - 1)) - imageWidth;

        Rect result = new Rect(
        border + i % imagesPerRow * (imageWidth + spacing),
        startPositionY + i / imagesPerRow * (imageHeight + spacing), 
        imageWidth, imageHeight);

        // Assumes icons are computed in index order, so the last one sets the scroll limit.
        largestOffsetY = Mathf.Max(0, result.yMax - GUIScreen.height + border);

        return result;
    }

    public Rect CalculateAppPosition(int i)
    {
        int paddingLeft = 40; 
        int paddingTop = 22;

        int startX = 69 - paddingLeft;
        int startY = 242 - paddingTop;

        int newWidth = 181;
        int newHeight = 179;
        float scale = 0.683f;

        Rect result;

        if (iOSGUI.isIPhone())
        {
            // Phones use two columns 320 apart (newWidth doubled) and rows 320 apart, with icons
            // 256 * 1.366, about 350 wide.
            scale *= 2;
            newWidth = 160;
            newHeight = 320;
            startX = 24 - paddingLeft;
            startY = 226  - paddingTop; //abit higher since the iphone texture is smaller
            // For i = 5 on a phone: column 1, row 2, so x = -16 + 320 = 304 and y = 204 + 640 =
            // 844.
            result = new Rect(startX + (i % 2) * newWidth * 2, startY + (i / 2) * newHeight,
                256f * scale, 256f * scale);
        }
        else
        {
            // Larger screens use four columns: i = 5 gives column 1, row 1, so x = 29 + 181 = 210
            // and y = 220 + 179 = 399, with icons about 175 wide.
            result = new Rect(startX + (i % 4) * newWidth, startY + (i / 4) * newHeight,
                256f * scale, 256f * scale);
        }

        // The limit is how far the icon's bottom plus the border reaches past the screen: yMax
        // 1000 on a 768-high screen with border 63 gives 295.
        largestOffsetY = Mathf.Max(0, result.yMax - GUIScreen.height + border);

        return result;
    }

    void SetHyperlink(string href) 
    {
        // Only the link is stored here; Update decides whether to open it.
        clickedHyperlink = href;
        if (Debug.isDebugBuild) 
        {
            Debug.Log("Hyperlink set to " + href);
        }
    }

    IEnumerator LoadAppImages()
    {
        // names and href are parallel arrays; index i pairs an icon resource with its store path.
        string[] names =
        {
            "yatzy", "crosswords", "7solitaire", "word_rabbits", 
            "jewel_solitaire", "dice10000", "balloon_popper", "spider_solitaire",
            "freecell", "tropicana", "fruits", "tivoli"
        };

        string[] href =
        {"yatzy", "crosswordusenglish", "7solitaire", "wordrabbits",
            "jewelsolitaire","dice10000","balloonpopper",
            "spidersolitaire","freecell2","tropicanaslotmachine",
            "fruitsslotmachine","tivolimachine"};

        GUIButton.ButtonPressed listener = SetHyperlink;
        string url;
        for (int i = 0; i < names.Length; i++) 
        {
            Texture2D texture;
            texture = Resources.Load(names[i]) as Texture2D;

            GUIStyle guiStyle = new GUIStyle();
            GUIStyleState gss = new GUIStyleState();
            gss.background = texture;
            guiStyle.normal = gss;     

            GUIButton button = new GUIButton();
            button.GuiStyle = guiStyle;
            button.ClickMoveOffsetY = 0;
            button.Position = CalculateAppPosition(i);
            url = "itms-apps://itunes.com/apps/" + href[i];
            // The store address is kept as the button's ClickID, and SetHyperlink is the button's
            // listener.
            button.ClickID = url;
            button.ButtonListener = listener;
            linksGroup.Add(button);

            // Yielding after each icon spreads the resource loading over several frames.
            yield return null;
        }
    }

    IEnumerator LoadImages() 
    {
        yield return null;
    }

    public void GoToMainMenu(string label) 
    {
        if (Debug.isDebugBuild) 
        {
            Debug.Log("Main menu clicked");
        }
        this.enabled = false; // Without this main menu will stay hidden!
        // MainMenu.mainMenu must already be set when the back button is pressed.
        MainMenu.mainMenu.enabled = true;
    }

    public void Update() 
    {
        swipeListener.Update();
        float moveY = 0;

        // While the button is held the links follow the drag offset and keep its velocity; after
        // release the velocity decays by (1 - 2 * deltaTime) per frame, about 0.967 at 60 frames
        // per second.
        if (Input.GetMouseButton(0)) 
        {
            moveY = swipeListener.SwipeOffset.y;
            swipeVelocity = swipeListener.SwipeVelocity;
        } 
        else if (swipeListener.IsSwipe) 
        {
            swipeVelocity *= 1f - Time.deltaTime * 2;
            moveY = swipeVelocity.y * Time.deltaTime;
        }
        Vector3 pos = linksTransform.Position;

        // Screen pixel movement is divided by the GUI scale to get movement in GUI units.
        moveY /= GUIScreen.Scale;
        // The offset stays between -largestOffsetY and 0: with a limit of 295 the links move from
        // y 0 up to -295; Min keeps the lower bound from rising above 0.
        pos.y = Mathf.Clamp(pos.y - moveY, Mathf.Min(0, -largestOffsetY), 0);
        yVal = pos.y;
        linksTransform.Position = pos;

        if (clickedHyperlink != null) 
        {
            bool inputOutOfBounds = IsInputOutOfBounds(lastTouchPosition);
            if (!swipeListener.IsSwipe && !inputOutOfBounds) 
            {
                if (Debug.isDebugBuild) 
                {
                    Debug.Log("Open url " + clickedHyperlink);
                }
                Application.OpenURL(clickedHyperlink);
            }
            // The link is cleared whether or not it was opened, so one click opens at most once.
            clickedHyperlink = null;
        }
    }

    private bool IsInputOutOfBounds(Vector2 position) 
    {
        // Touch y counts from the bottom, so Screen.height - y is the distance from the top: on a
        // 1536-high screen a touch at y 1400 is 136 from the top, inside a margin of 120 at scale
        // 2 (240).
        return Screen.height - position.y < topMargin * GUIScreen.Scale; 
    }

    public void OnGUI() 
    {
		// The background is drawn before the scaled group so the icons and buttons appear over it.
		BackgroundGUI.Render();

        Rect rect = new Rect(
            (GUIScreen.width - texture.width) / 2, 
            (GUIScreen.height - texture.height) / 2,
            texture.width,
            texture.height
            );

        scaleTransform.Render();

        foreach (Touch touch in Input.touches) 
        {
            if (touch.phase == TouchPhase.Ended && rect.Contains(GUIScreen.TransformMousePosition(touch.position))) 
            {
                if (Event.current.type == UnityEngine.EventType.Layout) 
                {
                }
            }

            // Every phase except Canceled updates lastTouchPosition, so the margin check in Update
            // uses the latest touch seen here.
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved ||
                touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended) 
            {
                lastTouchPosition = touch.position;
            }
        }
    }
}
