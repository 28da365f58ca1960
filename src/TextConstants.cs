/*
 * The game's English UI strings, as static fields that can be reassigned at runtime, grouped by
 * screen in their name prefixes. Tokens between dollar signs, such as $HOLE_NO$, stay literal here
 * and are not filled in by this class.
 */
using UnityEngine;

public static class TextConstants {
	public static string HUD_CURRENT_SHOT = "Strokes";
	/// <summary>
	/// Carries two tokens, $HOLE_NO$ and $HOLES_TOTAL$, for the current hole and the hole count.
	/// </summary>
	public static string HUD_HOLE_X_OF_Y = "Hole $HOLE_NO$ out of $HOLES_TOTAL$";
	public static string HUD_MENU_BUTTON_LABEL = "Menu";
	public static string HUD_GIVE_UP_BUTTON_LABEL = "Surrender";
	public static string HUD_OUT_OF_BOUNDS = "Out of bounds";
	public static string HUD_OUT_OF_BOUNDS_PENALTY = "Penalty for hitting out of bounds: 1 stroke";

	public static string MAIN_MENU_NEW_GAME = "NEW GAME";
	public static string MAIN_MENU_HELP = "HELP";
	public static string MAIN_MENU_SETTINGS = "SETTINGS";
	public static string MAIN_MENU_MORE_GAMES = "MORE GAMES";
	public static string MAIN_MENU_CLOSE = "EXIT GAME";
    public static string MAIN_MENU_LEADERBOARD = "LEADERBOARD";

    public static string BACK_BUTTON = "BACK";

	public static string LEADERBOARD_NAME = "Name";
	public static string LEADERBOARD_SHOTS = "Shots";
	public static string LEADERBOARD_TIME = "Date";
	public static string LEADERBOARD_TODAY = "Today";
	public static string LEADERBOARD_YESTERDAY = "Yesterday";
	public static string LEADERBOARD_POS = "Pos";
	public static string LEADERBOARD_EMPTY = "- Empty -";
	public static string LEADERBOARD_NEW_HIGHSCORE = "New highscore";

	public static string SETTINGS_GRAPHICS = "Graphic details";
	/// <summary>
	/// These three labels match, in order, the three levels that
	/// MinigolfSettings.UpdateGraphicsQuality maps the indices 0 to 2 onto.
	/// </summary>
	public static string SETTINGS_GRAPHICS_FAST = "Low";
	public static string SETTINGS_GRAPHICS_GOOD = "Normal";
	public static string SETTINGS_GRAPHICS_BEAUTIFUL = "High";

	public static string SETTINGS_MUSIC = "Music";
	public static string SETTINGS_SOUNDFX = "Sound effects";
	public static string SETTINGS_ON = "On";
	public static string SETTINGS_OFF = "Off";
	public static string SETTINGS_COMMENTATOR = "Commentator";
	public static string SETTINGS_OK = "OK";

	/// <summary>
	/// Holds the same text as HUD_CURRENT_SHOT, but the two fields change independently.
	/// </summary>
	public static string SCOREBOARD_SINGLE_PLAYER = "Strokes";
	public static string SCOREBOARD_TITLE = "Overview";
	/// <summary>
	/// Uses the same $PAR$ token as HOLE_PREVIEW_PAR.
	/// </summary>
	public static string SCOREBOARD_PAR = "Par $PAR$";
	public static string SCOREBOARD_HOLE = "Hole";
	public static string SCOREBOARD_TOTAL = "Total";

	public static string IN_GAME_MENU_CONTINUE = "Continue";
	public static string IN_GAME_MENU_NEW_GAME = "Start again";
	public static string IN_GAME_MENU_SETTINGS = "Settings";
	public static string IN_GAME_MENU_HELP = "Help";
	public static string IN_GAME_MENU_QUIT = "Exit game";
    public static string IN_GAME_MAIN_MENU = "Main menu";

	public static string GAME_OVER_DIALOG_PLAY_AGAIN = "Play again?";
	public static string GAME_OVER_DIALOG_MESSAGE = "Game over";
	public static string GAME_OVER_DIALOG_NEXT_LEVEL = "Next course";
	public static string GAME_OVER_DIALOG_QUIT = "Close";

	/// <summary>
	/// Uses the $NUMBER$ token, unlike HUD_HOLE_X_OF_Y, which uses $HOLE_NO$.
	/// </summary>
	public static string HOLE_PREVIEW_HOLE_NUMBER = "Hole $NUMBER$";
	public static string HOLE_PREVIEW_PAR = "Par $PAR$";

	public static string SELECT_LEVEL_TITLE = "Choose course";
	/// <summary>
	/// The course number is part of each title's text, not added by the caller.
	/// </summary>
	public static string SELECT_LEVEL_LEVEL_1 = "1. The park";
	public static string SELECT_LEVEL_LEVEL_2 = "2. The amusement park";
	public static string SELECT_LEVEL_LEVEL_3 = "3. The forest";
	public static string SELECT_LEVEL_LEVEL_4 = "4. The beach";
	public static string SELECT_LEVEL_BUY_UNAVAILABLE = "Unavailable";
	public static string SELECT_LEVEL_BUY_LABEL = "Buy";
	public static string SELECT_LEVEL_RESTORE_BUY = "RESTORE";

	public static string ACHIEVEMENT_DIALOG_TEXT = "Achievement earned";

	public static string SELECT_PLAYERS_NUMBER_OF_PLAYERS = "Number of players";
	/// <summary>
	/// Same text as MAIN_MENU_NEW_GAME, but a separate field, so either can change alone.
	/// </summary>
	public static string SELECT_PLAYERS_NEW_GAME = "NEW GAME";
	public static string SELECT_PLAYERS_PLAYERS = "Players";
	public static string SELECT_PLAYERS_START_GAME = "START";

	/// <summary>
	/// Players falls back to these names when no name is stored or the stored name is empty.
	/// </summary>
	public static string SELECT_PLAYER_DEFAULT_PLAYERNAME1 = "Player 1";
	public static string SELECT_PLAYER_DEFAULT_PLAYERNAME2 = "Player 2";
	public static string SELECT_PLAYER_DEFAULT_PLAYERNAME3 = "Player 3";
	public static string SELECT_PLAYER_DEFAULT_PLAYERNAME4 = "Player 4";

	public static string INSTRUCTIONS_TITLE = "INSTRUCTIONS";

	public static string MORE_GAMES_TITLE = "MORE GAMES";
	public static string MORE_GAMES_BACK = "Back";
	public static string MORE_GAMES_GAMES_IN_APPSTORE = "Games in App Store";
	public static string MORE_GAMES_GAMES_ON_WEB = "Games on the web";
}
