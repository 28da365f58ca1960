/*
 * Builds the iOS settings screen: a title texture, three toggle bars for music, sound effects and
 * commentator, and a back button. AddToggleBar creates each bar's dark background, its Off/On
 * toggle buttons in a group of their own, and its title texture. It picks sizes and fonts by
 * iOSGUI.isIPhone. The toggle handlers turn the pressed label into a volume, store it in
 * MinigolfSettings and notify the public volume delegates. The back button saves PlayerPrefs, then
 * calls the onBack callback given to the constructor, and after that any handler added through
 * CloseListener.
 */
using System;
using UnityEngine;

public class SettingsMenuHUD_IOS : GUIGroup
{
    private GUITextComponent musicTitle;
    private GUIToggleButton musicOn;
    private GUIToggleButton musicOff;
    private GUIToggleButton[] musicToggleButtons;

    private GUITextComponent soundFxTitle;
    private GUIToggleButton soundFxOn;
    private GUIToggleButton soundFxOff;
    private GUIToggleButton[] soundFxToggleButtons;

    private GUITextComponent commentatorTitle;
    private GUIToggleButton commentatorOn;
    private GUIToggleButton commentatorOff;
    private GUIToggleButton[] commentatorToggleButtons;

    private GUIButton back;

    /// <summary>
    /// These use SettingsMenuHUD's delegate types. Each is called with the new volume after a music
    /// or sound-effects change.
    /// </summary>
    public SettingsMenuHUD.MusicVolumeUpdated musicVolumeListener;
    public SettingsMenuHUD.SoundFxVolumeUpdated soundFxVolumeListener;

    /// <summary>
    /// Called by SavePreferences with TextConstants.BACK_BUTTON. It is invoked without a null
    /// check, so the constructor must receive a non-null callback.
    /// </summary>
    private GUIButton.ButtonPressed onBack;

    private GUIButtonGroup musicButtonGroup = new GUIButtonGroup();
    private GUIButtonGroup soundFxButtonGroup = new GUIButtonGroup();
    private GUIButtonGroup commentatorButtonGroup = new GUIButtonGroup();

    private GUIStyle labelStyle;

    public SettingsMenuHUD_IOS(GUIButton.ButtonPressed onBack)
    {
        this.onBack = onBack;
        GUITextureComponent title = iOSGUI.CreateTitleTexture(TextConstants.IN_GAME_MENU_SETTINGS);
        Add(title);

        GUISkin whiteOrangeFontXLarge = (GUISkin) Resources.Load("iOS_FontLargeOrange", typeof(GUISkin));
        labelStyle = whiteOrangeFontXLarge.GetStyle("AlignLeft");

        // Each bar's Y offset depends on the device. The last argument is the selected index: 0
        // (Off) when the stored volume is exactly 0, otherwise 1 (On).
        bool isIPhone = iOSGUI.isIPhone();
        // music
        AddToggleBar(TextConstants.SETTINGS_MUSIC, isIPhone ? 351 : 365, new GUIButton.ButtonPressed(MusicSettingsUpdated), MinigolfSettings.MusicVolume == 0f ? 0 : 1);

        // soundfx
        AddToggleBar(TextConstants.SETTINGS_SOUNDFX, isIPhone ? 472 : 446, new GUIButton.ButtonPressed(SoundFxSettingsUpdated), MinigolfSettings.SoundFxVolume == 0f ? 0 : 1);
        // commentator
        AddToggleBar(TextConstants.SETTINGS_COMMENTATOR, isIPhone ? 592 : 526, new GUIButton.ButtonPressed(CommentatorSettingsUpdated), MinigolfSettings.CommentaryVolume == 0f ? 0 : 1);

        // back button
        back = iOSGUI.CreateBack(new GUIButton.ButtonPressed(SavePreferences));
        Add(back);
    }

    /// <summary>
    /// Adds a handler and never replaces one. CreateBack installed SavePreferences with =, so
    /// handlers added here run after it and therefore after onBack.
    /// </summary>
    public GUIButton.ButtonPressed CloseListener
    {
        set
        {
            back.ButtonListener += value;
        }
    }

