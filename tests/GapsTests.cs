/*
 * Checks game behaviour through the scripted driver: the Settings language strip, death counting
 * per stage, and the message on the end screen. Each test sends input commands with Do, reads the
 * rendered screen text with Show, and checks PlayerPrefs or component state. The settings test
 * points prefs at a temporary file so that a chosen language survives Restart, and it deletes that
 * file afterwards.
 */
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
    public void Settings_SwipedLanguageGrows_ChosenOneChangesTextsFontsAndColourAndHolds()
    {
        // A fresh temporary prefs file means the chosen language persists across Restart but leaks
        // into no other test, and the finally block removes it.
        Host.PrefsPath = TempPrefs();
        try
        {
            // The constructor's load used a null prefs path, so Restart is needed to pick up the
            // temporary file.
            Restart();
            Do("key Space", "wait 0.5", "click SettingsButton", "wait 0.5");
            Assert.Contains("large: English", Show());

            // A swipe scrolls the strip: the name at the centre grows and is outlined.
            Do("swipe left", "wait 0.1");
            // Swiping left moves the next name, French, to the centre of the strip.
            Assert.Contains("large: French", Show());
            Assert.True(Find("French").GetComponent<Outline>().enabled);
            Assert.False(Find("English").GetComponent<Outline>().enabled);
            Do("swipe right", "wait 0.1");
            Assert.Contains("large: English", Show());

            // A click chooses a language: its texts and colour.
            Do("click French", "wait 1.5");
            string settings = Show();
            Assert.Contains("TutorialText: Ignorer le tutoriel", settings);
            // The cast is needed because Text.color is a float Color: the chosen language takes
            // the orange colour and the others keep the blue.
            Assert.Equal((Color)new Color32(248, 175, 42, 255), Find("French").GetComponent<Text>().color);
            Assert.Equal((Color)new Color32(51, 101, 171, 255), Find("English").GetComponent<Text>().color);

            Do("click Arabic", "wait 1.5");
            // Choosing Arabic switches both fonts to the World pair.
            Assert.Contains("fonts: WorldBold  WorldRegular", Show());

            // After this start, Arabic must still be shown as chosen, read back from the saved
            // prefs.
            Restart();
            Do("key Space", "wait 0.5", "click SettingsButton", "wait 0.5");
            Assert.Equal((Color)new Color32(248, 175, 42, 255), Find("Arabic").GetComponent<Text>().color);
            Assert.Equal("Arabic", PlayerPrefs.GetString("SelectedLanguage"));
        }
        finally
        {
            File.Delete(Host.PrefsPath);
        }
    }

    [Fact]
    public void Deaths_CountedOnceEachAndTheStageWithMostIsTheHardest()
    {
        Game game = Play();
        // Two kills in one frame (the infection and an enemy) are one death.
        game.KillPlayer();
        // This second kill lands in the same frame, so it must not add a death.
        game.KillPlayer();
        Do("wait 3", "key UpArrow");
        // The level is set directly, so the next two deaths count against stage 2.
        game.currentLevel = 2;
        game.KillPlayer();
        Do("wait 3", "key UpArrow");
        game.KillPlayer();
        Do("wait 3");
        // One death at stage 1 and two at stage 2 make 3 in total, and stage 2 holds the highest
        // figure, 2.
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerDeathsTotal"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageTotalDeaths1"));
        Assert.Equal(2, PlayerPrefs.GetInt("StageHighestDeath"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighestDeathFigure"));
    }

    [Fact]
    public void EndScreens_ShowAnEndMessage()
    {
        Game game = Play();
        // Counting 160 tiles as filled is a shortcut, so that closing one block ends the level.
        game.numberOfFilledTiles = 160;
        DrawBlock();
        // The regex requires a WinMessage line with at least one character.
        Assert.Matches("\nWinMessage: [^\n]+\n", Show());
    }
}
