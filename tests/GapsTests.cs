using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's own gaps found by following its jobs, seen through the scenes.
public class GapsTests : TestBase
{
    [Fact]
    public void Settings_ChosenLanguageIsHighlightedGrowsChangesTextsAndFontsAndHolds()
    {
        Host.PrefsPath = TempPrefs();
        try
        {
            Restart();
            Do("key Space", "wait 0.5", "click SettingsButton", "wait 0.5");
            Assert.Contains("large: English", Show());

            Do("click French", "wait 1.5");
            string settings = Show();
            Assert.Contains("TutorialText: Ignorer le tutoriel", settings);
            Assert.Contains("large: French", settings);
            Assert.Equal((Color)new Color32(248, 175, 42, 255), Find("French").GetComponent<Text>().color);
            Assert.True(Find("French").GetComponent<Outline>().enabled);
            Assert.False(Find("English").GetComponent<Outline>().enabled);

            Do("click Arabic", "wait 1.5");
            Assert.Contains("fonts: WorldBold  WorldRegular", Show());

            Restart();
            Do("key Space", "wait 0.5", "click SettingsButton", "wait 0.5");
            Assert.Contains("large: Arabic", Show());
            Assert.Equal("Arabic", PlayerPrefs.GetString("SelectedLanguage"));
        }
        finally
        {
            File.Delete(Host.PrefsPath);
        }
    }

    [Fact]
    public void Deaths_TheStageWithMostDeathsIsTheHardest()
    {
        Game game = Play();
        game.KillPlayer();
        Do("wait 3");
        game.currentLevel = 2;
        game.KillPlayer();
        Do("wait 3");
        game.KillPlayer();
        Do("wait 3");
        Assert.Equal(2, PlayerPrefs.GetInt("StageHighestDeath"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighestDeathFigure"));
    }

    [Fact]
    public void EndScreens_ShowAnEndMessage()
    {
        Game game = Play();
        game.numberOfFilledTiles = 160;
        DrawBlock();
        Assert.Matches("\nWinMessage: [^\n]+\n", Show());
    }
}
