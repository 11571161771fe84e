/*
 * Drives the in-game UI around stage completion, game over, pause, restarts, sharing and ad-gated
 * transitions. Awake looks up scene managers by object name and hands this screen's remove-ads
 * buttons, texts and loader to InAppManager; Start loads localized labels and resets the
 * ad-for-lives purpose. Ad flows work in two steps: a button sets staticAdOn or videoAdOn, shows
 * an interstitial and raises the loader. The matching AdClosed method then completes the
 * transition only while its flag is still set. A PlayerPrefs "PaidFor" value of 42 skips those ads
 * and greys out remove-ads buttons.
 */
using UnityEngine;
using GoogleAnalytics;
using UnityEngine.UI;
using UnityEngine.EventSystems;	

public class GameScreen : MonoBehaviour {
    public GameObject loader;
    public GameObject gameOverPopUp;
    public GameObject stageFinishedPopUp;
    Animator stageFinishedAnim;
    Animator _gameOverPopupAnim;
    public GameObject newBestImage;
    public StatsWheel statsWheel;
    public GameObject pausePopUp;
    public LevelListGenerator levelList;
    public Text removeAdsText;
    public Text removeAdsTwoText;
    public Text checkpointText;

    [SerializeField] private Button _removeAdsButton;
    [SerializeField] private Button _removeAdsButtonFail;

    public Text stageLabelText;
    public Text stageText;
    public Text bestStageLabelText;
    public Text bestStageText;
    public Text scoreLabelText;
    public Text scoreText;
    public Text bestScoreLabelText;
    public Text bestScoreText;
    public Text goToCheckpointText;

    private string[] _checkPointTextPoints;
    private string[] _allCheckPoints;

    private AudioManager audioManager;
    private Game gameController;
    private int numberOfLevels;
    private bool staticAdOn;
    public bool videoAdOn;
    private BackButtonManager _backButtonManager;

    public GameObject sharePopup;
    public Text sharePopupText;

    public GameObject finalEndScreen;

    public WatchAdForLives watchAdForLives;
    public Button successWatchAd;
    public Text successWatchAdText;

    private ParticleSystem gameOverParticle;

    private AdManager _adManager;

    [SerializeField]
    private InAppManager _inAppManager;

	void Awake ()
	{
        // GameObject.Find matches exact names, so each named object must already exist in the
        // scene when Awake runs, or the chained GetComponent call throws.
        _backButtonManager = GameObject.Find("BackButtonManager").GetComponent<BackButtonManager>();
        sharePopupText.text = PlayerPrefs.GetString("Share4Lives");
        _inAppManager = GameObject.Find("InAppManager").GetComponent<InAppManager>();
        // InAppManager receives these UI references so it can update them itself when a purchase
        // finishes.
        _inAppManager.removeAdsButton = _removeAdsButton;
        _inAppManager.removeAdsButtonFail = _removeAdsButtonFail;
        _inAppManager.removeAdsText = removeAdsText;
        _inAppManager.removeAdsTextFailText = removeAdsTwoText;
        _inAppManager.loader = loader;
        // Stages one and two after each multiple of five; FinishedLevel shows the checkpoint
        // how-to hint on these.
        _checkPointTextPoints = new string[] { "6", "7", "11", "12", "16", "17", "21", "22", "26", "27", "31", "32", "36", "37" };
        // Multiples of five up to 40; on these stages FinishedLevel shows a checkpoint message
        // that replaces the hint.
        _allCheckPoints = new string[] { "5", "10", "15", "20", "25", "30", "35", "40" };
        gameOverParticle = GameObject.Find("GameOverEffect").GetComponent<ParticleSystem>();
        _adManager = GameObject.Find("AdManager").GetComponent<AdManager>();
        stageFinishedAnim = stageFinishedPopUp.GetComponent<Animator>();
        _gameOverPopupAnim = gameOverPopUp.GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start () 
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        // Requires a Game component on this same GameObject.
        gameController = GetComponent<Game>();
        removeAdsText.text = PlayerPrefs.GetString("RemoveAdsText");
        removeAdsTwoText.text = removeAdsText.text;
        stageLabelText.text = PlayerPrefs.GetString("Stage");
        bestStageLabelText.text = PlayerPrefs.GetString("Best") + ":";
       
        scoreLabelText.text = PlayerPrefs.GetString("Score");
        bestScoreLabelText.text = PlayerPrefs.GetString("Best") + ":";

        goToCheckpointText.text = PlayerPrefs.GetString("GoToCheckpointText");

        // Used as the denominator of the stage counters in GameOver.
        numberOfLevels = gameController.levels.Length;
        // Looks the object up by its instantiated "(Clone)" name, then clears any pending ad
        // purpose.
        watchAdForLives = GameObject.Find("WatchAds4Lives(Clone)").GetComponent<WatchAdForLives>();
        watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.None;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Polled every frame; it only acts once "PaidForAftermath" has been set to 1.
        RemoveAdAfterMath();
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // When the stage has ended, Escape returns to the menu; during play it opens pause;
            // with pause already showing it also returns to the menu.
            if (gameController.currentState == Game.GameState.after)
            {
                // The loader is shown before the async load so it covers the scene change.
                loader.SetActive(true);
                Application.LoadLevelAsync("MainMenu");
            }
            else if (!pausePopUp.activeSelf)
            {
                PauseButton();
            }
            else
            {
                loader.SetActive(true);
                Application.LoadLevelAsync("MainMenu");
            }
        }

