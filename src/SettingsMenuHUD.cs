/*
 * Builds the settings dialog. It has three rows (music, sound effects and commentator), each a
 * title label above an Off/On pair of toggle buttons, and a confirm button at the bottom. Each
 * pair shares one GUIButtonGroup and one listener. The listener turns the pressed label into a
 * volume and writes it to MinigolfSettings; for music and sound effects it also passes the volume
 * to the public delegates. The confirm button first saves PlayerPrefs, then runs any handlers
 * added through CloseListener.
 */
using System;
using UnityEngine;

public class SettingsMenuHUD : DialogHUD
{

    /// <summary>
    /// Invoked through musicVolumeListener with the volume just stored, after each music toggle
    /// press.
    /// </summary>
    public delegate void MusicVolumeUpdated(float volume);
    public delegate void SoundFxVolumeUpdated(float volume);

    private GUITextComponent graphicsSettingsTitle;
    private GUIToggleButton graphicsFast;
    private GUIToggleButton graphicsGood;
    private GUIToggleButton graphicsBeautiful;
    private GUIToggleButton[] graphicsToggleButtons;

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

    public MusicVolumeUpdated musicVolumeListener;
    public SoundFxVolumeUpdated soundFxVolumeListener;

    /// <summary>
    /// One group per row keeps each row's selection separate from the others.
    /// </summary>
    private GUIButtonGroup graphicsButtonGroup = new GUIButtonGroup();
    private GUIButtonGroup musicButtonGroup = new GUIButtonGroup();
    private GUIButtonGroup soundFxButtonGroup = new GUIButtonGroup();
    private GUIButtonGroup commentatorButtonGroup = new GUIButtonGroup();

    public SettingsMenuHUD()
    {
        // music
        musicTitle = AddLabel(TextConstants.SETTINGS_MUSIC, null, 1.6f, DialogHUD.HorizontalAlignment.Center);

        // Off sits on the left and On on the right. The arrays below keep that order, because
        // index 0 stands for off and index 1 for on.
        musicOff = AddToogleButton(TextConstants.SETTINGS_OFF, null, null, 2.4f, DialogHUD.HorizontalAlignment.Left, null);
        musicOn = AddToogleButton(TextConstants.SETTINGS_ON, null, null, 2.4f, DialogHUD.HorizontalAlignment.Right, null);

        musicToggleButtons = new GUIToggleButton[]{musicOff, musicOn};

        // Both buttons of the pair share this one handler, which tells them apart only by the
        // label it receives.
        GUIButton.ButtonPressed musicListener = (label) => MusicSettingsUpdated(label);
        foreach (GUIToggleButton t in musicToggleButtons)
        {
            t.ButtonGroup = musicButtonGroup;
            t.ButtonListener = musicListener;
        }
        // The initial selection mirrors the stored setting. A volume of exactly 0 selects Off
        // (index 0), and any other value selects On (index 1).
        musicButtonGroup.selectedButton = musicToggleButtons[MinigolfSettings.MusicVolume == 0f ? 0 : 1];

        // sound fx
        soundFxTitle = AddLabel(TextConstants.SETTINGS_SOUNDFX, null, 3.2f, DialogHUD.HorizontalAlignment.Center);

        soundFxOff = AddToogleButton(TextConstants.SETTINGS_OFF, null, null, 4f, DialogHUD.HorizontalAlignment.Left, null);
        soundFxOn = AddToogleButton(TextConstants.SETTINGS_ON, null, null, 4f, DialogHUD.HorizontalAlignment.Right, null);

        soundFxToggleButtons = new GUIToggleButton[]{soundFxOff, soundFxOn};

        GUIButton.ButtonPressed soundFxListener = (label) => SoundFxSettingsUpdated(label);
        foreach (GUIToggleButton t in soundFxToggleButtons)
        {
            t.ButtonGroup = soundFxButtonGroup;
            t.ButtonListener = soundFxListener;
        }
        soundFxButtonGroup.selectedButton = soundFxToggleButtons[MinigolfSettings.SoundFxVolume == 0f ? 0 : 1];

        // commentator
        commentatorTitle = AddLabel(TextConstants.SETTINGS_COMMENTATOR, null, 4.8f, DialogHUD.HorizontalAlignment.Center);

        commentatorOff = AddToogleButton(TextConstants.SETTINGS_OFF, null, null, 5.6f, DialogHUD.HorizontalAlignment.Left, null);
        commentatorOn = AddToogleButton(TextConstants.SETTINGS_ON, null, null, 5.6f, DialogHUD.HorizontalAlignment.Right, null);

        commentatorToggleButtons = new GUIToggleButton[]{commentatorOff, commentatorOn};

        GUIButton.ButtonPressed commentatorListener = (label) => CommentatorSettingsUpdated(label);
        foreach (GUIToggleButton t in commentatorToggleButtons)
        {
            t.ButtonGroup = commentatorButtonGroup;
            t.ButtonListener = commentatorListener;
        }
        commentatorButtonGroup.selectedButton = commentatorToggleButtons[MinigolfSettings.CommentaryVolume == 0f ? 0 : 1];


        // back button
        back = AddButton(TextConstants.SETTINGS_OK, null, 6.8f, DialogHUD.HorizontalAlignment.Center, null);
        // Assigned with =, so SavePreferences is first in the invocation list and runs before any
        // handler added later through CloseListener.
        back.ButtonListener = (label) => SavePreferences(label);
    }

