/*
 * Runs the title screen. Escape toggles the quit confirmation popup. The buttons play a click
 * sound and then load the main menu behind the loader, quit the application, or close the popup.
 * Start localizes the quit message.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScreen : MonoBehaviour {
    public GameObject quitPopUp;
    public Text quitMessageText;
    public GameObject loader;
    private AudioManager audioManager;
    
	void Start () {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        quitMessageText.text = PlayerPrefs.GetString("Exit");
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape shows the popup when it is hidden and hides it when it is shown.
            quitPopUp.SetActive(!quitPopUp.activeSelf);
        }
    }

    public void NextButton()
    {
        audioManager.PlayButtonClickSound();
        loader.SetActive(true);
        Application.LoadLevelAsync("MainMenu");
    }

    public void QuitGame()
    {
        audioManager.PlayButtonClickSound();
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }

    public void CancelQuit()
    {
        audioManager.PlayButtonClickSound();
        quitPopUp.SetActive(false);
    }
}