        // Unity's overloaded null check is also true for a destroyed object, so this re-acquires
        // the reference after that happens.
        if (watchAdForLives == null)
        {
            watchAdForLives = GameObject.Find("WatchAds4Lives(Clone)").GetComponent<WatchAdForLives>();
        }
	}

    public void FinishedLevel()
    {
        watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.None;
        // Stage 40 shows the finale screen instead of the stage-finished popup.
        if (gameController.currentLevel == 40)
        {
            finalEndScreen.SetActive(true);
            finalEndScreen.GetComponent<Animator>().Play("InTop");
            gameOverParticle.Play();
            audioManager.PlayFinalScreenSound();
        }

        else
        {
            stageFinishedPopUp.SetActive(true);
            IsLifeLineAvailable();
            stageFinishedAnim.Play("InTop");

            //Check point logic for available check points
            foreach (string checkpoint in _checkPointTextPoints)
            {
                if (gameController.currentLevel.ToString() == checkpoint)
                {
                    checkpointText.text = PlayerPrefs.GetString("CheckPointHowTo");
                    break;
                }
                else
                {
                    checkpointText.text = string.Empty;
                }
            }

            //Disable the button.
            if (PlayerPrefs.GetInt("PaidFor") == 42)
            {
                GameObject.Find("RemoveAdsTwoButton").GetComponent<Button>().interactable = false;
                removeAdsTwoText.color = new Color32(255, 255, 255, 128);
            }

            //Check point logic before available check points end text message.
            foreach (string checkpoint in _allCheckPoints)
            {
                if (gameController.currentLevel.ToString() == checkpoint)
                {
                    if (PlayerPrefs.GetInt("PaidFor") == 42)
                    {
                        checkpointText.text = PlayerPrefs.GetString("CheckpointText");
                    }

                    else
                    {
                        checkpointText.text = PlayerPrefs.GetString("BuyToUnlockCheckpoints");
                    }
                }
            }

        }
    }

    //Hides watch ad for 4 lives. Can only press availble if life line is active.
    public void IsLifeLineAvailable()
    {
        // A greyed label uses alpha 128 while the button is disabled; a lit label uses full alpha
        // 255.
        if (watchAdForLives.lifeLine)
        {
            successWatchAd.interactable = true;
            successWatchAdText.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            successWatchAd.interactable = false;
            successWatchAdText.color = new Color32(255, 255, 255, 128);
        }
    }

    public void GameOver(bool newBest)
    {
        gameOverParticle.Play();
        // Prefixing string.Empty makes this string concatenation; stage 12 of 40 levels gives
        // "12/40".
        stageText.text = string.Empty + gameController.currentLevel + "/" + numberOfLevels;
        bestStageText.text = string.Empty + PlayerPrefs.GetInt("BestStage") + "/" + numberOfLevels;
        scoreText.text = string.Empty + gameController.Score;
        bestScoreText.text = string.Empty + PlayerPrefs.GetInt("BestScore");

        gameOverPopUp.SetActive(true);
        _gameOverPopupAnim.Play("InTop");
      

        // The new-best image is only switched on here and is never hidden by this method.
        if (newBest)
        {
            newBestImage.SetActive(newBest);
            audioManager.PlayNewBestSound();
        }

        //Disable the popup if paidfor
        if (PlayerPrefs.GetInt("PaidFor") == 42)
        {
            GameObject.Find("RemoveAdsButton").GetComponent<Button>().interactable = false;
        }
    }

    public void PauseButton()
    {
        // A timeScale of 0 freezes scaled time for pause; the second call sets it back to 1 and
        // plays the exit animation.
        if (Time.timeScale > 0)
        {
            Time.timeScale = 0;
            pausePopUp.SetActive(true);
            pausePopUp.GetComponent<Animator>().Play("InTop");
        }
        else
        {
            Time.timeScale = 1;
            pausePopUp.GetComponent<Animator>().Play("OutTop");
        }
    }

    public void RestartButton(bool gameOver)
    {
        // Paid players, and restarts that are not from game over, reload at once. An unpaid
        // game-over restart instead shows an interstitial and sets videoAdOn, so
        // RestartButtonAdClosed performs the reload.
        if (PlayerPrefs.GetInt("PaidFor") == 42 || !gameOver)
        {
            audioManager.PlayButtonClickSound();
            loader.SetActive(true);
            Application.LoadLevelAsync(Application.loadedLevelName);
            // Re-arms the life line for the next attempt.
            watchAdForLives.lifeLine = true;
        }

        else if(gameOver)
        {
            videoAdOn = true;
            _adManager.chartBoostlocation = ChartboostSDK.CBLocation.LevelComplete;
            _adManager.AndroidChangeADType(false);
            _adManager.AdMobInterstitial();
            loader.SetActive(true);
            watchAdForLives.lifeLine = true;
        }
    }

    public void RestartButtonAdClosed()
    {
        // WatchVid4Lives sets videoAdOn to false, so an ad started there does not trigger this
        // reload.
        if(videoAdOn)
        {
            videoAdOn = false;
            loader.SetActive(false);
            audioManager.PlayButtonClickSound();
            Application.LoadLevelAsync(Application.loadedLevelName);
        }
    }

    public void AdWatchedRestart4Lives()
    {
        loader.SetActive(false);
        audioManager.PlayButtonClickSound();
        Application.LoadLevelAsync(Application.loadedLevelName);
    }

    public void MainMenuButton()
    {
        audioManager.PlayButtonClickSound();
        loader.SetActive(true);
        Application.LoadLevelAsync("MainMenu");
    }

    public void NextStageButton()
    {
        watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.None;
        // This shows an ad every AdFrequency stages. With AdFrequency 3, stage 6 gives 6 % 3 == 0
        // and shows an ad, while stage 7 moves on directly. A missing key reads as 0 and % 0
        // throws DivideByZeroException, unless PaidFor being 42 short-circuits the test.
        if (PlayerPrefs.GetInt("PaidFor") == 42  || gameController.currentLevel % PlayerPrefs.GetInt("AdFrequency") != 0)
        {
            audioManager.PlayButtonClickSound();
            levelList.transform.parent.gameObject.SetActive(false);
            levelList.Active = false;
            levelList.ResetBlocks();
            // The level list is hidden, deactivated and reset before the next level starts.
            gameController.StartNewLevel();
        }

        else if (gameController.currentLevel % PlayerPrefs.GetInt("AdFrequency") == 0)
        {
            staticAdOn = true;
            _adManager.chartBoostlocation = ChartboostSDK.CBLocation.LevelComplete;
            _adManager.AndroidChangeADType(false);
            _adManager.AdMobInterstitial();
            loader.SetActive(true);
        }
    }

    public void NextStageButtonAdClosed()
    {

        // The guard ensures only an ad raised by NextStageButton advances the stage.
        if (staticAdOn)
        {
            staticAdOn = false;
            loader.SetActive(false);
            audioManager.PlayButtonClickSound();
            levelList.transform.parent.gameObject.SetActive(false);
            levelList.Active = false;
            levelList.ResetBlocks();
            gameController.StartNewLevel();
        }
    }

    public void FacebookButton()
    {
        audioManager.PlayButtonClickSound();
        // The share text joins three localized pieces with single spaces, and the action is then
        // logged as an analytics event.
        UM_ShareUtility.ShareMedia("Rack-Up", PlayerPrefs.GetString("InGameShare") + " " + PlayerPrefs.GetString("CurrentLevel") + " " + PlayerPrefs.GetString("InGameShareEnd"), _backButtonManager.shareImage);
        Client.SendEventHit("Buttons", "Share Ingame", string.Empty, -1, false);
    }

    public void TwitterButton()
    {
        audioManager.PlayButtonClickSound();
        UM_ShareUtility.ShareMedia("Rack-Up", PlayerPrefs.GetString("InGameShare") + " " + PlayerPrefs.GetString("CurrentLevel") + " " + PlayerPrefs.GetString("InGameShareEnd"), _backButtonManager.shareImage);
        Client.SendEventHit("Buttons", "Share Ingame", string.Empty, -1, false);
    }

    public void RemoveAdsButton(Button removeadsButton)
    {
        audioManager.PlayButtonClickSound();
        // The purchase goes through InAppManager, which updates the buttons and texts it received
        // in Awake.
        _inAppManager.BuyInApp();
    }

    public void SharePopUp()
    {
        sharePopup.SetActive(true);
    }
    public void SharePopupButtons(bool yesShare)
    {
        if (yesShare)
        {
            UM_ShareUtility.ShareMedia("Rack Up", PlayerPrefs.GetString("InGameShare") + " " + PlayerPrefs.GetString("CurrentLevel") + " " + PlayerPrefs.GetString("InGameShareEnd"), _backButtonManager.shareImage);
            // Sharing stores an extra-lives flag before the reload; declining reloads without it.
            PlayerPrefs.SetInt("AddMoreLives", 1);
            Application.LoadLevelAsync(Application.loadedLevelName);
        }
        else
        {
            Application.LoadLevelAsync(Application.loadedLevelName);
        }
    }

    void RemoveAdAfterMath()
    {
        // This is a one-shot step: the flag is set to 2 afterwards so the unlock does not repeat
        // every frame.
        if (PlayerPrefs.GetInt("PaidForAftermath") == 1)
        {
            levelList.UnlockPreviousCheckpoints();
            
            //Unlock the third checkpoint if aftermath is true and checkpoint screen is active.
            if (stageFinishedPopUp.activeSelf && (gameController.currentLevel + 1) % GameObject.Find("InstantiateTag").GetComponent<InstantiateTag>().CHECKPOINTFREQUENCY == 0)
            {
                levelList.UnlockCheckpointAt(gameController.currentLevel + 1);
            }

            PlayerPrefs.SetInt("PaidForAftermath", 2);
        }
    }

    public void LeftArrow()
    {
        statsWheel.MoveLeft();
    }

    public void RightArrow()
    {
        statsWheel.MoveRight();
    }
    /// <summary>
    ///Used for watching video for 4 lives
    /// </summary>

    public void WatchVid4Lives()
    {
        // Which branch runs depends on the parent name of the selected UI button. "Success" also
        // requires the life line to be available. typeofAds records whether the ad should lead to
        // the next level or a restart.
        if (EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.name == "Success" && watchAdForLives.lifeLine)
        {
            videoAdOn = false;
            _adManager.chartBoostlocation = ChartboostSDK.CBLocation.GameOver;
            _adManager.AndroidChangeADType(true);
            _adManager.AdMobInterstitial();
            watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.NextLevel;
        }

        else if(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.name == "Failed")
        {
            
            videoAdOn = false;
            _adManager.chartBoostlocation = ChartboostSDK.CBLocation.GameOver;
            _adManager.AndroidChangeADType(true);
            _adManager.AdMobInterstitial();
            watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.Restart;
        }
    }
   
}
