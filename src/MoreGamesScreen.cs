using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoreGamesScreen : MonoBehaviour 
{
	#region Variables
	/* Public Variables */
	public GameObject loader;
    public Text moreGamesScreenText;
	private AudioManager audioManager;
	#endregion

	#region Sett up and Updates
	// Use this for initialization
    void Start()
    {
        audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
        //Get the text and set it
        moreGamesScreenText.text = PlayerPrefs.GetString("MoreGames");
    }

    /*This is for the back button on the phone*/
    void Update()
    {
        if(Input.GetKeyDown (KeyCode.Escape))
        {
            loader.SetActive (true);
            Application.LoadLevelAsync("MainMenu");
        }
    }
	#endregion


	#region Button Events
	//Back button to the main menu
	public void BackButton()
	{
		audioManager.PlayButtonClickSound ();

		loader.SetActive (true);
		Application.LoadLevelAsync("MainMenu");
	}
	#endregion
}
