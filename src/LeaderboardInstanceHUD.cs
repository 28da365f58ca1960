/*
 * Builds one level's leaderboard panel, 550 units wide. At the top is a heading area: a level
 * preview with its name, or a new-highscore image when no preview texture is given. Below it come
 * a column header strip and one row per entry showing position, name, score and formatted date.
 * Most content goes into guiGroup behind a GUIEventFilter, and the Enabled property toggles that
 * filter's list of allowed events. Each constructor call also raises the shared static
 * TOTAL_HEIGHT to fit eleven rows below its heading, and SetHighlight inserts striped row
 * backgrounds behind the text.
 */
using UnityEngine;

public class LeaderboardInstanceHUD : GUIGroup
{
    public const int WIDTH = 550;
    /// <summary>
    /// How far a highlight box extends past each side of the panel.
    /// </summary>
    private const int PADDING_X = 10;

    /// <summary>
    /// Row height: 40, or 80 on phone when a level preview is shown. Every row, the header strip
    /// and the highlight boxes use it.
    /// </summary>
    private int height = 40;
    /// <summary>
    /// Gap added between the heading area and the header strip.
    /// </summary>
    private const int PADDING = 30;
    private float POSITION = 43;
    private float NAME_WIDTH = 263;
    private float SHOTS_WIDTH = 41;
    private float TIME_WIDTH = 141;


    /// <summary>
    /// Shared by every panel and only ever raised. LeaderboardHUD copies it into the content height
    /// once all panels exist.
    /// </summary>
    public static float TOTAL_HEIGHT = 500;

    /// <summary>
    /// Y of the first entry row, recorded so SetHighlight can place boxes by row index.
    /// </summary>
    private float offsetYNames;

    private GUITextComponent titleText;
    private GUIStyle highlightLabel;

    private GUIGroup guiGroup;
    private GUIEventFilter enableFilterComponent;

