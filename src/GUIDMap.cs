/*
 * Holds identifier strings in GUID format, grouped by a name prefix for each screen or dialog. The
 * fields are public static but not readonly, so any assignment changes the value for every reader.
 * Nothing in this class reads them.
 */
using UnityEngine;

public static class GUIDMap {

    /// <summary>
    /// Entries prefixed HUD, for the in-play display.
    /// </summary>
    public static string HUD_CURRENT_SHOT = "40fb5fc0-ce8d-4236-a083-2ac02b529c9b";
    public static string HUD_HOLE_X_OF_Y = "5c1cfd56-c943-4c18-b4e1-85740314bdee";
    public static string HUD_MENU_BUTTON_LABEL = "09b0f349-bc93-4a69-8cbb-b4d4df8c68ec";
    public static string HUD_GIVE_UP_BUTTON_LABEL = "2f104dce-ff9b-421e-a495-bd473b9c00d1";
    public static string HUD_OUT_OF_BOUNDS = "77ef1b6c-16f3-4533-8a40-cb385890bd3b";
    public static string HUD_OUT_OF_BOUNDS_PENALTY = "c9d75321-fcb6-4f7f-bcad-8e63a2b02b76";
    
    /// <summary>
    /// Main menu entries.
    /// </summary>
    public static string MAIN_MENU_NEW_GAME = "b0d847b6-1f7c-41d7-83c9-e3df5d5ab3fa";
    public static string MAIN_MENU_HELP = "b8bb1d56-b68c-4765-b84e-1a0fce101253";
    public static string MAIN_MENU_SETTINGS = "f7449a93-8997-47fb-ae2e-4ce61638e8fa";
    public static string MAIN_MENU_CLOSE = "92114246-f1d1-4941-8573-36e99208fce1";

    /// <summary>
    /// Settings entries: a graphics entry with three levels, music, sound effects, commentator, on,
    /// off and back.
    /// </summary>
    public static string SETTINGS_GRAPHICS = "41b92e0e-2868-47e8-a5df-7059c6e66c71";
    public static string SETTINGS_GRAPHICS_FAST = "b5f7a731-9cba-4d9b-b9a1-0f89c1124197";
    public static string SETTINGS_GRAPHICS_GOOD = "c18b39b3-eacb-423e-b1d2-bd3ba224a497";
    public static string SETTINGS_GRAPHICS_BEAUTIFUL = "822cb45b-f589-4d4b-b44b-35768b5d4c7d";
    public static string SETTINGS_MUSIC = "779c28cb-d8d2-428f-bb76-8949eb593766";
    public static string SETTINGS_SOUNDFX = "0f489e01-b492-491c-806a-f8820ee14c3c";
    public static string SETTINGS_ON = "b42f2d3b-c0cd-4a99-90a6-bd0a480338f4";
    public static string SETTINGS_OFF = "a296ffde-59cf-4b6e-a92b-54b8c145c68f";
    public static string SETTINGS_COMMENTATOR = "93d37147-9393-4034-8b43-1677e0e4448a";
    public static string SETTINGS_BACK = "1c0ce555-3c2c-443f-b3ec-2fda17ddfb8d";

    /// <summary>
    /// Scoreboard entries. SCOREBOARD_PAR holds the same string as HOLE_PREVIEW_PAR, so both
    /// resolve to one entry.
    /// </summary>
    public static string SCOREBOARD_SINGLE_PLAYER = "4bbec188-b8ea-41af-a36a-78ad28b67bbd";
    public static string SCOREBOARD_TITLE = "d685915b-09b9-49a0-8434-a2f1045aceb5";
    public static string SCOREBOARD_PAR = "def22f79-6b8e-44f1-b1f6-8cb675cbad80";
    public static string SCOREBOARD_HOLE = "2d8c4ccf-5156-4221-8eae-60ec5359cf8b";
    public static string SCOREBOARD_TOTAL = "91c8e605-f449-4637-9208-95551f37085c";

    /// <summary>
    /// In-game menu entries, kept apart from the main-menu ones even where the names match.
    /// </summary>
    public static string IN_GAME_MENU_CONTINUE = "c1c5ea7e-dc52-412c-a6cd-98eab13709c9";
    public static string IN_GAME_MENU_NEW_GAME = "88475318-f5aa-4025-bb41-1f3b5326564c";
    public static string IN_GAME_MENU_SETTINGS = "6c822f38-f3a9-4bf9-8495-39d910905de3";
    public static string IN_GAME_MENU_HELP = "f0770037-fb75-482e-9f10-016bb94491e2";
    public static string IN_GAME_MENU_QUIT = "3c5cf4cb-52f6-4b9a-82da-e4388851d54e";

    /// <summary>
    /// Game over dialog entries.
    /// </summary>
    public static string GAME_OVER_DIALOG_PLAY_AGAIN = "43f29df7-9951-41f9-aeba-abbe1553c106";
    public static string GAME_OVER_DIALOG_MESSAGE = "d496ddd5-fea1-45a7-90e0-99baa62135db";
    public static string GAME_OVER_DIALOG_NEXT_LEVEL = "68c5e864-0eb3-48f5-967e-7835aff1f040";
    public static string GAME_OVER_DIALOG_QUIT = "a5e933e8-6aaf-43e7-a734-8e346f90ed1a";

    /// <summary>
    /// Hole preview entries; the par value is shared with the scoreboard.
    /// </summary>
    public static string HOLE_PREVIEW_HOLE_NUMBER = "5ac00d9f-3d08-4d23-8468-5b5820e95fe5";
    public static string HOLE_PREVIEW_PAR = "def22f79-6b8e-44f1-b1f6-8cb675cbad80";

    /// <summary>
    /// Level selection entries, numbered one to four.
    /// </summary>
    public static string SELECT_LEVEL_TITLE = "225e5e01-5082-44c3-9a79-bc600c39a13a";
    public static string SELECT_LEVEL_LEVEL_1 = "fb8973bf-0d18-4547-8f40-92fe848f2406";
    public static string SELECT_LEVEL_LEVEL_2 = "389fd6f6-e9f3-4490-a22f-21d5b6c45714";
    public static string SELECT_LEVEL_LEVEL_3 = "6a0bbb6e-cedd-450f-b4be-a8ae8b4e3674";
    public static string SELECT_LEVEL_LEVEL_4 = "5d7041c1-c627-4a0f-a49d-21dad3ac8e3d";


    /// <summary>
    /// Achievement dialog text.
    /// </summary>
    public static string ACHIEVEMENT_DIALOG_TEXT = "36a47827-b0ce-4462-b29e-541037cf5842";

}