    /// <summary>
    /// Write-only. Each assignment adds a handler with += instead of replacing one, so setting it
    /// twice makes both handlers run on close.
    /// </summary>
    public GUIButton.ButtonPressed CloseListener
    {
        set
        {
            back.ButtonListener += value;
        }
    }

    public void SetGuiStyle(GUIStyle label, GUIStyle toogleButtonNormal, GUIStyle toogleButtonSelected, GUIStyle button)
    {
        // Null arrays are skipped, so only rows that hold buttons receive the normal and selected
        // toggle styles.
        GUIToggleButton[][] buttons = new GUIToggleButton[][]{graphicsToggleButtons, musicToggleButtons, soundFxToggleButtons, commentatorToggleButtons};
        foreach (var buttonGroup in buttons)
        {
            if (buttonGroup != null)
            {
                foreach (var inButtonGroup in buttonGroup)
                {
                    inButtonGroup.GuiStyle = toogleButtonNormal;
                    inButtonGroup.GuiStyleSelected = toogleButtonSelected;
                }
            }
        }

        // Null titles are skipped in the same way. The confirm button below is always styled.
        GUITextComponent[] titles = new GUITextComponent[]{graphicsSettingsTitle, musicTitle, soundFxTitle, commentatorTitle};
        foreach (var item in titles)
        {
            if (item != null)
            {
                item.GuiStyle = label;
            }
        }

        back.GuiStyle = button;
    }

    /// <summary>
    /// Maps a graphics label to a quality level. The fast label gives QUALITY_FAST, the beautiful
    /// label gives QUALITY_FANTASTIC, and any other label falls back to QUALITY_NORMAL. The value
    /// is stored before UpdateGraphicsQuality applies it.
    /// </summary>
    private void GraphicsSettingsUpdated(string label)
    {
        int graphicsQuality = MinigolfSettings.QUALITY_NORMAL;
        if (label == TextConstants.SETTINGS_GRAPHICS_FAST)
        {
           graphicsQuality = MinigolfSettings.QUALITY_FAST;
        }
        else if (label == TextConstants.SETTINGS_GRAPHICS_BEAUTIFUL)
        {
            graphicsQuality = MinigolfSettings.QUALITY_FANTASTIC;
        }

        MinigolfSettings.GraphicsQuality = graphicsQuality;
        MinigolfSettings.UpdateGraphicsQuality();
    }

    private void MusicSettingsUpdated(string label)
    {
        // An exact match on the On label gives Music.DEFAULT_VOLUME. Any other label, Off
        // included, gives 0, which the constructor reads back as Off the next time the dialog is
        // built.
        float volume = label.Equals(TextConstants.SETTINGS_ON) ? Music.DEFAULT_VOLUME : 0f;
        MinigolfSettings.MusicVolume = volume;
        if (musicVolumeListener != null) musicVolumeListener(volume);
    }

    private void SoundFxSettingsUpdated(string label)
    {
        // On maps to full volume 1, and anything else maps to 0.
        float volume = label.Equals(TextConstants.SETTINGS_ON) ? 1f : 0f;
        MinigolfSettings.SoundFxVolume = volume;
        if (soundFxVolumeListener != null) soundFxVolumeListener(volume);
    }

    private void CommentatorSettingsUpdated(string label)
    {
        // On maps to 0.65. No delegate is notified, so a commentator change only reaches
        // MinigolfSettings.
        float volume = label.Equals(TextConstants.SETTINGS_ON) ? 0.65f : 0f;
        MinigolfSettings.CommentaryVolume = volume;
    }

    /// <summary>
    /// Writes PlayerPrefs to disk when the confirm button is pressed. A failure is logged rather
    /// than rethrown, so the close handlers later in the invocation list still run.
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
    }

}