    public LeaderboardInstanceHUD(Leaderboard leaderBoard, 
                           GUIStyle titleSkin, GUIStyle titleSkinLeftAlign,
                           GUIStyle leftAlign, GUIStyle rightAlign, GUIStyle leftlargeAlign, GUIStyle rightlargeAlign,
                           GUIStyle highlightLabel, Texture2D levelPreview, Rect levelPreviewSize)
    {
        enableFilterComponent = new GUIEventFilter();
        guiGroup = new GUIGroup();
        enableFilterComponent.Child = guiGroup;
        this.highlightLabel = highlightLabel;
        // The filter starts with Repaint allowed, so a new panel starts with Enabled true.
        enableFilterComponent.allowedTypes.Add(EventType.Repaint);
        Add(enableFilterComponent);

        // Local running y that shadows the height field; this.height refers to the row height.
        float height = 0;
        // Unity objects convert to false when null or destroyed, so a missing preview texture
        // selects the new-highscore layout here and below.
        if (iOSGUI.isIPhone() && levelPreview) {
            this.height = 80;
        }

        int shadowSize = 3;
        if (levelPreview)
        {
            height = BuildLevelPreview(levelPreviewSize, levelPreview, titleSkinLeftAlign, titleSkin, leaderBoard);
        }
        else
        {
            BuildInGamePreview(height, titleSkin, leaderBoard);
        }

        // For example, on tablet with the default 170-high preview size, BuildLevelPreview returns
        // 200; adding 40 and 30 puts the header strip at 270.
        height = height + this.height + PADDING;

        // In the tablet example, 270 + 11 × 40 = 710, which raises TOTAL_HEIGHT from 500.
        TOTAL_HEIGHT = Mathf.Max(TOTAL_HEIGHT, height + this.height * 11);

        // With no entries, a single message replaces the table and offsetYNames stays 0.
        if (leaderBoard.GetEntries().Count == 0)
        {
            titleText = new GUITextComponent();
            titleText.Text = TextConstants.LEADERBOARD_EMPTY;
            titleText.ForegroundColor = ColorConstants.DARK_GRAY;
            titleText.Position = new Rect(0, height, WIDTH, this.height);
            titleText.GuiStyle = titleSkin;
            titleText.ShadowWidth = shadowSize;
            guiGroup.Add(titleText);
        }
        else
        {
            // Column x positions from the constants are 0, 63, 336 and 387. With widths 43, 263,
            // 41 and 141, the last column ends at 528, inside the 550 width.
            float[] headerPositions = new float[] { 0, POSITION + 20, POSITION + 30 + NAME_WIDTH, POSITION + 40 + NAME_WIDTH + SHOTS_WIDTH };
            float[] headerWidths = new float[] { POSITION, NAME_WIDTH, SHOTS_WIDTH, TIME_WIDTH };
            GUIStyle[] headerSkins = new GUIStyle[] { rightAlign, leftAlign, rightAlign, rightAlign };
            string[] headers = new string[] { TextConstants.LEADERBOARD_POS, TextConstants.LEADERBOARD_NAME, TextConstants.LEADERBOARD_SHOTS, TextConstants.LEADERBOARD_TIME };
            /*
             * Headers
             */
            GUITextureComponent title = new GUITextureComponent();
            title.TextureImage = Resources.Load(iOSGUI.isIPhone() ? "highscore_top_iphone" : "highscore_top_ipad", typeof(Texture2D)) as Texture2D;
            // The header strip moves a little further down when a preview sits above it.
            float headerOffsetIPhone = levelPreview ? 21 : 0;
            float headerOffsetIPad = levelPreview ? 5 : 0;
            title.Position = iOSGUI.isIPhone() ? new Rect(0, height + headerOffsetIPhone, 535, 32) : new Rect(18, height+headerOffsetIPad, 512, 32);
            guiGroup.Add(title);

            // Entry rows start one row below the header strip.
            height += this.height;
            offsetYNames = height;

            /*
             * Body
             */
            headerSkins = new GUIStyle[] { rightAlign, leftlargeAlign, rightlargeAlign, rightAlign };
            // Name and score use the large styles; position and date keep the normal ones.
            for (int i = 0; i < leaderBoard.GetEntries().Count; i++)
            {
                LeaderboardEntry leaderboardEntry = leaderBoard.GetEntries()[i];
                string position = (i + 1).ToString();
                string[] txts = new string[] { position, leaderboardEntry.Name, leaderboardEntry.Score + string.Empty, leaderboardEntry.GetFormattedDate() };
                if (levelPreview && iOSGUI.isIPhone())
                {
                    // On phone with a preview, the position column is dropped, because showLine
                    // skips null entries.
                    txts[0] = null;
                }
                showLine(height, txts, headerPositions, headerWidths, headerSkins, shadowSize);
                height += this.height;
            }
            if (levelPreview)
            {
                // Highlights rows 0, 2, 4 and so on, giving alternate stripes.
                for (int i = 0; i < leaderBoard.GetEntries().Count; i += 2)
                {
                    SetHighlight(i);
                }

                if (iOSGUI.isIPhone())
                {
                    GUITextureComponent background = new GUITextureComponent();
                    background.TextureImage = Resources.Load("highscore_baked_background", typeof(Texture2D)) as Texture2D;
                    // Placed at fixed coordinates, regardless of how many rows there are.
                    background.Position = new Rect(17, 584, 32, 1024);
                    guiGroup.Add(background);
                }
            }
        }
    }

    public bool Enabled
    {
        // True while any event type is allowed through the filter.
        get { return enableFilterComponent.allowedTypes.Count > 0; }
        set 
        {
            if (value)
            {
                // Adds Repaint only when the list is empty, so setting true repeatedly does not
                // add duplicates.
                if (enableFilterComponent.allowedTypes.Count == 0)
                {
                    enableFilterComponent.allowedTypes.Add(EventType.Repaint);
                }
            }
            else
            {
                enableFilterComponent.allowedTypes.Clear();
            }
        }
    }

