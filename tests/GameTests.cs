/*
 * Drives the game through TestBase's Play, Do and Show, then checks both the printed screen and
 * live objects: the board grid, the status lines, the popups and the sounds heard. Board cuts the
 * board rows out of a print and Count tallies one character over those rows only. Sounds takes the
 * tail from the last "sounds:" so that names can be matched with a space on each side. Each test
 * calls Play, after any setup such as a screen resolution, and then steps time with "wait"
 * commands between keys, swipes, taps and clicks. Several tests set fields such as the level, the
 * lives or the filled-tile count directly, so that an end state is reached in a few steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the InGame and Instructions scenes, reached as the player reaches them: Home, Space, new game.
public class GameTests : TestBase
{
    // The board's rows in the print, top row first.
    private static string[] Board(string screen)
    {
        // Skips to the line starting "sprites", drops that header, then takes rows up to the first
        // "gui:" or "music:" line. With no "sprites" line the result is empty, so the board
        // assertions fail rather than read status text.
        return screen.Split('\n').SkipWhile(l => !l.StartsWith("sprites")).Skip(1)
            .TakeWhile(l => !l.StartsWith("gui:") && !l.StartsWith("music:")).ToArray();
    }

    private static int Count(string screen, char c)
    {
        // Only board rows are searched, so letters in the status lines, such as the L of "Level:",
        // are not counted.
        return Board(screen).Sum(row => row.Count(x => x == c));
    }

    private static Transform[] Children(Transform parent)
    {
        // The array is taken when the method is called, so moving power-ups later does not change
        // an array already taken, and Assert.Empty checks the child count at that moment.
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    }

    private static string Sounds(string screen)
    {
        // Trims trailing whitespace and appends one space, so " Win " still matches when Win is
        // the last entry. A print with no "sounds:" makes LastIndexOf return -1, and Substring
        // then throws.
        return screen.Substring(screen.LastIndexOf("sounds:")).TrimEnd() + " ";
    }

    // Puts an enemy where the player is, as if it ran into the player.
    private void Touch(string enemy)
    {
        // World positions are copied, so the two overlap whatever their parents; the short wait
        // lets the game react before the caller checks.
        GameObject.Find(enemy).transform.position = Player.transform.position;
        Do("wait 0.05");
    }

    [Fact]
    public void NewGame_ShowsTheBoardAndRunsAMinute()
    {
        Play();
        string screen = Show();
        Assert.Contains("== InGame ==", screen);
        Assert.Contains("\nLevel: 1\n", screen);
        Assert.Contains("\nLives: 3\n", screen);
        Assert.Contains("\nStatus: 0/80 %\n", screen);
        string[] rows = Board(screen);
        // Twenty rows of fourteen: a wall border, the player '@' on the bottom-left corner and an
        // empty interior of 12 by 18 tiles.
        Assert.Equal(20, rows.Length);
        Assert.All(rows, row => Assert.Equal(14, row.Length));
        Assert.Equal("##############", rows[0]);
        Assert.Equal("@#############", rows[19]);
        Assert.All(rows.Skip(1).Take(18), row => Assert.True(row[0] == '#' && row[13] == '#' && !row.Substring(1, 12).Contains('#')));
        // The tile fetched at (3, 5) must report the same pair as its Index.
        Assert.Equal(new Vector2(3, 5), Get<Game>("GameController").tileManager.GetTileAt(3, 5).Index);
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // A touch that begins at the screen centre and ends 300 pixels to the right counts as a
        // right swipe; within 0.3 s the player must be past x = 0.64, one tile's width.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = centre });
        Do("wait 0.02");
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = centre + new Vector2(300, 0) });
        Do("wait 0.3");
        Assert.True(Player.transform.position.x > 0.64f);
        // A minute with no further input must neither leave the scene nor log an exception.
        Do("wait 60");
        Assert.Equal("InGame", Application.loadedLevelName);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void WideScreen_MovesTheCameraAndHidesTheLogo()
    {
        Screen.SetResolution(1920, 1080, false);
        Play();
        Assert.Null(GameObject.Find("Logo"));
        // At 1920 by 1080 there is no Logo and the camera's y is 7.68 (12 × 0.64), checked to two
        // decimal places; the board keeps its 20 rows.
        Assert.Equal(7.68f, Camera.main.transform.position.y, 2);
        Assert.Equal(20, Board(Show()).Length);
    }

    [Fact]
    public void ShockWave_TakesTheTapPoint()
    {
        Play();
        Do("tap 200 300", "wait 0.1");
        Material material = Camera.main.GetComponent<ShockWaveEffect>().material;
        // The tap's screen point reaches the material as _Center, with zeros in z and w; 0.1 s
        // later _Bollocks must lie between 0.05 and 0.2.
        Assert.Equal(new Vector4(200, 300, 0, 0), material.GetVector("_Center"));
        Assert.InRange(material.GetFloat("_Bollocks"), 0.05f, 0.2f);
    }

    [Fact]
    public void DrawAndFill_CrossesTilesThenFillsTheEnemyFreeSide()
    {
        Game game = Play();
        // Right, then up, takes the player off the wall into the danger zone and leaves two '+'
        // trail tiles.
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.4");
        Assert.Equal(PlayerBehaviour.AreaType.dangerZone, Player.currentlyIn);
        Assert.Equal(2, Count(Show(), '+'));
        // The left swipe takes the player back to the wall: the trail is gone and rows 15 to 18
        // are wall up to column 4, beside the left wall.
        Do("swipe left", "wait 1");
        string[] rows = Board(Show());
        Assert.Equal(0, Count(Show(), '+'));
        Assert.Equal(new[] { "@####", "#####", "#####", "#####" }, rows.Skip(15).Take(4).Select(r => r.Substring(0, 5)));
        Assert.Equal(16, game.NumberOfFilledTiles);
        // Score is 16 × (1 + 16/280 × 2) = 16 × 1.114 ≈ 17.83, truncated to 17. The status is 16
        // of the 216 interior tiles, 7.4 %, shown as 7.
        Assert.Equal((int)(16 * (1 + 16f / 280 * 2)), game.Score);
        Assert.Contains("\nStatus: 7/80 %\n", Show());
        Assert.Contains("\nScore: " + game.Score + "\n", Show());
    }

    [Fact]
    public void Win_OpensTheSuccessPopupAndNextStageStartsTheNextLevel()
    {
        Game game = Play();
        // The level and the filled count are set directly, so a single DrawBlock wins level 5.
        game.currentLevel = 5;
        game.numberOfFilledTiles = 160;
        DrawBlock();
        string success = Show();
        Assert.Contains(" Win ", Sounds(success));
        Assert.Contains("\nSuccessTitle: Complete\n", success);
        // Level 5 shows the checkpoint text, and Number reads 5, not 6.
        Assert.Contains("\nCheckpointText: CheckPoint Reached!\\nPremium Unlocks Checkpoints!\n", success);
        Assert.Contains("\nNumber: 5\n", success);
        Assert.DoesNotContain("\nNumber: 6\n", success);
        // Space closes the popup and starts level 6 with the status back at 0 and one K and one C
        // on the board. The background then takes colors[5], the sixth entry, for the sixth level.
        Do("key Space", "wait 1");
        string next = Show();
        Assert.DoesNotContain("SuccessTitle", next);
        Assert.Contains("\nLevel: 6\n", next);
        Assert.Contains("\nStatus: 0/80 %\n", next);
        Assert.Equal(1, Count(next, 'K'));
        Assert.Equal(1, Count(next, 'C'));
        Assert.Equal(game.colors[5], GameObject.Find("Background").GetComponent<SpriteRenderer>().color);
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void Enemies_BounceBreakCrawlAndSpawnInsideBlocks()
    {
        Game game = Play(6);
        DrawBlock();
        TileManager tiles = game.tileManager;
        float filled = game.NumberOfFilledTiles;
        Transform craig = GameObject.Find("Craig(Clone)").transform;
        Transform kristi = GameObject.Find("Kristi(Clone)").transform;
        GameObject bevan = GameObject.Find("EnemyManager").transform.GetComponentsInChildren<BevanBehaviour>(true)[0].gameObject;
        Assert.False(bevan.activeSelf);
        bool broken = false;
        // Sixty steps of 0.25 s cover 15 s. At each step both bouncing enemies must stay inside
        // the interior: x from 0.3 to 8.02 (12 × 0.64 + 0.34) and y from 0.3 to 11.86 (18 × 0.64 +
        // 0.34).
        for (int i = 0; i < 60; i++)
        {
            Do("wait 0.25");
            foreach (Transform enemy in new[] { craig, kristi })
            {
                Assert.InRange(enemy.position.x, 0.3f, 12 * 0.64f + 0.34f);
                Assert.InRange(enemy.position.y, 0.3f, 18 * 0.64f + 0.34f);
            }
            // A drop in the filled count at any step shows that an enemy broke a filled tile.
            broken |= game.NumberOfFilledTiles < filled;
            // From the 29th step, 7.25 s in, Bevan must be active and within 0.7 of some tile that
            // is not empty, so it keeps to the filled area.
            if (i >= 28)
            {
                Assert.True(bevan.activeSelf);
                Vector2 at = bevan.transform.position;
                Assert.True(tiles.tiles.Cast<TileBehaviour>().Any(t => t.currentState != TileBehaviour.FilledState.empty
                    && Mathf.Abs(at.x - t.transform.position.x) <= 0.7f && Mathf.Abs(at.y - t.transform.position.y) <= 0.7f), "Bevan off the walls at " + at.x / 0.64f + ", " + at.y / 0.64f + " t=" + Time.time);
            }
        }
        Assert.True(broken);

        CarenBehaviour caren = GameObject.Find("Caren(Clone)").GetComponent<CarenBehaviour>();
        Assert.Equal(CarenBehaviour.CarenState.waiting, caren.currentState);
        // Caren keeps waiting until the filled count is pushed to 70; within half a second she
        // must then have spawned on a filled tile.
        DrawBlock();
        game.numberOfFilledTiles = 70;
        Do("wait 0.5");
        Assert.Equal(CarenBehaviour.CarenState.spawned, caren.currentState);
        Assert.Equal(TileBehaviour.FilledState.filled, tiles.GetTileAtPosition(caren.transform.position).currentState);
    }

    [Fact]
    public void Dying_LosesALifeRespawnsInvincibleThenFails()
    {
        Game game = Play();
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.6");
        Vector3 rest = Camera.main.transform.position;
        // Craig, dropped on tile (4, 1) while the player is out on its trail, must give at least
        // one 'x' within 0.1 s. By 0.3 s later a life is gone, the player is back at the origin
        // and the camera is off its resting place.
        GameObject.Find("Craig(Clone)").transform.position = game.tileManager.GetTilePositionAt(4, 1);
        Do("wait 0.1");
        Assert.True(Count(Show(), 'x') >= 1);
        Do("wait 0.3");
        string dead = Show();
        Assert.Contains("\nLives: 2\n", dead);
        Assert.Contains(" PlayerDeath ", Sounds(dead));
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.NotEqual(rest, Camera.main.transform.position);
        // A second, short shake started now must also be over by the check after the two-second
        // wait, when the camera is back at rest.
        Camera.main.GetComponent<CameraShake>().Shake(0.1f, 0.01f);

        // Blinking, and met by collision only for two seconds.
        Collider2D collider = GameObject.Find("Collider").GetComponent<Collider2D>();
        SpriteRenderer sprite = Player.GetComponent<SpriteRenderer>();
        // Right after respawn the collider is solid, not a trigger, and the sprite's shown state
        // flips within 0.1 s.
        Assert.False(collider.isTrigger);
        bool shown = sprite.enabled;
        Do("wait 0.1");
        Assert.NotEqual(shown, sprite.enabled);
        // Within those two seconds, touching Craig in the danger zone costs no life and leaves
        // Craig black.
        Do("key UpArrow");
        Player.currentlyIn = PlayerBehaviour.AreaType.dangerZone;
        Touch("Craig(Clone)");
        Assert.Equal(2, Player.lives);
        Assert.Equal(Color.black, GameObject.Find("Craig(Clone)").GetComponent<SpriteRenderer>().color);
        // Once the two seconds are over, the collider is a trigger again and the sprite stays
        // shown.
        Do("wait 2");
        Assert.True(collider.isTrigger);
        Assert.True(sprite.enabled);
        Assert.Equal(rest, Camera.main.transform.position);

        // The last life: the "Failed" popup and its stats wheel.
        game.currentLevel = 2;
        // With no lives left, one more touch in the danger zone ends the game on level 2. That is
        // also the best stage so far, so NEW BEST shows and the first page has no ScoreValue.
        Player.lives = 0;
        Do("key RightArrow", "wait 0.3");
        Assert.Equal(PlayerBehaviour.AreaType.dangerZone, Player.currentlyIn);
        Touch("Craig(Clone)");
        Do("wait 1");
        string failed = Show();
        Assert.Contains(" Lose ", Sounds(failed));
        Assert.Contains("\nStageValue: 2/40\n", failed);
        Assert.Contains("\nBestStageValue: 2/40\n", failed);
        Assert.Contains("\nNewBestText: NEW BEST!\n", failed);
        Assert.DoesNotContain("ScoreValue", failed);
        // Each right click turns the stats wheel one page: first the best score, then the end
        // message. Two left clicks come back to the stage page.
        Do("click StatsRightButton", "wait 0.5");
        Assert.Contains("\nBestScoreValue: 0\n", Show());
        Assert.DoesNotContain("StageValue", Show());
        Do("click StatsRightButton", "wait 0.5");
        Assert.Matches("\nEndMessage: [^\n]+\n", Show());
        Do("click StatsLeftButton", "wait 0.5", "click StatsLeftButton", "wait 0.5");
        Assert.Contains("\nStageValue: 2/40\n", Show());
    }

    [Fact]
    public void PowerUps_AppearAfterAFillActForTheirLengthAndGo()
    {
        Game game = Play();
        PowerUpManager manager = game.powerUpManager;
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.3");
        // Finds the first seed from 1 whose first Random.Range(0, 20) is 0, then seeds with it
        // again. The left-key fill below must then bring exactly one power-up, H, S, L or F, with
        // the PowerUpSpawn sound.
        int seed = 0;
        do
        {
            Random.InitState(++seed);
        }
        while (Random.Range(0, 20) != 0);
        Random.InitState(seed);
        Do("key LeftArrow", "wait 1");
        string spawned = Show();
        Assert.Contains(" PowerUpSpawn ", Sounds(spawned));
        Assert.Equal(1, "HSLF".Sum(c => Count(spawned, c)));

        // Picked up together: hunger, speed boost, slow down and freeze, for five seconds each.
        manager.SpawnHunger();
        manager.SpawnSpeedBoost();
        manager.SpawnSlowDown();
        manager.SpawnFreeze();
        // All four are moved onto the player and are picked up within 0.1 s, which leaves the
        // manager with no children.
        foreach (Transform powerUp in Children(manager.transform))
        {
            powerUp.position = Player.transform.position;
        }
        Do("wait 0.1");
        Assert.Empty(Children(manager.transform));
        CraigBehaviour craig = GameObject.Find("Craig(Clone)").GetComponent<CraigBehaviour>();
        Assert.True(game.Hunger);
        Assert.True(Player.speedBoostActive);
        // With freeze on, Craig stands still and shows white; the speed boost gives the player a
        // speed of 9.6.
        Assert.Equal(0f, craig.speed);
        Assert.Equal(Color.white, craig.GetComponent<SpriteRenderer>().color);
        Do("key RightArrow", "wait 0.4");
        Assert.Equal(9.6f, Player.CurrentSpeed);
        Assert.Equal(PlayerBehaviour.AreaType.dangerZone, Player.currentlyIn);
        // While hunger lasts, touching Craig in the danger zone eats him, and lives stay at 3.
        Touch("Craig(Clone)");
        string eat = Show();
        Assert.Contains(" EnemyEaten ", Sounds(eat));
        Assert.Equal(3, Player.lives);
        // Five seconds later all four effects are over and Craig is back to speed 10.
        Do("wait 5");
        Assert.False(game.Hunger);
        Assert.False(Player.speedBoostActive);
        Assert.Equal(10f, craig.speed);
        // A 1 s freeze started together with a slow down: at 2 s only the slow down holds (speed
        // 5), and by 5.5 s it has ended too (speed 10).
        game.enemyManager.frozenLength = 1f;
        game.StartSlowDown();
        game.StartFreeze();
        Do("wait 2");
        Assert.Equal(5f, craig.speed);
        Do("wait 3.5");
        Assert.Equal(10f, craig.speed);
        // A 5 s freeze, with a slow down started at 1 s: at 5.5 s the freeze is over and the slow
        // down gives 5; at 6.5 s the speed is back to 10.
        game.enemyManager.frozenLength = 5f;
        game.StartFreeze();
        Do("wait 1");
        game.StartSlowDown();
        Do("wait 4.5");
        Assert.Equal(5f, craig.speed);
        Do("wait 1");
        Assert.Equal(10f, craig.speed);

        // An enemy destroys one; left alone, one flashes out after its life time.
        manager.SpawnFreeze();
        // A freeze put on Craig is destroyed by him, with the PowerUpDestroyed sound.
        manager.transform.GetChild(0).position = craig.transform.position;
        Do("wait 0.1");
        Assert.Contains(" PowerUpDestroyed ", Sounds(Show()));
        Assert.Empty(Children(manager.transform));
        // Craig is stopped so that he cannot reach the lone slow down on the corner tile (12, 18).
        // It is still on the board at 8.3 s and gone by 9.3 s.
        craig.speed = 0;
        manager.SpawnSlowDown();
        Transform alone = manager.transform.GetChild(0);
        alone.position = game.tileManager.GetTilePositionAt(12, 18);
        Do("wait 8.3");
        Assert.Equal(1, Count(Show(), 'L'));
        Do("wait 1");
        Assert.Equal(0, Count(Show(), 'L'));
    }

    [Fact]
    public void Pause_ResumesRestartsAndLeavesForTheMainMenu()
    {
        Play();
        // The pause button sets timeScale to 0, so a one-second wait leaves the player where it
        // was. Resume sets timeScale back to 1 and movement goes on.
        Do("key RightArrow", "wait 0.3", "click PauseButton", "wait 0.5");
        Assert.Contains("\nPauseTitle: Paused\n", Show());
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = Player.transform.position;
        Do("wait 1");
        Assert.Equal(at, Player.transform.position);
        Do("click ResumeButton", "wait 0.6");
        Assert.DoesNotContain("PauseTitle", Show());
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(at, Player.transform.position);

        // Escape opens the same pause menu. Restart reloads InGame with the player back on the
        // bottom-left corner and time running.
        Do("key Escape", "wait 0.5");
        Assert.Contains("\nPauseTitle: Paused\n", Show());
        Do("click PauseRestartButton", "wait 0.5");
        string restarted = Show();
        Assert.Contains("== InGame ==", restarted);
        Assert.DoesNotContain("PauseTitle", restarted);
        Assert.Equal('@', Board(restarted)[19][0]);
        Assert.Equal(1f, Time.timeScale);

        // Leaving for the main menu also sets timeScale to 1 and plays the menu music; a new game
        // brings back the in-game music.
        Do("key Escape", "wait 0.5", "click PauseMainMenuButton", "wait 0.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("music: MenuMusic", Show());
        Do("click NewGameButton", "wait 0.5");
        Assert.Contains("music: InGameMusic", Show());
    }

    [Fact]
    public void FinalScreen_AfterLevel40ShowsStagesDeathsAndHardestStage()
    {
        Game game = Play();
        // At level 40, one death and then a win give the final screen instead of the success
        // popup: 1 stage played, 1 death, hardest stage 40, with the Firework sound.
        game.currentLevel = 40;
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.3");
        Touch("Craig(Clone)");
        game.numberOfFilledTiles = 170;
        DrawBlock();
        string final = Show();
        Assert.Contains("\nGameComplete: GAME COMPLETE!\n", final);
        Assert.Contains("\nStagesPlayed: 1\n", final);
        Assert.Contains("\nTotalDeaths: 1\n", final);
        Assert.Contains("\nHardestStage: 40\n", final);
        Assert.DoesNotContain("SuccessTitle", final);
        Assert.Contains(" Firework ", Sounds(final));
    }

    [Fact]
    public void Tutorial_IntroSwipesPopupsAndTheEndOfTheTutorial()
    {
        // Play(1, true) opens Instructions. The intro keeps time running at 3 s; by 6 s time has
        // stopped and IntroMovieWatched is stored as 1.
        Play(1, true);
        Assert.Equal("Instructions", Application.loadedLevelName);
        Do("wait 3");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("IntroMovieWatched"));
        Assert.Contains("\nInstructions1: Swipe Right\n", Show());
        Vector3 start = Player.transform.position;
        // Swipes other than the one asked for change neither the prompt nor the player's position,
        // and pausing then resuming keeps the same step.
        Do("swipe left", "swipe up", "wait 1");
        Assert.Contains("\nInstructions1: Swipe Right\n", Show());
        Assert.Equal(start, Player.transform.position);
        Do("click PauseButton", "wait 0.5");
        Assert.Contains("\nPauseTitle: Paused\n", Show());
        Do("click ResumeButton", "wait 0.6");
        Assert.DoesNotContain("PauseTitle", Show());
        // Right, up and left in turn each move the prompt on. After left the Enemies popup opens,
        // and NextInstructionButton shows Power Ups and then closes the popup, with time running
        // and Craig at speed 10.
        Do("swipe right", "wait 1");
        Assert.Contains("\nInstructions1: Swipe Up\n", Show());
        Do("swipe up", "wait 1");
        Assert.Contains("\nInstructions1: Swipe Left\n", Show());
        Do("swipe left", "wait 1");
        string popup = Show();
        Assert.Contains("\nInstructionsPopupTitle: Enemies\n", popup);
        Assert.Contains("\nRedEnemy: Bouncer\n", popup);
        Do("click NextInstructionButton");
        Assert.Contains("\nInstructionsPopupTitle: Power Ups\n", Show());
        Assert.Contains("\nLightningFast: LIGHTNING FAST\n", Show());
        Do("click NextInstructionButton", "wait 0.5");
        Assert.DoesNotContain("InstructionsPopupTitle", Show());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(10f, GameObject.Find("Craig(Clone)").GetComponent<CraigBehaviour>().speed);

        // The player finishes the board (most of it claimed as a shortcut).
        Get<Game>("GameController").numberOfFilledTiles = 160;
        // Up, then right, completes the board and shows the replay offer. Replay returns to
        // Instructions with time stopped.
        Do("key UpArrow", "wait 0.3", "key RightArrow", "wait 2");
        Assert.Contains("\nReplayButtonText: Replay Tutorial\n", Show());
        Do("click ReplayButton", "wait 0.5");
        Assert.Equal("Instructions", Application.loadedLevelName);
        Assert.Equal(0f, Time.timeScale);
        // Escape followed by PlayButton leads to InGame and leaves SkipInstructions at 0.
        Do("key Escape", "click PlayButton", "wait 0.5");
        Assert.Equal("InGame", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("SkipInstructions"));
        // Back through the main menu, a new game followed by Escape leads to DontShowAgainButton,
        // which stores SkipInstructions as 1 and ends in InGame.
        Do("click PauseButton", "click PauseMainMenuButton", "wait 0.5", "click NewGameButton", "wait 0.5", "key Escape");
        Do("click DontShowAgainButton", "wait 0.5");
        Assert.Equal("InGame", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("SkipInstructions"));
    }
}
