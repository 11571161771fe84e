/*
 * Handles menu and in-game UI button clicks: async scene loads behind a loader object, pause
 * toggling through a CanvasGroup and time scale, menu swapping, level selection, external links,
 * exit confirmation and the tutorial popup. Every handler that plays a click sound uses the
 * AudioManager found by name in Awake, so Awake must run before any click. Many handlers act on
 * EventSystem.current.currentSelectedGameObject and assume it is the clicked button, usually
 * hiding or reading that button's parent. PlayerPrefs carries state between scenes, such as
 * SkipInstructions, HomeMenuSelect and the Unlock/WatchAd flags keyed by button name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public GameObject loader;
    public int nextLevel;
    private bool _pause;
    public CanvasGroup pauseMenu;
    private List<EventTrigger> _allButtons;
    public Game _game;
    public GameObject enemyList;
    public GameObject powerUpList;
    public PlayerBehaviour playerBehaviour;
    private AudioManager audioManager;
    public Text instructionsPopupTitleText;
    [SerializeField]
    private GameObject _swipeAnim;
    [SerializeField]
    private GameObject _arrowingpointingAnim;
    private CraigBehaviour _craigBehavior;
    private void Awake()
    {
        // Scene "3" gives 3 and then 4 after the increment; a non-numeric scene name makes
        // TryParse write 0, so nextLevel ends as 1 and any Inspector value is lost.
        Int32.TryParse(Application.loadedLevelName, out nextLevel);  // current level + 1 to get next

        if (Application.loadedLevelName == "Instructions") instructionsPopupTitleText.text = PlayerPrefs.GetString("EnemyTitleInstruct");
        nextLevel++;

        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    private void Start()
    {

    }

    private void Update()
    {
        // The player and the Craig object are spawned clones, so they are looked up by name every
        // frame until both are found.
        if (Application.loadedLevelName == "Instructions" && playerBehaviour == null) playerBehaviour = GameObject.Find("Player(Clone)").GetComponent<PlayerBehaviour>();
        if (Application.loadedLevelName == "Instructions" && _craigBehavior == null) _craigBehavior = GameObject.Find("Craig(Clone)").GetComponent<CraigBehaviour>();
    }

    public void ChangeSceneButton(string sceneToLoad)
    {
        // GetInt returns 0 when the key was never set, so the first entry to the game goes through
        // the Instructions scene.
        if (sceneToLoad == "InGame" && PlayerPrefs.GetInt("SkipInstructions") == 0) sceneToLoad = "Instructions";
        // A paused game (time scale 0) is unpaused so the next scene does not start frozen.
        if (Time.timeScale < 1) Time.timeScale = 1f;
        audioManager.PlayButtonClickSound();

        loader.SetActive(true);
        Application.LoadLevelAsync(sceneToLoad);
    }

    public void NextLevelButton()
    {
        if (Application.loadedLevelName == "InGame")
        {
            // The level counter stops at levels.Length, so pressing next on the last level
            // restarts that same level.
            if (_game.currentLevel < _game.levels.Length) _game.currentLevel++;

            audioManager.PlayButtonClickSound();
            _game.StartNewLevel();
            // Hides the panel holding the clicked button, which must still be the selected object
            // here.
            EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            audioManager.PlayButtonClickSound();
            // Finishing the tutorial sets this flag so ChangeSceneButton stops redirecting InGame
            // to Instructions.
            PlayerPrefs.SetInt("SkipInstructions", 1);
            loader.SetActive(true);
            Application.LoadLevelAsync("InGame");
            EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void Restart()
    {
        Time.timeScale = 1f;
        audioManager.PlayButtonClickSound();
        audioManager.PlayInGameMusic();


        loader.SetActive(true);
        // Reloads the scene that is currently open.
        Application.LoadLevelAsync(Application.loadedLevelName);
    }

    public void SocialButton()
    {
        audioManager.PlayButtonClickSound();
    }

    public void RemoveAds()
    {
        audioManager.PlayButtonClickSound();
    }

    public void RestorePurchase()
    {
        audioManager.PlayButtonClickSound();
    }

    public void Pause()
    {
        // One button serves both states: each call flips the flag and shows or hides the menu to
        // match.
        _pause = !_pause;
        audioManager.PlayButtonClickSound();

        if (_pause)
        {
            // A zero time scale freezes Time.deltaTime-driven movement while the UI stays
            // clickable.
            Time.timeScale = 0f;
            pauseMenu.alpha = 1f;
            pauseMenu.blocksRaycasts = true;
            pauseMenu.interactable = true;
        }
        else
        {
            Time.timeScale = 1f;
            pauseMenu.alpha = 0f;
            pauseMenu.blocksRaycasts = false;
            pauseMenu.interactable = false;
        }

    }

    public void ChangeMenu(GameObject otherCanvas)
    {
        audioManager.PlayButtonClickSound();
        otherCanvas.SetActive(true);
        EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.SetActive(false);
        // Saves the name of the panel that was just hidden under HomeMenuSelect.
        PlayerPrefs.SetString("HomeMenuSelect", EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.name);
    }

    public void LoadLevel()
    {
        audioManager.PlayButtonClickSound();
        // Stores the horizontal position of the button's container so the level list position can
        // be restored.
        PlayerPrefs.SetFloat("LevelSelectPosition", EventSystem.current.currentSelectedGameObject.transform.parent.transform.position.x);
        Image currentImage = EventSystem.current.currentSelectedGameObject.GetComponent<Image>();
        // A level loads only when its button is scaled to at least 1.2, tinted pure white and
        // unlocked in PlayerPrefs; the scene loaded carries the button's name.
        if (currentImage.transform.localScale.x >= 1.2f && currentImage.color == new Color32(255, 255, 255, 255) &&
            PlayerPrefs.GetInt("Unlock" + currentImage.name) > 0)
        {
            loader.SetActive(true);
            Application.LoadLevelAsync(EventSystem.current.currentSelectedGameObject.name);
		}
	}

	public void WatchAd()
	{
		audioManager.PlayButtonClickSound();

        // Records a per-button flag, keyed by the button name, that an ad was watched.
        PlayerPrefs.SetInt("WatchAd" + EventSystem.current.currentSelectedGameObject.name, 1);
	}

    public void MoreInfoButtons(string buttonID)
    {
        // An unknown ID opens nothing, but the click sound still plays below.
        switch (buttonID)
        {
            case "email":
                string email = "info@studio.example";
                string gameName = MyEscapeURL("Rebel Robots");
                string body = MyEscapeURL(string.Empty);
                Application.OpenURL("mailto:" + email + "?subject=" + gameName + "&body=" + body);
                break;
            case "facebook":
                Application.OpenURL("http://www.facebook.com/examplestudio");
                break;
            case "twitter":
                Application.OpenURL("http://twitter.com/examplestudio");
                break;
            case "website":
                Application.OpenURL("http://studio.example/");
                break;
            default:
                break;
        }
        audioManager.PlayButtonClickSound();
    }
    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void ExitGame()
    {
        audioManager.PlayButtonClickSound();
        GameObject button = EventSystem.current.currentSelectedGameObject;
        // Needs a BackButtonControl on the same GameObject; its returningMenu is the menu restored
        // on cancel.
        BackButtonControl backButtonControl = GetComponent<BackButtonControl>();

        // Only a button named Cancel closes the confirmation; any other selected button quits the
        // application.
        if (button.name == "Cancel")
        {
            backButtonControl.exitGame.SetActive(false);
            backButtonControl.returningMenu.SetActive(true);
            return;
        }
        else Application.Quit();        
    }

    public void ChangeInstructionList()
    {
        // The first press swaps the enemy list for the power-up list; the second press, with the
        // power-up list showing, closes the whole popup and starts the tutorial's final stage.
        if (powerUpList.activeSelf == false)
        {
            instructionsPopupTitleText.text = PlayerPrefs.GetString("PowerupsTitleInstruct");
            enemyList.SetActive(false);
            powerUpList.SetActive(true);
        }
        else
        {
            _swipeAnim.SetActive(false);
            _arrowingpointingAnim.SetActive(true);
            // The Craig object and player are set only by Update in the Instructions scene, so
            // this branch needs both to have been found.
            _craigBehavior.speed = 10;
            powerUpList.transform.parent.transform.gameObject.SetActive(false);
            playerBehaviour.tutorialStage = PlayerBehaviour.TutorialStage.CompleteGame;
            // Resumes time that the instructions popup had stopped.
            Time.timeScale = 1;
        }
    }
}