    /// <summary>
    /// Used when there is no preview texture. The constructor passes offset 0, and its running
    /// height stays 0, so the header strip lands at 70.
    /// </summary>
    private void BuildInGamePreview(float offset, GUIStyle titleSkin, Leaderboard leaderBoard)
    {
        GUITextureComponent newHighscoreImage = new GUITextureComponent();
        newHighscoreImage.TextureImage = Resources.Load("new_highscore_" + (iOSGUI.isIPhone() ? "iphone" : "ipad"), typeof(Texture2D)) as Texture2D;
        if (iOSGUI.isIPhone())
        {
            // Centred horizontally with integer division: a 300-wide image starts at 125.
            newHighscoreImage.Position = new Rect((WIDTH - newHighscoreImage.TextureImage.width) / 2, offset + 10, newHighscoreImage.TextureImage.width, newHighscoreImage.TextureImage.height);
        }
        else
        {
            newHighscoreImage.Position = new Rect((WIDTH - newHighscoreImage.TextureImage.width) / 2, offset - 30, newHighscoreImage.TextureImage.width, newHighscoreImage.TextureImage.height);
        }
        guiGroup.Add(newHighscoreImage);
    }

    private float BuildLevelPreview(Rect levelPreviewSize, Texture2D levelPreview, GUIStyle titleSkinLeftAlign, GUIStyle titleSkinLeft, Leaderboard leaderBoard)
    {
        GUITextureComponent texture = new GUITextureComponent();
        Rect newPreviewPosition = new Rect(levelPreviewSize);
        // Only the y of levelPreviewSize is kept, moved down by 15; x, width and height are
        // replaced per device.
        newPreviewPosition.x = -30;
        newPreviewPosition.y = newPreviewPosition.y + 15;
        newPreviewPosition.width = 320;
        newPreviewPosition.height = 224;

        if (iOSGUI.isIPhone())
        {
            newPreviewPosition.x = 14;
            newPreviewPosition.width = 520;
            newPreviewPosition.height = 364;
        }

        texture.Position = newPreviewPosition;
        texture.TextureImage = levelPreview;
        texture.Scale = ScaleMode.StretchToFill;
        if (iOSGUI.isIPhone())
        {
            guiGroup.Add(texture);
        }
        else
        {
            // On tablet, the preview and the name image are added to this panel directly rather
            // than to guiGroup, so Enabled, which acts only on the filter, does not affect them.
            Add(texture);
        }

        if (iOSGUI.isIPhone())
        {
            titleSkinLeft = new GUIStyle(titleSkinLeft);
            titleSkinLeft.font = Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font)) as Font;

            titleText = new GUITextComponent();
            titleText.ForegroundColor = ColorConstants.DARK_GRAY;
            titleText.GuiStyle = titleSkinLeft;
            string[] title = new string[] { TextConstants.SELECT_LEVEL_LEVEL_1, TextConstants.SELECT_LEVEL_LEVEL_2, TextConstants.SELECT_LEVEL_LEVEL_3, TextConstants.SELECT_LEVEL_LEVEL_4 };
            // The level title is split at index 3: titleText gets the part from index 3 on, and
            // titleText2 gets the first three characters. Each part is measured separately below.
            titleText.Text = title[leaderBoard.LevelIndex - 1].Substring(3);
            // Height of the whole title measured with a 999-unit wrap width.
            float defHeight = titleSkinLeft.CalcHeight(new GUIContent(title[leaderBoard.LevelIndex - 1]), 999);
            titleText.ShadowWidth = 3;
            titleText.ForegroundColor = ColorConstants.ORANGE;

            GUITextComponent titleText2 = new GUITextComponent();
            titleText2.ForegroundColor = ColorConstants.DARK_GRAY;
            titleText2.GuiStyle = titleSkinLeft;
            titleText2.Text = title[leaderBoard.LevelIndex - 1].Substring(0,3);
            titleText2.ShadowWidth = 3;
            titleText2.ForegroundColor = ColorConstants.DARK_GRAY;


            GUITextureComponent numberImageComponent = new GUITextureComponent();
            string[] numberImages = new string[] { "thepark_iphone", "theamusementpark_iphone", "theforest_iphone", "thebeach_iphone" };
            numberImageComponent.TextureImage = Resources.Load(numberImages[leaderBoard.LevelIndex - 1], typeof(Texture2D)) as Texture2D;
            guiGroup.Add(numberImageComponent);

            float white_space1;
            float width1;
            titleSkinLeft.CalcMinMaxWidth(new GUIContent(titleText.Text), out white_space1, out width1);

            float white_space2;
            float width2;
            titleSkinLeft.CalcMinMaxWidth(new GUIContent(titleText2.Text), out white_space2, out width2);

