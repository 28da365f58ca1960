/*
 * Exercises a set of custom GUI components. Awake builds a group holding a button, a text
 * component, a texture component and an animated text, nests that group under two transforms, and
 * also creates a dialog, an achievements HUD and a settings menu. Update then copies the public,
 * inspector-editable fields into those objects every frame, so inspector edits reach them without
 * rebuilding anything. Awake has to run before Update, which dereferences the objects it creates.
 * Pressing the button stores its label in text, which the next Update pushes into the text
 * component.
 */
using UnityEngine;

public class GUITest : MonoBehaviour
{
	public GUIStyle guiStyle = new GUIStyle();
	public Rect rect = new Rect();
	public int shadowSize = 1;
    public string text = "Hello world";
	public Vector3 t1Position = new Vector3 ();
	public Vector3 t1Rotation = new Vector3 ();

	public Vector3 t1Scale = new Vector3 (1.0f, 1.0f, 1.0f);

	public Vector3 t2Position = new Vector3 ();
	public Vector3 t2Rotation = new Vector3 ();
	public Vector3 t2Scale = new Vector3 (1.0f, 1.0f, 1.0f);
    
    public Rect textureRect = new Rect(200.0f, 200.0f, 200.0f, 200.0f);
    public bool textureBlend = true;
    
    public Rect buttonRect = new Rect(50.0f, 50.0f, 200.0f, 50.0f);
    
    public string buttonLabel = "Button";
    
    /// <summary>
    /// This field initializer is replaced by a new instance in Awake, so any inspector values set
    /// on it are lost.
    /// </summary>
    public GUITextAnimated guiTextAnimated = new GUITextAnimated();
    public Rect guiTextAnimatedRect = new Rect();
    public float guiTextAnimatedScale = 1.0f;
    
	public GUIPosition settingsLabel = new GUIPosition();
	public GUIPosition settingsButtons = new GUIPosition();
	public GUIPosition settingsBack = new GUIPosition();
	
    public DialogHUD dialog;
    public Texture achievementsBackgroundTexture;
    public SettingsMenuHUD settings;
    public GUISkin skin;
    public GUISkin skinSelected;

	
    /// <summary>
    /// These objects are created in Awake and are only reached from there and from Update.
    /// </summary>
    private GUIGroup guiGroup;
	private GUITextComponent component;
	private GUITransform transform1;
	private GUITransform transform2;

    private GUIButton button;

    public Texture texture;
    private GUITextureComponent textureComponent = new GUITextureComponent();
    
    private AchievementsHUD achievementsHUD;

    /// <summary>
    /// Awake registers this as the button listener. It only stores the label; the text component
    /// sees the new value on the next Update.
    /// </summary>
    public void ButtonCallback(string buttonLabel)
    {
        text = buttonLabel;
    }

	public void Awake(){
		settings = new SettingsMenuHUD();
		
        guiGroup = new GUIGroup();
        button = new GUIButton();
        component = new GUITextComponent();
        guiTextAnimated = new GUITextAnimated();
        
        // The group collects the four leaf components. transform1 wraps the group and transform2
        // wraps transform1, so transform2 is the outermost node of the chain.
        guiGroup.Add(button);
		guiGroup.Add(component);
        guiGroup.Add(textureComponent);
        guiGroup.Add(guiTextAnimated);
        
        GUIButton.ButtonPressed e = new GUIButton.ButtonPressed(ButtonCallback);
        button.ButtonListener = e;
        transform1 = new GUITransform();
		transform1.Child = guiGroup;
		transform2 = new GUITransform();
		transform2.Child = transform1;
        
        guiTextAnimated.Text = "123";
        guiTextAnimated.ShadowWidth = 2;
        guiTextAnimated.GuiStyle = guiStyle;

        
		// skin and skinSelected must be assigned in the inspector before Awake runs, because their
		// label and button styles are read here; a missing skin throws a NullReferenceException.
		dialog = new DialogHUD();
		dialog.AddLabel("Hello dialog", skin.label, 0.0f, DialogHUD.HorizontalAlignment.Center);
		dialog.AddButton ("Hello button", skin.button, 1.0f, DialogHUD.HorizontalAlignment.Left, null);
		dialog.AddButton ("Hello button", skin.button, 1.0f, DialogHUD.HorizontalAlignment.Right, null);
        dialog.AddButton ("Hello button 1", skin.button, 2.0f, DialogHUD.HorizontalAlignment.SmallLeft, null);
        dialog.AddButton ("Hello button 2", skin.button, 2.0f, DialogHUD.HorizontalAlignment.SmallCenter, null);
        dialog.AddButton ("Hello button 3", skin.button, 2.0f, DialogHUD.HorizontalAlignment.SmallRight, null);
        dialog.AddToogleButton("Hello button 3", skin.button, skinSelected.button, 3.0f, DialogHUD.HorizontalAlignment.Center, null);
        dialog.AddLabel("Hello dialog2", skin.label, 5.0f, DialogHUD.HorizontalAlignment.Center);
        
        // The background texture is assigned before Init is called, so it is already in place when
        // Init runs.
        achievementsHUD = new AchievementsHUD();
        achievementsHUD.backgroundTexture = achievementsBackgroundTexture;
        achievementsHUD.Init();
	}
	
	// Use this for initialization
	private void Start ()
    {
	
	}
	
	// Update is called once per frame
	private void Update ()
    {
		// Every inspector value is pushed again on every frame. text also carries any label
		// written by ButtonCallback.
		component.Text = text;
		component.Position = rect;
		component.ShadowColor = Color.white;
		component.ForegroundColor = Color.black;
		component.ShadowWidth = shadowSize;
		component.GuiStyle = guiStyle;

		// The transform fields are copied in the same way, so changes to position, rotation or
		// scale in the inspector apply to the whole nested chain.
		transform1.Position = t1Position;
		transform1.Rotate = t1Rotation;
		transform1.Scale = t1Scale;
		
		transform2.Position = t2Position;
		transform2.Rotate = t2Rotation;
		transform2.Scale = t2Scale;
        
        button.Label = buttonLabel;
        button.Position = buttonRect;
        button.GuiStyle = guiStyle;
        
        textureComponent.Position = textureRect;
        textureComponent.TextureImage = texture;
        textureComponent.Blend = textureBlend;
        
        guiTextAnimated.Position = guiTextAnimatedRect;
        
	    // Time.frameCount equals 120 on exactly one frame, so the change from "123" to "456" is
	    // started once; at 60 frames per second that is two seconds in.
	    if(Time.frameCount == 120){
	        guiTextAnimated.AnimatedTextChange("456", ColorConstants.GREEN, 12.66f);
	    }

        
        // The settings styles are reapplied every frame from the skins, so both skins must stay
        // assigned for as long as the object is active.
        settings.SetGuiStyle(skin.label, skin.button, skinSelected.button, skin.button);
    }

	/// <summary>
	/// Only sets the GUI depth; nothing is drawn from this method.
	/// </summary>
	private void OnGUI(){
    	GUI.depth = 0;
        
	}
}
