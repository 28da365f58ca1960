/*
 * Draws a minigolf scoreboard of eleven rows: a header row with player names, one row per hole 1
 * to 9 and a totals row. Start must run before BuildScoreboard, because it creates the row groups
 * and fetches the game state that RebuildRow reads for par values. BuildScoreboard fills every row
 * from the given ScoreboardData array, and DrawScoreboard rebuilds all rows when the screen size
 * changes. RestartAnimation records a start time, and while that time is non-zero the rows slide
 * in from the right one after another. Scores are coloured by comparing them to par.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreboardHUD : GUIComponent {
	public MinigolfHUD minigolfHUD;

	private ScoreboardData[] data;
	
	private GameState gameState;
	
	public Texture backgroundTexture;
	
	public GUIPosition messagePosition = new GUIPosition();
	
	public GUIPosition rowPosition = new GUIPosition();
	
	private GUITextComponent title = new GUITextComponent();
	
	private GUITextureComponent titleTexture;
	
	/// <summary>
	/// Index 0 is the column header, 1 to 9 are holes and 10 is the total; RebuildRow relies on
	/// this layout.
	/// </summary>
	private GUIGroup[] rows = new GUIGroup[11];
	
	/// <summary>
	/// Each row is wrapped in a transform so the slide-in animation can shift it without rebuilding
	/// its contents.
	/// </summary>
	private GUITransform[] rowOffset = new GUITransform[11];

	private static Color textColor = ColorConstants.DARK_GRAY;
	private static Color underParTextColor = ColorConstants.GREEN;
	private static Color onParTextColor = ColorConstants.ORANGE;
	private static Color overParTextColor = ColorConstants.RED;
	
	private GUIGroup allElements = new GUIGroup();
	
	private float timeStart;
	
	private const float firstColumnWidth = 80;
	
	public float firstRowOffset = 10;
	
	private ScreenSizeListener screenSizeListener = new ScreenSizeListener();
	
	private float animationOffset;

	private AnimationCurve easyOut = MathUtil.EasyOut;

	public ScoreboardHUD() {}
	
	public void Start () {
		title.Text = TextConstants.SCOREBOARD_TITLE;
		titleTexture = new GUITextureComponent();
		titleTexture.TextureImage = Resources.Load("overview_" + (iOSGUI.isIPhone() ? "iphone" : "ipad" ), typeof(Texture2D)) as Texture2D;
		allElements.Add (titleTexture);
		title.GuiStyle = minigolfHUD.fontLargeOrange.label;
		title.ForegroundColor = textColor;
		title.ShadowWidth = 2;
		for (int i = 0; i < rows.Length; i++) {
			rows[i] = new GUIGroup();
			rowOffset[i] = new GUITransform();
			rowOffset[i].Child = rows[i];
			allElements.Add (rowOffset[i]);
		}
		gameState = GameState.instance;

		if (iOSGUI.isIPhone()) {
			rowPosition.width = 612;
			rowPosition.height = 70;
			rowPosition.positionY = -300;
			messagePosition.positionY -= 90;
		}
	}
	
	public void BuildScoreboard(ScoreboardData[] data) {
		this.data = data;

		title.Position = messagePosition.GetRect();

		if (titleTexture != null) {
			titleTexture.Position = new Rect(
				(GUIScreen.width - titleTexture.TextureImage.width) / 2,
				title.Position.y,
				titleTexture.TextureImage.width,
				titleTexture.TextureImage.height
			);
		}
		
		for (int i=0; i<rows.Length; ++i) {
			GUIGroup row = rows[i];
			RebuildRow(row, i);
		}
		
		// Rows start one full screen width to the right, so they begin off screen when the
		// animation runs.
		animationOffset = GUIScreen.width;
	}
	
	public override void Render() {
		DrawScoreboard();
	}
	
	public void RestartAnimation () {
		timeStart = Time.time;
	}
	
	//////////////////////////
	// DrawScoreboard
	//////////////////////////
	public void DrawScoreboard () {
		if (screenSizeListener.IsScreenSizeChanged()) {
			BuildScoreboard(data);
		}
		
		// A zero start time marks the animation as finished or never started.
		bool animating = (timeStart > 0);
		
		if (animating) {
			UpdateAnimation();
		}
		
		allElements.Render();
	}
	
	//////////////////////////
	// UpdateAnimation
	//////////////////////////	
	private void UpdateAnimation () {
		// Animated in..
		float delta = 0;
		for (int i=0; i<rows.Length; ++i) {
			float animationSpeed = 2f;
			float perElement = 0.04f;
			// Each row starts 0.04 seconds after the previous one and takes 0.5 seconds at speed
			// 2. For row 3 at 0.3 seconds: 0.3 - 0.12 = 0.18, times 2 gives 0.36, so fraction is
			// 0.64 and the row is offset by the curve value at 0.64 times the screen width.
			float curveInput = Time.time - timeStart - (i * perElement);
			float fraction = 1.0f - Mathf.Clamp01(curveInput * animationSpeed);
			delta = easyOut.Evaluate(fraction);
			rowOffset[i].Position = new Vector3 (delta * animationOffset, 0, 0);
		}
		
		// Only the last row's value is checked, since it is the last to arrive; the animation
		// stops once that curve value is exactly zero.
		if (delta == 0) {
			timeStart = 0;
		}
	}

	//////////////////////////
	// RebuildRow
	//////////////////////////

	private void RebuildRow (GUIGroup row, int rowIndex) {
		row.Clear();
		
		Rect rectRow = rowPosition.GetRect();
		
		// Rows stack downward by their height; with height 70, row 3 sits 210 below the base
		// position.
		rectRow.y += rectRow.height * rowIndex;
		
		if (rowIndex == 0) {
			rectRow.y += firstRowOffset;
		}
		
		bool oddRow = (rowIndex % 2) == 1;
		
		// Alternate rows get a highlight box, 50 high outside iPhone regardless of the row height.
		if (oddRow) {
			GUIBox box = new GUIBox();
			Rect pos = rectRow;
			pos.width = rowPosition.width;
			pos.height = iOSGUI.isIPhone()
				? rowPosition.height : 50;
			box.Position = pos;
			box.GuiStyle = minigolfHUD.highlightLeaderboardLabel.box;
			row.Add(box);
		}
		
		// The hole rows 1 to 9 show their par next to the hole number.
		bool isHoleRow = rowIndex >= 1 && rowIndex <= 9;
		
		if (isHoleRow) {
			int par = gameState.GetHole(rowIndex).par;
			
			GUITextComponent headerText = new GUITextComponent();
			headerText.Text = TextConstants.SCOREBOARD_PAR.Replace("$PAR$", par.ToString());
			headerText.ForegroundColor = ColorConstants.DARK_GRAY;
			headerText.ShadowColor = Color.white;
			headerText.ShadowWidth = 1;
			
			Rect headerRect = rectRow;
			headerRect.x += 60; 
			headerText.GuiStyle = minigolfHUD.fontTiny.customStyles[0];
			headerText.Position = headerRect;
			
			row.Add (headerText);
		}
		
		bool iPhone = iOSGUI.isIPhone();

		// Column 0 holds the row label and columns 1 to data.Length hold players, hence the
		// inclusive bound and the player index of i - 1.
		for (int i=0; i<=data.Length; ++i) {
			int playerIndex = i - 1;

			string cellData = null;
			Color color = textColor;
			GUIStyle guiStyle = minigolfHUD.fontLargeOrange.label;
			
			if (rowIndex == 0) {
				// Columns
				if (i == 0) {
					cellData = TextConstants.SCOREBOARD_HOLE;
				}
				else {
					cellData = data[playerIndex].Playername;
				}
				guiStyle = minigolfHUD.fontSmall.label;
			}
			else if (rowIndex == 10) {
				// Total
				if (i == 0) {
					cellData = TextConstants.SCOREBOARD_TOTAL;
					guiStyle = minigolfHUD.fontSmall.label;
				}
				else {
					int parOfPlayedHoles = 0;

					// Adds par only for consecutive holes from 1 that have a positive score,
					// stopping at the first unplayed hole, so a running total is compared with the
					// par played so far.
					for (int j=1; j<10; ++j) {
						int score = data[playerIndex].GetScore(j);
						
						if (score <= 0) {
							break;
						}
						
						parOfPlayedHoles += gameState.GetHole(j).par;
					}
					
					int sum = data[playerIndex].GetSum();
					cellData = sum.ToString();
					color = GetTextColor(sum, parOfPlayedHoles);
				}
			}
			else {
				// Values
				
				if (i == 0) {
					cellData = rowIndex.ToString();
				}
				else {
					int score = data[playerIndex].GetScore(rowIndex);
					// Scores of zero or below count as unplayed and leave the cell empty.
					if (score > 0) {
						int par = gameState.GetHole(rowIndex).par;
						
						cellData = score.ToString();
						color = GetTextColor(score, par);
					}
				}
			}

			// A null value skips the cell entirely rather than drawing empty text.
			if (cellData != null) {
				GUITextComponent text = new GUITextComponent();
				text.Text = cellData;
				text.ForegroundColor = color;
				text.GuiStyle = guiStyle;
				Rect rectColumn = GetColumnRect(rectRow, i, data.Length);
				if (iPhone) {
					rectColumn.y += 10;
				}
				text.Position = rectColumn;
				text.ShadowWidth = 2;
				row.Add(text);
			}
		}
	}
	
	/// <summary>
	/// Returns one colour for below par, another for exactly par and a third for anything above.
	/// </summary>
	public Color GetTextColor (int score, int par) {
		if (score < par) {
			return underParTextColor;
		}
		if (score == par) {
			return onParTextColor;
		}
		return overParTextColor;
	}
	
	public Rect GetColumnRect (Rect rectRow, int column, int dataColumns) {

		if (column == 0) {
			// The label column is centred on the row's left edge: with width 80 it starts 40 left
			// of the row and is 160 wide.
			float offset = firstColumnWidth;
			return new Rect(
				rectRow.xMin - offset / 2,
				rectRow.yMin,
				firstColumnWidth + offset,
				rectRow.height
			);
		}
		
		// The first 100 units are reserved for labels and the rest is split evenly; a 612-wide row
		// with two players gives columns 256 wide, the second starting at 356.
		float colWidth = (rectRow.width - 100) / dataColumns;
		
		return new Rect(
			rectRow.xMin + 100 + colWidth * (column - 1),
			rectRow.yMin,
			colWidth,
			rectRow.height
		);
	}
}
