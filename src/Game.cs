/*
 * Runs one play session of a tile-filling game: it builds the per-level enemy counts, tracks
 * score, lives and fill percentage, and moves play through a before/during/after state cycle each
 * frame. Awake finds the scene objects, computes the fillable tile count and fills the level
 * table, then Start sets up music and sends an analytics screen hit. Update runs the counters and
 * state-specific input handling, and CalculatePercentage triggers WinGame once 80 percent is
 * filled. KillPlayer leads either to a respawn wait or to LoseGame, and StartNewLevel advances the
 * level and tells every manager to reset. Progress and statistics are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleAnalytics;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Per-level enemy counts, indexed by level number minus one; each entry holds the four keys
    /// written by FillLevelInfo.
    /// </summary>
    public Dictionary<string, int>[] levels;
    public int currentLevel = 1;

    /// <summary>
    /// Background and tile tint per level, indexed by currentLevel minus one in ChangeLevelColor,
    /// so it needs an entry for every level reached in the InGame scene.
    /// </summary>
    public Color[] colors;

    /// <summary>
    /// before is the wait after a spawn or death until the player gives input, during is active
    /// play, and after follows a win or loss.
    /// </summary>
    public enum GameState {before, during, after};

    public GameObject loader;

    AudioManager audioManager;

    //For translations of in game text
    public TranslationsInGameScene translations;

    public EnemyManager enemyManager;
    public TileManager tileManager;
    public PlayerManager playerManager;
    public PowerUpManager powerUpManager;
    public LevelListGenerator levelList;

    private SpriteRenderer background;
    public Text statusText;
    public Text livesText;
    public Text scoreText;
    public Text stageText;

    public Text scoreTextParent;
    public Text livesTextParent;
    public Text statusTextParent;

    InstantiateTag instantiateTag;

    #region PowerUps
    /// <summary>
    /// Seconds the hunger power-up lasts; Update compares hungerTimer against it.
    /// </summary>
    public float hungerLength;
    private float hungerTimer;
    private bool hunger;
    #endregion

    /// <summary>
    /// Score shown on screen, which climbs toward score over several frames instead of jumping.
    /// </summary>
    private int currentScoreText;
    /// <summary>
    /// Percentage shown on screen, raised by one per CalculatePercentage call until it reaches
    /// percentComplete.
    /// </summary>
    private int currentPercentCompleteText;
    private int score;
    public bool gameWon;
    private bool playerKilled;
    private int deathCount;
    private int percentComplete;
    /// <summary>
    /// Count of fillable tiles, set once in Awake from the TileManager size; it is the denominator
    /// of the completion percentage.
    /// </summary>
    private float numberOfTiles;
    public float numberOfFilledTiles;
    private WatchAdForLives _watchAdForLives;
    public GameState currentState;
    private CameraShake _cameraShake;
    private GameScreen _gameScreen;

    #region Levels
    /// <summary>
    /// These dictionaries only seed the levels array; FillLevelInfo replaces each slot with a new
    /// dictionary.
    /// </summary>
    private Dictionary<string, int> instructionsLevel = new Dictionary<string, int>(4);
    private Dictionary<string, int> level1 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level2 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level3 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level4 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level5 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level6 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level7 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level8 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level9 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level10 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level11 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level12 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level13 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level14 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level15 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level16 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level17 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level18 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level19 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level20 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level21 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level22 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level23 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level24 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level25 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level26 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level27 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level28 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level29 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level30 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level31 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level32 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level33 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level34 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level35 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level36 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level37 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level38 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level39 = new Dictionary<string, int>(4);
    private Dictionary<string, int> level40 = new Dictionary<string, int>(4);
    #endregion

    public AudioManager AudioManager
    {
        get { return audioManager; }
        set { audioManager = value; }
    }
    public int PercentComplete
    {
        get { return percentComplete; }
        set { percentComplete = value; }
    }
    public float NumberOfFilledTiles
    {
        get { return numberOfFilledTiles; }
        set { numberOfFilledTiles = value; }
    }
    public int Score
    {
        get { return score; }
        set { score = value; }
    }
    public bool PlayerKilled
    {
        get { return playerKilled; }
        set { playerKilled = value; }
    }
    public bool Hunger
    {
        get { return hunger; }
        set { hunger = value; }
    }

    void Awake()
    {
        // Counts one stage played each time this component wakes; StartNewLevel adds one for each
        // later level in the same scene.
        PlayerPrefs.SetInt("StagesPlayed", PlayerPrefs.GetInt("StagesPlayed") + 1);

        // The starting level comes from the InstantiateTag object, so that object must exist in
        // the scene before Awake runs.
        currentLevel = GameObject.Find("InstantiateTag").GetComponent<InstantiateTag>().Startinglevel;
        instantiateTag = GameObject.Find("InstantiateTag").GetComponent<InstantiateTag>();

        background = GameObject.Find("Background").GetComponent<SpriteRenderer>();
        tileManager = GameObject.Find("TileManager").GetComponent<TileManager>();
        // Subtracts the border ring from the full grid, which equals (width - 2) * (height - 2); a
        // 40 by 30 grid gives 1200 - 136 = 1064 fillable tiles.
        numberOfTiles = (tileManager.levelWidth) * (tileManager.levelHeight) - ((tileManager.levelWidth) * 2 + (tileManager.levelHeight) * 2 - 4);
        
        // Only the InGame scene gets the full 40-level table; any other scene uses the single
        // instructions level.
        if (Application.loadedLevelName == "InGame")
        {
            // The array length fixes how many levels exist; CatchInput compares currentLevel with
            // it.
            levels = new Dictionary<string, int>[]
            {
                level1, level2, level3, level4, level5, level6, level7, level8, level9, level10,
                level11, level12, level13, level14, level15, level16, level17, level18, level19, level20,
                level21, level22, level23, level24, level25, level26, level27, level28, level29, level30,
                level31, level32, level33, level34, level35, level36, level37, level38, level39, level40
            };

			// Each call writes the enemy counts for one level into levels[levelNumber - 1].
			FillLevelInfo (levelNumber: 1,  numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 0, numberOfCarens: 0);
			FillLevelInfo (levelNumber: 2, numberOfCraigs: 0, numberOfKristis: 1, numberOfBevans: 0, numberOfCarens: 0);

            FillLevelInfo(levelNumber: 3, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 0, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 4, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 0, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 5, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 1, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 6, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 1, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 7, numberOfCraigs: 0, numberOfKristis: 2, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 8, numberOfCraigs: 2, numberOfKristis: 0, numberOfBevans: 1, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 9, numberOfCraigs: 2, numberOfKristis: 1, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 10, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 2, numberOfCarens: 1);

            FillLevelInfo(levelNumber: 11, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 2, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 12, numberOfCraigs: 0, numberOfKristis: 2, numberOfBevans: 2, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 13, numberOfCraigs: 3, numberOfKristis: 0, numberOfBevans: 1, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 14, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 2, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 15, numberOfCraigs: 1, numberOfKristis: 2, numberOfBevans: 2, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 16, numberOfCraigs: 2, numberOfKristis: 1, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 17, numberOfCraigs: 1, numberOfKristis: 1, numberOfBevans: 4, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 18, numberOfCraigs: 3, numberOfKristis: 1, numberOfBevans: 0, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 19, numberOfCraigs: 3, numberOfKristis: 0, numberOfBevans: 3, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 20, numberOfCraigs: 1, numberOfKristis: 2, numberOfBevans: 2, numberOfCarens: 2);

            FillLevelInfo(levelNumber: 21, numberOfCraigs: 3, numberOfKristis: 2, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 22, numberOfCraigs: 1, numberOfKristis: 2, numberOfBevans: 0, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 23, numberOfCraigs: 3, numberOfKristis: 0, numberOfBevans: 1, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 24, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 2, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 25, numberOfCraigs: 2, numberOfKristis: 1, numberOfBevans: 0, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 26, numberOfCraigs: 0, numberOfKristis: 3, numberOfBevans: 1, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 27, numberOfCraigs: 3, numberOfKristis: 0, numberOfBevans: 2, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 28, numberOfCraigs: 3, numberOfKristis: 0, numberOfBevans: 1, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 29, numberOfCraigs: 2, numberOfKristis: 1, numberOfBevans: 1, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 30, numberOfCraigs: 0, numberOfKristis: 2, numberOfBevans: 3, numberOfCarens: 1);

            FillLevelInfo(levelNumber: 31, numberOfCraigs: 2, numberOfKristis: 3, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 32, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 2, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 33, numberOfCraigs: 2, numberOfKristis: 3, numberOfBevans: 0, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 34, numberOfCraigs: 1, numberOfKristis: 3, numberOfBevans: 1, numberOfCarens: 0);
            FillLevelInfo(levelNumber: 35, numberOfCraigs: 0, numberOfKristis: 2, numberOfBevans: 3, numberOfCarens: 1);
            FillLevelInfo(levelNumber: 36, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 3, numberOfCarens: 2);
            FillLevelInfo(levelNumber: 37, numberOfCraigs: 0, numberOfKristis: 1, numberOfBevans: 0, numberOfCarens: 4);
            FillLevelInfo(levelNumber: 38, numberOfCraigs: 0, numberOfKristis: 2, numberOfBevans: 1, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 39, numberOfCraigs: 1, numberOfKristis: 2, numberOfBevans: 1, numberOfCarens: 3);
            FillLevelInfo(levelNumber: 40, numberOfCraigs: 3, numberOfKristis: 1, numberOfBevans: 2, numberOfCarens: 3);
        }
        else
        {
            // Overrides the starting level read above so the single instructions entry is used.
            currentLevel = 1;
            levels = new Dictionary<string, int>[]
            {
                instructionsLevel
            };

            FillLevelInfo(levelNumber: 1, numberOfCraigs: 1, numberOfKristis: 0, numberOfBevans: 0, numberOfCarens: 0);
        }

        // Runs after the table is built, and after currentLevel is final, because it reads colors
        // at currentLevel - 1.
        ChangeLevelColor ();

        // A stored BestStage of zero means none was recorded yet, so the starting level becomes
        // the first record.
        if (PlayerPrefs.GetInt("BestStage") == 0)
        {
            PlayerPrefs.SetInt("BestStage", currentLevel);
        }

        _cameraShake = Camera.main.GetComponent<CameraShake>();
        _gameScreen = transform.GetComponent<GameScreen>();
    }

    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        // Shows the level number, which StartNewLevel updates when a new level begins.
        stageText.text = "" + currentLevel;

        // Reports the level number as the screen name to Google Analytics.
        Client.SendScreenHit(currentLevel.ToString());

        // When the in-game track is already on the music source, neither the music nor the
        // level-start sound is restarted.
        if (audioManager.MusicSource.clip.name != "InGameMusic")
        {
            audioManager.PlayInGameMusic();
            audioManager.PlayLevelStartSound();
        }
    }

    void Update()
    {
        // In the before state the score counter rises by one per frame, and the game waits for
        // input to begin play.
        if (currentState == GameState.before)
        {
            if (currentScoreText < score)
            {
                currentScoreText += 1;
                audioManager.PlayCounterTickSound();
            }
            else
            {
                currentScoreText = score;
            }

            // Any arrow key or touch here switches to during, so lives and score shown below still
            // refresh on that same frame.
            CheckinputOnRespawn();
            CalculatePercentage();

            livesText.text = "" + playerManager.GetPlayer().GetComponent<PlayerBehaviour>().lives;
            livesTextParent.text = livesText.text;
            scoreText.text = "" + currentScoreText;
            scoreTextParent.text = scoreText.text;
        }
        else if (currentState == GameState.during)
        {
            // Steps by a thirtieth of the score, rounded up, so the counter catches up in about 30
            // frames; for a score of 100 the step is 4, and an overshoot is clamped on the next
            // frame.
            if (currentScoreText < score)
            {
                currentScoreText += Mathf.CeilToInt(score / 30f);
                audioManager.PlayCounterTickSound();
            }
            else
            {
                currentScoreText = score;
            }

            CalculatePercentage();

            if (hunger)
            {
                hungerTimer += Time.deltaTime;

                // Plays the hunger sound when the timer lies within 0.035 seconds after each
                // multiple of 0.25, which gives about four sounds per second depending on frame
                // timing.
                if (hungerTimer % 0.25f <= 0.035)
                {
                    audioManager.PlayHungerSound();
                }

                // When hunger ends, the timer is reset so the next StartHunger runs for the full
                // hungerLength again.
                if (hungerTimer >= hungerLength)
                {

                    hunger = false;
                    hungerTimer = 0;
                    enemyManager.Hunger(false);
                }
            }

            livesText.text = "" + playerManager.GetPlayer().GetComponent<PlayerBehaviour>().lives;
            livesTextParent.text = livesText.text;
            scoreText.text = "" + currentScoreText;
            scoreTextParent.text = scoreText.text;
        }
        else
        {
            // The after state still animates the score and percentage and listens for input, but
            // it does not refresh the lives text.
            if (currentScoreText < score)
            {
                currentScoreText += Mathf.CeilToInt(score / 30f);
                audioManager.PlayCounterTickSound();
            }
            else
            {
                currentScoreText = score;
            }

            scoreText.text = "" + currentScoreText;
            scoreTextParent.text = scoreText.text;

            CalculatePercentage();
            CatchInput();
        }
    }


    private void FillLevelInfo (int levelNumber, int numberOfCraigs, int numberOfKristis, int numberOfBevans, int numberOfCarens) 
	{
		// Replaces the slot with a new dictionary; levelNumber must be between 1 and levels.Length
		// or the index throws.
		levels[levelNumber - 1] = new Dictionary<string,int>
		{
			{"numberOfCraigs", numberOfCraigs },
            {"numberOfKristis", numberOfKristis },
			{"numberOfBevans", numberOfBevans },
			{"numberOfCarens", numberOfCarens }
        };
	} //end FillLevelInfo

	/// <summary>
	/// Waits five seconds, shows the loader and reloads the current scene asynchronously.
	/// </summary>
	IEnumerator GoToBug()
	{
		yield return new WaitForSeconds(5);
        loader.SetActive(true);
        Application.LoadLevelAsync (Application.loadedLevelName);
	}

	/// <summary>
	/// Returns the counts for a 1-based level number; zero or negative gives all-zero counts, and a
	/// number above levels.Length throws.
	/// </summary>
	public Dictionary<string, int> GetLevelInfo(int levelNum) 
	{
		if (levelNum > 0) {
			return levels[levelNum - 1];
		}

		return new Dictionary <string, int>
		{
			{"numberOfCraigs", 0 },
            {"numberOfKristis", 0 },
			{"numberOfBevans", 0 },
			{"numberOfCarens", 0 }
        };
	}//end GetLevelInfo()

    /// <summary>
    /// The playerKilled flag makes repeated calls do nothing until the player respawns through
    /// CheckinputOnRespawn or a new level starts.
    /// </summary>
    public void KillPlayer()
    {
        if (!playerKilled)
        {
            // Deaths are recorded before the lives check, so the fatal death that ends the game is
            // counted too.
            PlayerPrefs.SetInt("PlayerDeathsTotal", PlayerPrefs.GetInt("PlayerDeathsTotal") + 1);
            TotalDeathsForStage();

            audioManager.PlayPlayerDeathSound(playerManager.GetPlayer().transform.position);
            _cameraShake.Shake(0.1f, 0.01f);

            // The lives value is read from the player's PlayerBehaviour; with any lives left the
            // game returns to the before state and PlayerManager handles the respawn, and with
            // zero lives the game is lost.
            int currentLives = playerManager.GetPlayer().GetComponent<PlayerBehaviour>().lives;
            if (currentLives > 0)
            {
                currentLives--;

                playerKilled = true;
                currentState = GameState.before;
                playerManager.KillPlayer();
            }
            else
            {
                LoseGame();
            }
        }
    }

    /// <summary>
    /// Adds a death to the current stage's total, then checks the totals for stages 0 through 40
    /// against the stored record.
    /// </summary>
    private void TotalDeathsForStage()
    {
        PlayerPrefs.SetInt("StageTotalDeaths" + currentLevel, 
            PlayerPrefs.GetInt("StageTotalDeaths" + currentLevel) + 1);

        for (int i = 0; i <= 40; i++)
        {
            // Only a strictly higher total replaces the record, so on a tie the stage already
            // stored is kept.
            if (PlayerPrefs.GetInt("StageTotalDeaths" + i) > PlayerPrefs.GetInt("HighestDeathFigure"))
            {
                PlayerPrefs.SetInt("HighestDeathFigure", PlayerPrefs.GetInt("StageTotalDeaths" + i));
                PlayerPrefs.SetInt("StageHighestDeath", i);
            }
        }
    }

    void LoseGame()
    {
        audioManager.PlayLoseSound();
        // Entering the after state stops the during branch of Update and lets CalculatePercentage
        // skip WinGame.
        currentState = GameState.after;

        PlayerPrefs.SetString("CurrentLevel", currentLevel.ToString());

        if (Application.loadedLevelName == "InGame")
        {
            // The flag passed to GameOver becomes true only when the stage record rises; a better
            // score alone updates BestScore without setting it.
            bool newHighScore = false;
            if (score > PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore", score);
            }
            if (currentLevel > PlayerPrefs.GetInt("BestStage"))
            {
                PlayerPrefs.SetInt("BestStage", currentLevel);
                newHighScore = true;
            }

            _gameScreen.GameOver(newHighScore);
        }
    }

    /// <summary>
    /// Called from CalculatePercentage once 80 percent is filled, at most once per level because
    /// the state becomes after here.
    /// </summary>
    void WinGame()
    {
        audioManager.PlayWinSound();
        gameWon = true;
        currentState = GameState.after;

        PlayerPrefs.SetString("CurrentLevel", currentLevel.ToString());

        if (Application.loadedLevelName == "InGame")
        {
            _gameScreen.FinishedLevel();

            // Checkpoint unlocking runs only when the stored PaidFor value equals 42.
            if (PlayerPrefs.GetInt("PaidFor") == 42)
            {
                int checkpointFrequency = instantiateTag.CHECKPOINTFREQUENCY;
                int nextLevel = currentLevel + 1;

                // A checkpoint is unlocked when the next level is a multiple of the frequency;
                // with a frequency of 5, winning level 4 gives nextLevel 5 and unlocks checkpoint
                // 1.
                if (nextLevel % checkpointFrequency == 0) 
                {
                    PlayerPrefs.SetInt("Checkpoint" + nextLevel / checkpointFrequency + "Unlocked", 1);
                    levelList.UnlockCheckpointAt(nextLevel);

                    PlayerPrefs.SetInt("CurrentCheckpoint", (nextLevel / checkpointFrequency));

                    // Lets InstantiateTag update its starting level now that a new checkpoint is
                    // current.
                    instantiateTag.SetStartingLevel(true);
                }
            }
        }
    }

    /// <summary>
    /// Moves on to the next level inside the same scene instead of reloading it.
    /// </summary>
    public void StartNewLevel()
    {
        PlayerPrefs.SetInt("StagesPlayed", PlayerPrefs.GetInt("StagesPlayed") + 1);

        currentLevel += 1;

        Client.SendScreenHit(currentLevel.ToString());
        
        // Round state is reset before the managers restart so that none of them see the finished
        // level's win, death or hunger flags.
        currentState = GameState.before;
        gameWon = false;
        playerKilled = false;
        numberOfFilledTiles = 0;
        currentPercentCompleteText = 0;
        hunger = false;
        hungerTimer = 0;
        // Hunger is cancelled on the enemies directly because Update no longer times it once the
        // flag is false.
        enemyManager.Hunger(false);

        tileManager.StartNewLevel();
        enemyManager.StartNewLevel();
        playerManager.StartNewLevel();
        powerUpManager.StartNewLevel();

        stageText.gameObject.SetActive(true);
        stageText.text = "" + currentLevel;
        
        // Runs after currentLevel is increased, so colors must have an entry for the new level.
        ChangeLevelColor();

        audioManager.PlayLevelStartSound();
    }

    /// <summary>
    /// Called from every Update branch, so the win check also runs while the game waits for input
    /// after a respawn.
    /// </summary>
    void CalculatePercentage()
    {
        // Rounds to a whole percentage; for example 851 of 1064 tiles is 79.98, which rounds to 80
        // and triggers the win.
        percentComplete = Mathf.RoundToInt((numberOfFilledTiles / numberOfTiles) * 100);

        // The shown value rises by one per call and never falls, so it can lag behind a large jump
        // in filled tiles.
        if (currentPercentCompleteText < percentComplete)
        {
            currentPercentCompleteText += 1;
            audioManager.PlayCounterTickSound();
        }

        // The 80 in the text matches the win threshold checked below.
        statusText.text = "" + currentPercentCompleteText + "/80 %";
        statusTextParent.text = statusText.text;

        if (percentComplete >= 80)
        {
            // This guard keeps WinGame from running again on later frames, and also stops a win
            // after a loss in the same level.
            if (currentState != GameState.after)
            {
                WinGame();
            }
        }
    }

    /// <summary>
    /// Any arrow key press or any touch starts play and clears the killed flag; several inputs on
    /// the same frame have the same effect as one.
    /// </summary>
    void CheckinputOnRespawn()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            currentState = GameState.during;
            playerKilled = false;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            currentState = GameState.during;
            playerKilled = false;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            currentState = GameState.during;
            playerKilled = false;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            currentState = GameState.during;
            playerKilled = false;
        }

        if (Input.touchCount > 0)
        {
            currentState = GameState.during;
            playerKilled = false;
        }
    }

    /// <summary>
    /// Only the first touch is read, and only on the frame its phase is Ended.
    /// </summary>
    void CatchInput()
    {
        if (Input.touchCount > 0)
        {
            Touch theTouch = Input.touches[0];

            if (theTouch.phase == TouchPhase.Ended)
            {
                if (gameWon)
                {
                    if (currentLevel < levels.Length)
                    {
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space) && gameWon)
        {
            if (currentLevel < levels.Length)
            {
            }
        }
    }

    /// <summary>
    /// Recolors the background and tiles only in the InGame scene; the instructions scene keeps its
    /// colors.
    /// </summary>
    private void ChangeLevelColor()
    {
        
        if (Application.loadedLevelName == "InGame")
        {
            int colorIndex = currentLevel - 1;
            
            background.color = colors[colorIndex];
                
            tileManager.ChangeLevelColor(colors[colorIndex]);
        }
        
    }

    /// <summary>
    /// Enemies are told at once; Update counts hungerTimer up to hungerLength and then turns hunger
    /// off.
    /// </summary>
    public void StartHunger()
    {
        hunger = true;
        enemyManager.Hunger(true);
    }

    /// <summary>
    /// Hands the speed boost to PlayerManager; Game keeps no timer for it.
    /// </summary>
    public void StartSpeedBoost()
    {
        playerManager.SpeedBoost();
    }

    /// <summary>
    /// The slow-down is handled entirely by EnemyManager.
    /// </summary>
    public void StartSlowDown()
    {
        enemyManager.SlowDown();
    }

    /// <summary>
    /// Freezing is handled entirely by EnemyManager, with no state kept here.
    /// </summary>
    public void StartFreeze()
    {
        enemyManager.Freeze();
    }
}
