/*
 * Runs the settings screen. Awake hands this scene's loader to the InAppManager, Start sets the
 * tutorial and mute icons from the SkipInstructions and Mute ints, and Update refreshes the three
 * labels and watches for Escape. The buttons flip those ints along with their icons and start a
 * purchase restore whose finish handler removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreen : MonoBehaviour 
{
	#region Variables
	// Public Variables
	public GameObject loader;
	public Image showTutorialSymbol;
	public Image muteSymbol;
	public Sprite playTutorial;
	public Sprite skipTutorial;
	public Sprite muted;
	public Sprite unmuted;
    public Text showTutorialText;
    public Text restorePurchasesText;
    public Text muteText;

	// Private Variables
	private AudioManager audioManager;
	#endregion
	
	#region Setup and Update
	void Awake()
	{
		// Done in Awake so the InAppManager holds this loader before any Start in the scene runs.
		GameObject.Find ("InAppManager").GetComponent<InAppManager>().loader = loader;
	}

	void Start() 
	{
		audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();

		if(PlayerPrefs.GetInt ("SkipInstructions") == 1)
		{
			showTutorialSymbol.sprite = skipTutorial;
		}
		else
		{
			showTutorialSymbol.sprite = playTutorial;
		}

		// Only 0, which is also what a missing key reads, shows the unmuted icon; any other value
		// shows muted.
		if(PlayerPrefs.GetInt("Mute") == 0)
		{
			muteSymbol.sprite = unmuted;
		}
		else
		{
			muteSymbol.sprite = muted;
		}

		showTutorialText.text = PlayerPrefs.GetString("PlayTutorial");
		restorePurchasesText.text = PlayerPrefs.GetString("RestorePurchase");
		muteText.text = PlayerPrefs.GetString("MuteAudio");
	}

	// Restore the purchases 
	void OnRestoreEvent (UM_BaseResult result) {
		// The handler removes itself first, so each restore request gets one callback; the button
		// adds it again for the next request.
		UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction -= OnRestoreEvent;

		//If restore works, then
		if(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsProductPurchased("Remove Ads"))
		{
            MobileNativeMessage msg = new MobileNativeMessage("", PlayerPrefs.GetString("RestorePurchaseMain"));
            PlayerPrefs.SetInt ("PaidFor", 42);
        }
	}

	void Update () {
        // Read every frame, so the labels follow any change to these strings while the screen is
        // open.
        showTutorialText.text = PlayerPrefs.GetString("PlayTutorial");
        restorePurchasesText.text = PlayerPrefs.GetString("RestorePurchase");
        muteText.text = PlayerPrefs.GetString("MuteAudio");

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            loader.SetActive(true);
            Application.LoadLevelAsync("MainMenu");
        }
    }
	#endregion

	#region Button Events

	// Backbutton
	public void BackButton()
	{
		audioManager.PlayButtonClickSound ();

		loader.SetActive (true);
		Application.LoadLevelAsync("MainMenu");
	}

	// Restore Purchases 
	public void RestorePurchasesButton()
	{
		audioManager.PlayButtonClickSound ();

		if(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
		{
			// Subscribed before RestorePurchases so that a finish raised during the call is still
			// caught; when the manager is not yet initialized, the press only plays the click.
			UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction += OnRestoreEvent;
			SA_Singleton<UM_InAppPurchaseManager>.Instance.RestorePurchases();
		}
	}

    /*==============================================================================*/
    //To set the tutorial or not
    public void ShowTutorialButton()
    {
        audioManager.PlayButtonClickSound ();

        // A missing key reads 0, so the first press stores 1 and shows the skip icon.
        if(PlayerPrefs.GetInt ("SkipInstructions") == 1)
		{
			PlayerPrefs.SetInt ("SkipInstructions" , 0);
			showTutorialSymbol.sprite = playTutorial;
		}
		else
		{
			PlayerPrefs.SetInt("SkipInstructions" , 1);
			showTutorialSymbol.sprite = skipTutorial;
		}
    }

	/*==============================================================================*/
	// To set the audio 
	public void MuteButton()
	{
		//Mute the audio
		if(PlayerPrefs.GetInt ("Mute") == 0)
		{
			PlayerPrefs.SetInt ("Mute",1);
			muteSymbol.sprite = muted;
			audioManager.Mute(true);
		}
		else
		{
			// The click plays only when unmuting; the muting path changes the setting without a
			// click.
			audioManager.PlayButtonClickSound ();

			PlayerPrefs.SetInt("Mute",0);
			muteSymbol.sprite = unmuted;
			audioManager.Mute(false);
		}
	}
	#endregion
}
