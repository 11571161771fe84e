/*
 * Follows the menu scenes from launch: Home's texts, fonts and music, the start counter and ad
 * frequency, the quit popup, tilt parallax, MainMenu navigation and its popups, the mute and
 * tutorial settings, outgoing links, the FPS label and the prefs reset. Every test begins on Home,
 * loaded by TestBase's constructor, and ToMainMenu is the shared step that leaves it. Tests that
 * change the culture or the prefs path restore them in finally blocks, so later tests start from
 * the same state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the menu scenes (Home, MainMenu, Settings, MoreGames, MoreInfo), followed from the start.
public class HomeTests : TestBase
{
    /// <summary>
    /// ToMainMenu asserts the scene change, so a failure points at this step and not at a later
    /// check.
    /// </summary>
    private void ToMainMenu()
    {
        Do("key Space", "wait 0.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Launch_WritesEnglishTextsAndFontsAndPlaysMenuMusicOnce()
    {
        // Both cultures are saved so the finally block can restore them for the tests that run
        // later.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo uiCulture = CultureInfo.CurrentUICulture;
        try
        {
            // Both culture properties are set, because the language could be read from either.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
            Restart();
            Do("wait 0.5");
            string home = Show();
            Assert.Contains("== Home ==", home);
            Assert.Contains("TagLine: Reclaim The Grid", home);
            Assert.Contains("music: MenuMusic", home);
            // English text uses the Latin bold font.
            Assert.Equal("LatinBold", Find("TagLine").GetComponent<Text>().font.name);
            ToMainMenu();
            Do("click SettingsButton", "wait 0.2", "click BackButton", "wait 0.2");
            // Returning to MainMenu must leave exactly one AudioManager and one BackButtonManager;
            // Assert.Single fails on zero objects as well as on two.
            Assert.Single(Host.SceneObjects, go => go.name == "AudioManager");
            Assert.Single(Host.SceneObjects, go => go.name == "BackButtonManager");

            // The system's language when the game has it, with its font choice.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            // No menu step follows, because Home alone must already show French, and the choice is
            // written to SelectedLanguage.
            Restart();
            Assert.Contains("TagLine: Récupérer la grille", Show());
            Assert.Equal("French", PlayerPrefs.GetString("SelectedLanguage"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
        }
    }

    [Fact]
    public void Launch_CountsStartsAndSetsAdFrequency()
    {
        // A new prefs file makes StartUps count from the first launch.
        Host.PrefsPath = TempPrefs();
        try
        {
            // Holds the expected AdFrequency for starts 1 to 9: 4 for the first four, 3 for starts
            // five to seven, then 2.
            int[] expected = { 4, 4, 4, 4, 3, 3, 3, 2, 2 };
            for (int start = 1; start <= expected.Length; start++)
            {
                // Each Restart is one launch; for example the fifth start reads expected[4], which
                // is 3.
                Restart();
                Assert.Equal(start, PlayerPrefs.GetInt("StartUps"));
                Assert.Equal(expected[start - 1], PlayerPrefs.GetInt("AdFrequency"));
            }
        }
        finally
        {
            File.Delete(Host.PrefsPath);
        }
    }

    [Fact]
    public void Home_EscapeTogglesQuitPopup_CancelHidesIt_QuitEnds()
    {
        Do("key Escape");
        // The \\n matches a literal backslash-n in the text as Show prints it.
        Assert.Contains("QuitText: Please Don't Go.\\nWe'll Miss You!", Show());
        Do("click CancelButton");
        Assert.DoesNotContain("QuitText", Show());
        // A second Escape toggles the popup shut again.
        Do("key Escape", "key Escape");
        Assert.DoesNotContain("QuitText", Show());
        Do("key Escape", "click QuitButton");
        // QuitButton only sets Host.QuitRequested, so the test process keeps running.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Home_NextButtonAndSpaceReachMainMenu()
    {
        Do("wait 0.1", "click NextButton");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // A fresh Home lets the Space route be checked apart from the button route.
        Restart();
        ToMainMenu();
        Assert.Contains("NewGameText: New Game", Show());
    }

    [Fact]
    public void Home_TiltMovesTheLayersWithinTheScreen()
    {
        Camera camera = Camera.main;
        // These world x values are the two limits the layers may reach, taken at 10% and 97% of
        // the screen width, and only x is used.
        float left = camera.ScreenToWorldPoint(new Vector2(Screen.width * 0.1f, Screen.height * -0.1f)).x;
        float right = camera.ScreenToWorldPoint(new Vector2(Screen.width * 0.97f, Screen.height * -0.1f)).x;
        Do("tilt 0.5", "wait 0.2");
        // At half tilt the front layer moves right while the background moves the other way.
        Assert.InRange(Find("BlueAndRed").transform.position.x, 0.4f, 0.8f);
        Assert.InRange(Find("BlocksBackground").transform.position.x, -0.3f, -0.1f);
        // After a full tilt and 3 seconds the layers rest at the limits, compared to 3 decimal
        // places.
        Do("tilt 1", "wait 3");
        Assert.Equal(right, Find("BlueAndRed").transform.position.x, 3);
        Assert.Equal(right, Find("GreenAndYellow").transform.position.x, 3);
        Assert.Equal(left, Find("BlocksBackground").transform.position.x, 3);
        // Reversing the tilt swaps the sides: the front layer goes to the left limit and the
        // background to the right.
        Do("tilt -1", "wait 3");
        Assert.Equal(left, Find("BlueAndRed").transform.position.x, 3);
        Assert.Equal(right, Find("BlocksBackground").transform.position.x, 3);
    }

    [Fact]
    public void MainMenu_EachButtonReachesItsScreen_BackAndEscapeReturn()
    {
        ToMainMenu();
        // Each scene's button is named after it with a Button suffix.
        foreach (string scene in new[] { "Settings", "MoreGames", "MoreInfo" })
        {
            Do("click " + scene + "Button", "wait 0.1");
            Assert.Equal(scene, Application.loadedLevelName);
            Do("click BackButton", "wait 0.1");
            Assert.Contains("== MainMenu ==", Show());
            // Escape must also return, and must not leave the exit popup open on arrival.
            Do("click " + scene + "Button", "wait 0.1", "key Escape", "wait 0.1");
            string menu = Show();
            Assert.Contains("== MainMenu ==", menu);
            Assert.Contains("NewGameButton", menu);
            Assert.DoesNotContain("ExitText", menu);
        }
        // SkipInstructions is not set in this test, so a new game opens Instructions.
        Do("click NewGameButton");
        Assert.Equal("Instructions", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenu_SpaceContinuesAtLevelOneForAnUnpaidPlayer()
    {
        ToMainMenu();
        // The [x] mark shows the Continue button as greyed for an unpaid player.
        Assert.Contains("ContinueButton[x]", Show());
        // Even with a starting level of 7, an unpaid player must continue at level 1.
        Find("InstantiateTag").GetComponent<InstantiateTag>().startingLevel = 7;
        Do("key Space", "wait 0.2");
        Assert.Equal("InGame", Application.loadedLevelName);
        Assert.Equal(1, Find("GameController").GetComponent<Game>().currentLevel);
    }

    [Fact]
    public void MainMenu_EscapeOpensExitPopupOverEitherCanvas_ChangeMenuSwitches()
    {
        ToMainMenu();
        Do("key Escape", "wait 0.1");
        string popup = Show();
        Assert.Contains("ExitText: Please Don't Go.", popup);
        Assert.DoesNotContain("NewGameButton", popup);
        Do("key Escape");
        Assert.Contains("NewGameButton", Show());
        Assert.DoesNotContain("ExitText", Show());

        // The Extras canvas replaces the menu buttons, yet HomeMenuSelect still reads MenuCanvas.
        Do("click ExtrasButton", "wait 0.1");
        string extras = Show();
        Assert.Contains("WatchAdText: Keep the game Free", extras);
        Assert.DoesNotContain("NewGameButton", extras);
        Assert.Equal("MenuCanvas", PlayerPrefs.GetString("HomeMenuSelect"));
        // Escape over Extras and then Cancel must return to the Extras canvas, not to the menu.
        Do("key Escape", "click Cancel");
        Assert.Contains("WatchAdButton", Show());
        Assert.DoesNotContain("ExitText", Show());
        Do("click MenuButton");
        Assert.Contains("NewGameButton", Show());

        Do("key Escape", "click QuitButton");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Settings_SkipTutorialAndMuteToggleAndHoldOnNextStart()
    {
        Host.PrefsPath = TempPrefs();
        try
        {
            Restart();
            ToMainMenu();
            Do("click SettingsButton", "wait 0.2");
            string settings = Show();
            // The text in angle brackets is the state Show prints for each button.
            Assert.Contains("TutorialButton<PlayTutorial>", settings);
            Assert.Contains("MuteButton<Unmuted>", settings);
            Assert.Contains("MuteText: Mute Audio", settings);
            Do("click TutorialButton", "click MuteButton");
            settings = Show();
            Assert.Contains("TutorialButton<SkipTutorial>", settings);
            Assert.Contains("MuteButton<Muted>", settings);
            // Muting pauses the menu music instead of removing it.
            Assert.Contains("music: MenuMusic (paused)", settings);
            // Two more clicks leave the game muted, and the Mute pref stays 1.
            Do("click MuteButton", "click MuteButton");
            Assert.Equal(1, PlayerPrefs.GetInt("Mute"));

            Restart();
            // After a restart, audio is paused straight from the saved pref, before any menu is
            // opened.
            Assert.True(AudioListener.pause);
            ToMainMenu();
            Assert.Contains("MuteButton<Muted>", Show());
            // Because skipping the tutorial was saved, a new game goes straight to InGame.
            Do("click NewGameButton");
            Assert.Equal("InGame", Application.loadedLevelName);
        }
        finally
        {
            File.Delete(Host.PrefsPath);
        }
    }

    [Fact]
    public void MainMenu_MuteSymbolPrefAndSound()
    {
        ToMainMenu();
        Do("click MuteButton");
        Assert.Contains("MuteButton<Muted>", Show());
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        // The mute button on MainMenu pauses AudioListener globally, just as Settings does.
        Assert.True(AudioListener.pause);
        Do("click MuteButton");
        Assert.Contains("MuteButton<Unmuted>", Show());
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void MoreInfoAndMoreGames_ShowTheirTextsAndOpenLinks()
    {
        ToMainMenu();
        Do("click MoreInfoButton", "wait 0.2");
        string info = Show();
        Assert.Contains("MoreInfoText: Creating fun since 2001", info);
        Assert.Contains("EmailText: Email us", info);
        Assert.Contains("SmallPrintText: © 2016 TelnoNor Ltd. All rights reserved", info);
        Do("click EmailButton", "click WebsiteButton");
        // Clicking the buttons writes the links to Output, where the test reads them.
        Assert.Contains("mailto:info@telnonor.example?subject=Rack%20Up&body=", Output);
        Assert.Contains("http://www.telnonor.example/digital-marketing/", Output);
        Do("click BackButton", "click MoreGamesButton", "wait 0.2");
        Assert.Contains("MoreGamesText: Try Some Of Our Other Games", Show());
        // The Extras canvas has its own email and Twitter buttons, with different targets.
        Do("click BackButton", "click ExtrasButton", "click EmailButton", "click TwitterButton");
        Assert.Contains("mailto:info@studio.example?subject=Rebel%20Robots&body=", Output);
        Assert.Contains("http://twitter.com/examplestudio", Output);
    }

    [Fact]
    public void EveryScreen_FpsLabel_F9DeletesSavedData_NarrowScreenWidensCamera()
    {
        Do("wait 0.1");
        Assert.Contains("fps)", Show());
        ToMainMenu();
        Assert.Contains("fps)", Show());
        Do("click SettingsButton", "wait 0.1");
        Assert.Contains("fps)", Show());
        // The TagLine key exists at this point, so its removal shows that F9 cleared the saved
        // data.
        Assert.True(PlayerPrefs.HasKey("TagLine"));
        Do("key F9");
        Assert.False(PlayerPrefs.HasKey("TagLine"));
        // The default camera size is 5.
        Assert.Equal(5f, Camera.main.orthographicSize, 3);

        Host.Reset();
        // A 1080x2400 portrait screen is narrower than the default, so the engine is reset and the
        // scenes are registered again before loading.
        Screen.SetResolution(1080, 2400, true);
        Scenes.Register();
        Host.LoadScene("Home");
        Do("wait 0.1");
        // On this narrow screen the camera widens by a quarter: 5 × 1.25 = 6.25.
        Assert.Equal(5f * 1.25f, Camera.main.orthographicSize, 3);
    }
}