    /// <summary>
    /// Builds one toggle bar at the given Y offset: a background, Off and On buttons sharing a new
    /// group, and a title texture. The selected argument must be 0 or 1, because it indexes the
    /// two-element button array.
    /// </summary>
    public void AddToggleBar(string title, int offsetY, GUIButton.ButtonPressed onClick, int selected)
    {
        bool isIPhone = iOSGUI.isIPhone();

        Rect rc = new Rect(348, offsetY, 290, 60);
        if (isIPhone) {            
        	rc = new Rect(308, offsetY, 300, 100);
        }

        GUIBox backgroundBox = iOSGUI.CreateDarkBackground(rc);

        Add(backgroundBox);
        GUISkin whiteFontMedium = (GUISkin) Resources.Load("iOS_PlayersDeselected", typeof(GUISkin));
        GUIStyle deselected = whiteFontMedium.button;

        GUISkin whiteOrangeFontXLarge = (GUISkin) Resources.Load("iOS_FontLargeOrangeAlt", typeof(GUISkin));
        GUIStyle selectedState = whiteOrangeFontXLarge.button;

        GUISkin whiteGrayFontXLarge = (GUISkin) Resources.Load("iOS_FontLargeGrayAlt", typeof(GUISkin));
        GUIStyle nonSelectedState = whiteGrayFontXLarge.button;

        // The skin styles are copied before editing, so the padding and font changes below stay
        // local to this bar and leave the loaded skins' styles untouched.
        deselected = new GUIStyle(deselected);
        selectedState = new GUIStyle(selectedState);
        nonSelectedState = new GUIStyle(nonSelectedState);

        // Moves the text 5 pixels down: the top padding grows by 5 and the bottom padding shrinks
        // by 5, keeping the total vertical padding unchanged.
        deselected.padding = new RectOffset(deselected.padding.left, deselected.padding.right, deselected.padding.top + 5, deselected.padding.bottom - 5);
        selectedState.padding = new RectOffset(selectedState.padding.left, selectedState.padding.right, selectedState.padding.top + 5, selectedState.padding.bottom - 5);
        nonSelectedState.padding = new RectOffset(nonSelectedState.padding.left, nonSelectedState.padding.right, nonSelectedState.padding.top + 5, nonSelectedState.padding.bottom - 5);

        if (iOSGUI.isIPhone())
        {
            Font futura40 = (Font) Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font));
            deselected.font = futura40;
            selectedState.font = futura40;
            nonSelectedState.font = futura40;
        }

        // Indexed by button position: Off (0) gets the gray style when selected, and On (1) gets
        // the orange one.
        GUIStyle[] buttonStates = new GUIStyle[]{nonSelectedState, selectedState};
        GUIToggleButton[] buttons = new GUIToggleButton[2];
        // Each bar gets its own group, so the three bars stay independent.
        GUIButtonGroup buttonGroup = new GUIButtonGroup();
        string[] buttonTxts = new string[]{TextConstants.SETTINGS_OFF, TextConstants.SETTINGS_ON};
        for (int i = 0; i < buttonTxts.Length; i++)
        {
            GUIToggleButton item = new GUIToggleButton();

            item.GuiStyle = deselected;
            item.GuiStyleSelected = buttonStates[i];
            item.Label = buttonTxts[i].ToUpper();
            // The Label is shown upper-cased, while clickId keeps the original text. The handlers
            // compare lower-cased strings, so either form matches TextConstants.SETTINGS_ON.
            item.clickId = buttonTxts[i];
            item.ButtonListener = onClick;

            float paddingX = 0;
            float paddingY = 5;

            // Splits the bar evenly. With paddingX 0, each button is half the bar's width. On iPad
            // that is 290/2 = 145 wide and 60 - 2*5 = 50 high, with Off at x 348, On at x 493, and
            // both 5 below the bar's top.
            float itemWidth = (rc.width - paddingX * (buttonTxts.Length + 1)) / buttonTxts.Length;
            float height = rc.height - paddingY * 2;
            item.Position = new Rect(rc.x + paddingX + (itemWidth + paddingX) * i, rc.y + paddingY, itemWidth, height);
            item.ButtonGroup = buttonGroup;
            buttons[i] = item;
            Add(item);
        }
        // The initial selection is set only after both buttons exist in the array.
        buttonGroup.selectedButton = buttons[selected];

        // The resource name is the title's texture name plus a device suffix; for example, the
        // music bar on iPad loads settings_music_ipad. A title other than these three leaves only
        // the suffix as the name.
        string textureStr = string.Empty;
        if (title.Equals(TextConstants.SETTINGS_COMMENTATOR)){
            textureStr = "settings_commentator";
        }else if (title.Equals(TextConstants.SETTINGS_MUSIC)){
            textureStr = "settings_music";
        } else if (title.Equals(TextConstants.SETTINGS_SOUNDFX)){
            textureStr = "settings_sound_effects";
        }
        textureStr += iOSGUI.isIPhone()?"_iphone":"_ipad";

        GUITextureComponent titleTexture = new GUITextureComponent();
        titleTexture.TextureImage = (Texture2D) Resources.Load(textureStr, typeof(Texture2D));
        // Placed 12 below the bar's top, at x 29 on iPhone or 125 on iPad, and sized from the
        // loaded texture. The texture must therefore exist under the computed name.
        titleTexture.Position = new Rect(iOSGUI.isIPhone()? 29 : 125, offsetY + 12, titleTexture.TextureImage.width, titleTexture.TextureImage.height);
        Add(titleTexture);
    }

    /// <summary>
    /// Null arrays and null titles are skipped, so only members that hold components get the passed
    /// styles. The back button always gets the button style.
    /// </summary>
    public void SetGuiStyle(UnityEngine.GUIStyle label, UnityEngine.GUIStyle toogleButtonNormal, UnityEngine.GUIStyle toogleButtonSelected, UnityEngine.GUIStyle button) {
        GUIToggleButton[][] buttons = new GUIToggleButton[][]{musicToggleButtons, soundFxToggleButtons, commentatorToggleButtons};
        foreach (var buttonGroup in buttons) {
            if (buttonGroup != null) {
                foreach (var inButtonGroup in buttonGroup) {
                    inButtonGroup.GuiStyle = toogleButtonNormal;
                    inButtonGroup.GuiStyleSelected = toogleButtonSelected;
                }
            }
        }

        GUITextComponent[] titles = new GUITextComponent[]{musicTitle, soundFxTitle, commentatorTitle};
        foreach (var item in titles) {
            if (item != null) {
                item.GuiStyle = label;
            }
        }

        back.GuiStyle = button;
    }

    private void MusicSettingsUpdated(string label)
    {
        // Both sides are lower-cased, so the upper-cased label and the original clickId both match
        // On and give Music.DEFAULT_VOLUME. Any other label gives 0.
        float volume = label.ToLower().Equals(TextConstants.SETTINGS_ON.ToLower()) ? Music.DEFAULT_VOLUME : 0f;
        MinigolfSettings.MusicVolume = volume;
        if (musicVolumeListener != null) musicVolumeListener(volume);
    }

    private void SoundFxSettingsUpdated(string label)
    {
        // On gives full volume 1, and any other label gives 0.
        float volume = label.ToLower().Equals(TextConstants.SETTINGS_ON.ToLower()) ? 1f : 0f;
        MinigolfSettings.SoundFxVolume = volume;
        if (soundFxVolumeListener != null) soundFxVolumeListener(volume);
    }

    private void CommentatorSettingsUpdated(string label)
    {
        // On gives 0.65 and anything else gives 0. There is no commentary delegate, so only
        // MinigolfSettings changes.
        float volume = label.ToLower().Equals(TextConstants.SETTINGS_ON.ToLower()) ? 0.65f : 0f;
        MinigolfSettings.CommentaryVolume = volume;
    }

    /// <summary>
    /// Saves PlayerPrefs and logs a failure instead of rethrowing it, so the onBack call below
    /// still runs.
    /// </summary>
    private void SavePreferences(string label)
    {
        // just in case user wants to quit right away
        try
        {
            PlayerPrefs.Save();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        // Reports the back press with the back label, whatever label arrived here.
        this.onBack(TextConstants.BACK_BUTTON);
    }

}
