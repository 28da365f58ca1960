

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class MenuTests
{
    [Fact]
    public void StartShowsTheMainMenu()
    {
        var game = new Session();
        Assert.True(game.Shows("NEW GAME"), game.Screen() + string.Join("\n", UnityEngine.Engine.Errors));
        foreach (string icon in new[] { "menu_instructions", "menu_more_games", "menu_highscores", "menu_settings" })
            Assert.True(game.Shows(icon), icon);
        Assert.True(game.Shows("logo") && game.Shows("v1.4.1"), game.Screen() + string.Join("\n", UnityEngine.Engine.Errors));
        Assert.Contains("Analytics screen \"minigolf - mainmenu_ios\"", game.Out.ToString());
        game.NoErrors();
    }
}
