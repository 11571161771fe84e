/*
 * Drives the outside-service flows through the game's own scripts: interstitials after a stage or
 * a game over, the watch-ad reward, the fallback from AdMob to Chartboost, the remove-ads purchase
 * and restore, sharing, and the more-games list. Win and Lose bring a level to its Success or
 * Failed popup; each test then clicks a popup button and checks the Output log, lives, prefs and
 * the loader overlay. A module initializer points http_proxy at a free local port, so more-games
 * downloads reach a server only when a test starts one there.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ChartboostSDK;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The outside services' flows (ads, store, share, more games), run through the game's own scripts.
public class ServicesTests : TestBase
{
    // The "more games" server's address for this test run: a free local port, so that without the
    // server started the game's requests are refused at once.
    private static string _serverUrl;

    // http_proxy is read once per process, at the first download: set it before any test runs.
    [ModuleInitializer]
    internal static void PointDownloadsAtTheTestServer()
    {
        // Port 0 lets the system choose a free port; stopping the listener at once leaves that
        // port closed, so requests to it are refused.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _serverUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // This sends the game's HTTP downloads through this address.
        Environment.SetEnvironmentVariable("http_proxy", _serverUrl);
    }

    // A store on which "Remove Ads" can be bought; only tests may install it.
    private class PaidStore : UM_InAppPurchaseManager
    {
        /// <summary>
        /// Once any purchase is made, _bought stays true for the life of this store.
        /// </summary>
        private bool _bought;

        public override void Purchase(string productId)
        {
            _bought = true;
            // A successful result is reported back through FinishPurchase, the same way the game
            // receives a real completed purchase.
            FinishPurchase(new UM_PurchaseResult { productId = productId, isSuccess = true });
        }

        public override bool IsProductPurchased(string productId)
        {
            // The product id is ignored, so after one purchase every product reads as bought.
            return _bought;
        }
    }

    private static bool LoaderShown
    {
        // GameObject.Find skips inactive objects, so this is true only while the loader is shown.
        get { return GameObject.Find("Loader") != null; }
    }

    // Most of the board counted as claimed and the enemies on the board sent to its far corner
    // (shortcuts), then a block closed: the "Success" popup.
    private void Win(Game game)
    {
        game.numberOfFilledTiles = 160;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.transform.position.x > 0))
        {
            enemy.transform.position = game.tileManager.GetTilePositionAt(12, 18);
        }
        DrawBlock();
        Assert.Contains("\nSuccessTitle: Complete\n", Show());
    }

    // The last life lost to level 1's enemy: the "Failed" popup.
    private void Lose()
    {
        // With no lives left, the next death is the last one.
        Player.lives = 0;
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.3");
        // Moving level 1's enemy onto the player forces that death.
        GameObject.Find("Craig(Clone)").transform.position = Player.transform.position;
        Do("wait 1");
        Assert.Contains("\nFailedTitle: Game Over\n", Show());
    }

    [Fact]
    public void NextStage_EveryAdFrequencyLevels_ShowsAnInterstitialThenTheNextLevelStarts()
    {
        // A first start gives an AdFrequency of 4, matching the table in the launch test.
        Assert.Equal(4, PlayerPrefs.GetInt("AdFrequency"));
        // Starting at 3, the first win leads to level 4 with no ad; the second, to level 5, shows
        // the interstitial.
        Game game = Play(3);
        Win(game);
        Do("click NextStageButton", "wait 0.5");
        Assert.Equal(4, game.currentLevel);
        Assert.DoesNotContain("Ad: AdMob", Output);
        Win(game);
        Do("click NextStageButton", "wait 0.5");
        Assert.Contains("Ad: AdMob interstitial ca-app-pub-0000000000000000/0000000003", Output);
        Assert.Equal(5, game.currentLevel);
        Assert.DoesNotContain("SuccessTitle", Show());
        Assert.False(LoaderShown);
    }

    [Fact]
    public void RestartAfterGameOver_ShowsAnInterstitialThenTheLevelReloads()
    {
        Play(1);
        Lose();
        Do("click FailedRestartButton", "wait 0.5");
        Assert.Contains("Ad: AdMob interstitial ca-app-pub-0000000000000000/0000000003", Output);
        Assert.DoesNotContain("FailedTitle", Show());
        // Reloading the level restores the default 3 lives.
        Assert.Equal(3, Player.lives);
        Assert.False(LoaderShown);
    }

    [Fact]
    public void WatchAdOnSuccess_AddsTwoLivesOnceAndGreysTheLifeline()
    {
        Win(Play(1));
        Do("click SuccessWatchAdButton", "wait 0.5");
        Assert.Contains("Ad: AdMob interstitial ca-app-pub-0000000000000000/0000000001", Output);
        // The reward adds two lives: 3 + 2 = 5.
        Assert.Equal(5, Player.lives);
        Assert.Contains("SuccessWatchAdButton[x]", Show());
        // Ten more seconds must leave 5 lives, so the reward is never granted twice.
        Do("wait 10");
        Assert.Equal(5, Player.lives);
        Assert.False(LoaderShown);
    }

    [Fact]
    public void WatchAdOnFailed_RestartsWithTwoExtraLives()
    {
        Play(1);
        Lose();
        Do("click FailedWatchAdButton", "wait 0.5");
        Assert.Contains("Ad: AdMob interstitial ca-app-pub-0000000000000000/0000000001", Output);
        Assert.DoesNotContain("FailedTitle", Show());
        Assert.Equal(5, Player.lives);
    }

    [Fact]
    public void NoAdMobAd_TheChartboostAdIsCachedAndShown()
    {
        // With no AdMob ad available, the Chartboost ad must be used instead.
        UM_AdManager.NoAdToShow = true;
        Play(1);
        Lose();
        Do("click FailedWatchAdButton", "wait 0.5");
        Assert.DoesNotContain("Ad: AdMob", Output);
        Assert.Contains("Ad: Chartboost interstitial at Game Over", Output);
        Assert.Equal(5, Player.lives);
    }

    [Fact]
    public void NoAdAtAll_AfterEightSecondsTheGameGoesOnWithoutReward()
    {
        UM_AdManager.NoAdToShow = true;
        Chartboost.NoAdToShow = true;
        Win(Play(1));
        // The loader must still be up at 7.8 seconds and gone after 0.4 more (8.2 seconds), with
        // no reward given.
        Do("click SuccessWatchAdButton", "wait 7.8");
        Assert.True(LoaderShown);
        Do("wait 0.4");
        Assert.False(LoaderShown);
        Do("wait 3");
        string screen = Show();
        Assert.Contains("\nSuccessTitle: Complete\n", screen);
        // Spaces on both sides and no [x] show that the button was not greyed.
        Assert.Contains("  SuccessWatchAdButton  ", screen);
        Assert.Equal(3, Player.lives);
        Assert.DoesNotContain("Ad: AdMob", Output);
        Assert.DoesNotContain("interstitial at Game Over", Output);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void Store_RemoveAdsAndRestoreRunToTheEndAndLeaveTheGameUnpaid()
    {
        Win(Play(5));
        // The default store never completes a purchase, so the button stays enabled and the
        // checkpoint stays locked.
        Do("click RemoveAdsTwoButton", "wait 0.2");
        string success = Show();
        Assert.Contains("\nCheckpointText: CheckPoint Reached!\\nPremium Unlocks Checkpoints!\n", success);
        Assert.Contains("  RemoveAdsTwoButton\n", success);
        Assert.False(LoaderShown);
        Assert.Equal("_LockedCheckpoint", Get<Image>("Block5").sprite.name);
        // The locked Block5 is absent from the list of shown buttons.
        Assert.DoesNotContain("Block5", success);

        Do("key Escape", "wait 0.5", "click RemoveAdsButton", "wait 0.2");
        string menu = Show();
        Assert.Contains("ContinueButton[x]  RemoveAdsButton  ", menu);
        Assert.False(LoaderShown);

        Do("click SettingsButton", "wait 0.5", "click RestorePurchasesButton", "wait 0.2");
        Assert.Contains("Store: purchase Remove Ads not completed", Output);
        Assert.Contains("Store: restore purchases found nothing", Output);
        Assert.DoesNotContain("Message:", Output);
        // PaidFor holds 42 only after a completed purchase, as the paid-store test shows.
        Assert.NotEqual(42, PlayerPrefs.GetInt("PaidFor"));
        Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint1Unlocked"));
    }

    [Fact]
    public void PaidStore_PurchaseUnlocksCheckpointsForContinueAndTheirBlocksAndGreysTheButtons()
    {
        // The store is initialised and installed as the singleton before Play, so the game's
        // scripts use it.
        PaidStore store = new GameObject("PaidStore").AddComponent<PaidStore>();
        store.Init();
        SA_Singleton<UM_InAppPurchaseManager>.Instance = store;
        // Winning level 9 unlocks two checkpoints; Blocks 5 and 10 belong to them, and
        // CurrentCheckpoint becomes 2.
        Win(Play(9));
        Do("click RemoveAdsTwoButton", "wait 0.2");
        Assert.Contains("RemoveAdsTwoButton[x]", Show());
        Assert.False(LoaderShown);
        Assert.Equal(42, PlayerPrefs.GetInt("PaidFor"));
        Assert.Equal(1, PlayerPrefs.GetInt("Checkpoint1Unlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Checkpoint2Unlocked"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCheckpoint"));
        Assert.Equal("_UnlockedCheckpoint", Get<Image>("Block10").sprite.name);

        // An unlocked checkpoint's block asks whether to go there.
        Do("click Block5");
        Assert.Contains("\nGoToCheckpointText: Do you want to go to this checkpoint?\n", Show());
        Do("click GoToCheckpointNoButton");
        Assert.DoesNotContain("GoToCheckpointText", Show());
        // Yes loads the checkpoint's level, 5.
        Do("click Block5", "click GoToCheckpointYesButton", "wait 0.5");
        Assert.Equal(5, Get<Game>("GameController").currentLevel);

        Do("key Escape", "key Escape", "wait 0.5");
        string menu = Show();
        Assert.Contains("  ContinueButton  ", menu);
        Assert.Contains("  RemoveAdsButton[x]  ", menu);
        // Continue starts at the current checkpoint's level, 10, not at the last one visited.
        Do("click ContinueButton", "wait 0.5");
        Assert.Equal(10, Get<Game>("GameController").currentLevel);

        // The tutorial has one level, whatever the starting level.
        Do("key Escape", "key Escape", "wait 0.5");
        // Tutorials are turned back on so that New Game opens Instructions.
        PlayerPrefs.SetInt("SkipInstructions", 0);
        Do("click NewGameButton", "wait 0.5");
        Assert.Equal("Instructions", Application.loadedLevelName);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void SharePopupYes_SharesAndTheNextGameHasTwoMoreLives()
    {
        Play(1);
        Lose();
        Do("click SharePopUpButton", "click ShareYesButton", "wait 0.5");
        Assert.Contains("Share: Rack Up: I reached level  1 to play visit: \\nhttp://link.example/share", Output);
        Assert.Contains(" (image 1x1)\n", Output);
        Assert.DoesNotContain("FailedTitle", Show());
        Assert.Equal(5, Player.lives);
        // AddMoreLives is used up: it is back to 0 once the extra lives are granted.
        Assert.Equal(0, PlayerPrefs.GetInt("AddMoreLives"));
    }

    [Fact]
    public async Task MoreGames_AButtonPerGameFromTheServer_ClickOpensItsLinkAndSendsItsEvent()
    {
        // The server listens on the proxy address, and await using stops it when the test ends.
        await using WebApplication server = MoreGamesServerApp.Start(_serverUrl);
        Do("key Space", "wait 0.5", "click MoreGamesButton", "wait 0.5");
        string screen = Show();
        Assert.Contains("\nGameName: BlockHopper\nGameName: StarSailor\nGameName: PuzzlePeaks\n", screen);
        Assert.Contains("  BlockHopper  StarSailor  PuzzlePeaks\n", screen);
        // The three buttons are placed 360 apart and centred on zero: -360, 0 and 360.
        Assert.Equal(new[] { -360f, 0f, 360f }, new[] { "BlockHopper", "StarSailor", "PuzzlePeaks" }
            .Select(name => GameObject.Find(name).transform.localPosition.x));
        Assert.Equal(32, Get<Image>("PuzzlePeaks").sprite.texture.width);
        Do("click StarSailor");
        // A click logs the analytics event before opening the link.
        Assert.Contains("Analytics: event Buttons / https://starsailor.example.org/ /  / -1\nOpenURL: https://starsailor.example.org/\n", Output);
    }

    [Fact]
    public void MoreGames_WithoutTheServer_ShowsNoGamesAndNothingFails()
    {
        // With nothing listening, the request is refused at once and only BackButton is shown.
        Do("key Space", "wait 0.5", "click MoreGamesButton", "wait 0.5");
        string screen = Show();
        Assert.Contains("\nMoreGamesText: Try Some Of Our Other Games\n", screen);
        Assert.Contains("\nbuttons: BackButton\n", screen);
        Do("click BackButton", "wait 0.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.DoesNotContain("Exception", Output);
    }
}