            // Combined width of both parts plus a 25-unit gap; titleText2 is shifted left by half
            // of this.
            float textWidth = width1 + width2 + 25;

            int posYOffset = 24;
            float titleOffsetX = -textWidth / 2;
            titleText2.Position = new Rect(newPreviewPosition.xMin + titleOffsetX, newPreviewPosition.yMax + posYOffset, newPreviewPosition.width, defHeight);

            titleText.Position = new Rect(newPreviewPosition.xMin, newPreviewPosition.yMax + posYOffset, newPreviewPosition.width, defHeight); 

            numberImageComponent.Position = new Rect(newPreviewPosition.xMin + (newPreviewPosition.width - numberImageComponent.TextureImage.width) / 2, newPreviewPosition.yMax + posYOffset,
                numberImageComponent.TextureImage.width, numberImageComponent.TextureImage.height);

            // With the default preview size, the preview has y 15 and height 364, so its bottom is
            // at 379. The title then sits at 403 and this returns 363, and the constructor adds 80
            // and 30 to reach 473.
            return titleText.Position.y - 40;
        }
        else
        {
            int padding = 12;
            GUITextureComponent numberImageComponent = new GUITextureComponent();
            numberImageComponent.TextureImage = Resources.Load("highscore_number_" + leaderBoard.LevelIndex + "_ipad", typeof(Texture2D)) as Texture2D;
            // The number badge sits 12 units right of the preview and 12 below its top.
            numberImageComponent.Position = new Rect(newPreviewPosition.xMax + padding, newPreviewPosition.yMin + padding, 32, 32);
            guiGroup.Add(numberImageComponent);

            GUITextureComponent nameImageComponent = new GUITextureComponent();
            string[] nameImages = new string[] { "thepark_ext_ipad", "theamusementpark_ext_ipad", "theforest_ext_ipad", "thebeach_ext_ipad" };
            float[] rectWidth = new float[] { 256, 256, 256, 256 };
            nameImageComponent.TextureImage = Resources.Load(nameImages[leaderBoard.LevelIndex - 1], typeof(Texture2D)) as Texture2D;
            // The name image sits 12 units right of the preview, with its bottom 12 above the
            // preview's bottom.
            nameImageComponent.Position = new Rect(newPreviewPosition.xMax + padding, newPreviewPosition.yMax - 32 - padding, rectWidth[leaderBoard.LevelIndex - 1], 32);
            Add(nameImageComponent);
        }
        // Tablet result: 170 + 30 = 200 with the default size.
        return levelPreviewSize.height + 30;
    }

    public void SetTitle(string title)
    {
        if (titleText != null)
        {
            titleText.Text = title;
        }
    }

    /// <summary>
    /// Relies on offsetYNames, which is set while the table is built. With 40-unit rows, index 2
    /// puts the box 80 below the first row.
    /// </summary>
    public void SetHighlight(int index)
    {
        GUIBox highlightBox = new GUIBox();
        if (highlightLabel != null)
        {
            highlightBox.GuiStyle = highlightLabel;
        }
        
        // Row index × row height below the first row. The box is 10 units wider on each side than
        // the table and is inserted at 0 of the table's group, so it draws behind the text and
        // hides with it.
        highlightBox.Position = new Rect(-PADDING_X, offsetYNames + index * height, WIDTH + (2 * PADDING_X), height);
        guiGroup.Insert(0, highlightBox);
    }

    private void showLine(float y, string[] txts, float[] positionX, float[] widths, GUIStyle[] skins, int shadowWidth)
    {
        for (int i = 0; i < txts.Length; i++)
        {
            string txt = txts[i];
            // Null entries leave their column empty.
            if (txt != null)
            {
                GUITextComponent text = new GUITextComponent();
                text.ForegroundColor = ColorConstants.DARK_GRAY;
                text.GuiStyle = skins[i];
                text.Text = txts[i];
                text.ShadowWidth = shadowWidth;
                text.Position = new Rect(positionX[i], y, widths[i], height);
                guiGroup.Add(text);
            }
        }
    }

    private string TimeToString(int seconds)
    {
        // Splits whole seconds into minutes and zero-padded seconds: 125 gives "2:05".
        return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }
}
