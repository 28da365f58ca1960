/*
 * Runs the scrollable instructions screen: it holds fixed layout rects for iPhone and iPad and
 * renders an InstructionsHUD through a screen-scaling transform. The static instructionsGUI field
 * exposes the instance. The component disables itself in Awake and is switched on elsewhere;
 * OnBack switches it off and re-enables the main menu. Update turns swipes reported by
 * SwipeListener into vertical scrolling of the HUD.
 */
using UnityEngine;

public class InstructionsGUI : MonoBehaviour {
    #region variables
    public GUIPosition closeButton = new GUIPosition();
    public GUIPosition titleLabel = new GUIPosition();
    public Rect[] textPositionsIPhone = new Rect[7];
    public Rect[] imagesIPhone = new Rect[3];
    public Rect[] textPositionsIPad = new Rect[7];
    public Rect[] imagesIPad = new Rect[3];
    private const float mouseClickDelay = 0.3f;
    public GUISkin backSkin;
    public GUISkin titleSkin;
    public GUISkin subTitleSkin;
    public GUISkin textSkin;
    private float mouseClickValidAfter;
    private GUITransform scaleTransform;
    public static InstructionsGUI instructionsGUI;
    public float[] textScaleIpad = new float[7];
    public float[] textScaleIphone = new float[7];
    InstructionsHUD instructionsHUD;
    SwipeListener swipeListener;


    private float mousePosY;
    private float startY;
    private Vector3 swipeVelocity;
    #endregion
    void Awake() {
        swipeListener = new SwipeListener();
        instructionsGUI = this;
        // While the component is disabled, Update and OnGUI do not run, and Start is deferred
        // until it is first enabled.
        this.enabled = false;

        // These assignments replace any image and text rects set in the inspector.
        imagesIPad[0] = new Rect(491,246,276,276);
        imagesIPad[1] = new Rect(001,482,256,256);
        imagesIPad[2] = new Rect(484,680,285,285);

        imagesIPhone[0] = new Rect(365,289,256,256);
        imagesIPhone[1] = new Rect(030,575,256,256);
        imagesIPhone[2] = new Rect(022,1010,600,600);


        textPositionsIPhone[0] = new Rect(40,126,568,166);
        textPositionsIPhone[1] = new Rect(40,318,350,65);
        textPositionsIPhone[2] = new Rect(40,394,320,173);
        textPositionsIPhone[3] = new Rect(360,634,244,218);
        textPositionsIPhone[4] = new Rect(40,835,568,230);
        textPositionsIPhone[5] = new Rect(40,1070,568,166);
        textPositionsIPhone[6] = new Rect(40,1494,559,1080);


        textPositionsIPad[0] = new Rect(76,172,615, 92);
        textPositionsIPad[1] = new Rect(76,329,332, 58);
        textPositionsIPad[2] = new Rect(76,374,355,157);
        textPositionsIPad[3] = new Rect(290,536,461, 48);
        textPositionsIPad[4] = new Rect(290,581,401,141);
        textPositionsIPad[5] = new Rect(76, 786,348, 44);
        textPositionsIPad[6] = new Rect(76,832,625,614);

    }
    void Start() {
        mouseClickValidAfter = mouseClickDelay + Time.time;


        scaleTransform = GUIScreen.CreateScalingTransform();
        instructionsHUD = new InstructionsHUD(this);
        scaleTransform.Child = instructionsHUD;
    }
    void OnGUI() {
        scaleTransform.Render();
    }
    private bool IsMouseClickValid() {
        return mouseClickValidAfter < Time.time;
    }

    public void OnBack(string label) {
        // Clicks within mouseClickDelay of Start are ignored.
        if (IsMouseClickValid()) {
            this.enabled = false;
            MainMenu.mainMenu.enabled = true;
        }
    }
    public void Update()
    {
        swipeListener.Update();
        float y = 0;
        if (Input.GetMouseButton(0))
        {
            y = swipeListener.SwipeOffset.y;
            swipeVelocity = swipeListener.SwipeVelocity;
        } else if (swipeListener.IsSwipe) {
            // After release, the stored velocity shrinks each frame by a factor of 1 minus twice
            // the frame time, about 0.967 at 60 frames per second, so the scroll coasts to a stop.
            swipeVelocity = swipeVelocity * (1-Time.deltaTime*2);
            y = swipeVelocity.y  * Time.deltaTime;
        }
        // Dividing by GUIScreen.Scale turns screen pixels into the scaled HUD's units.
        instructionsHUD.SetY(instructionsHUD.GetY() - y/GUIScreen.Scale);
    }
}
