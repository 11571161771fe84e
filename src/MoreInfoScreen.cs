/*
 * Fills six labels on the info screen from PlayerPrefs strings and caches the scene's AudioManager
 * in Start. Escape or the back button shows the loader and loads MainMenu asynchronously, while
 * the social, email and website buttons play the click sound and pass an address to
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoreInfoScreen : MonoBehaviour {

	#region Variables
	//Public Variables
	public GameObject loader;
    public Text moreInfoText;
    public Text facebookText;
    public Text twitterText;
    public Text emailText;
    public Text wesiteText;
    public Text smallPrintText;

	//Private Variables
	private AudioManager audioManager;
	#endregion

	#region Setup and Updates
	// Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no object is named AudioManager, so GetComponent would
        // then throw here.
        audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();

        //Set the text
        moreInfoText.text = PlayerPrefs.GetString("MoreInfoMain");
        facebookText.text = PlayerPrefs.GetString("FriendUs");
        twitterText.text = PlayerPrefs.GetString("FollowUs");
        emailText.text = PlayerPrefs.GetString("EmailUs");
        wesiteText.text = PlayerPrefs.GetString("visitUs");
        smallPrintText.text = PlayerPrefs.GetString("RightsReserved");
    }

    //For the back button on phone
    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding Escape starts a
        // single load; the Android back key arrives as Escape.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            loader.SetActive(true);
            Application.LoadLevelAsync("MainMenu");
        }
    }
	#endregion

	#region Button Events
	// Get back to the main menu mothafu
	public void BackButton()
	{
		audioManager.PlayButtonClickSound ();

		loader.SetActive (true);
		Application.LoadLevelAsync ("MainMenu");
	}
		
	// Go to Facebook
	public void FacebookButton()
	{
		audioManager.PlayButtonClickSound ();

		Application.OpenURL ("fb://profile/100000000000");
	}
	
	// Go to Twitter
	public void TwitterButton()
	{
		audioManager.PlayButtonClickSound ();
		
		Application.OpenURL ("http://twitter.com/telnonor");
	}
	
	// Open up mail
	public void EmailButton()
	{
		audioManager.PlayButtonClickSound ();

		string email = "info@telnonor.example";
		string subject = MyEscapeURL("Rack Up");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	// Go to Website
	public void WebsiteButton()
	{
		audioManager.PlayButtonClickSound ();

		Application.OpenURL("http://www.telnonor.example/digital-marketing/home/our-portfolio/mobile-development/mobile-games/");
	}
	#endregion

	#region Custom Functions
	// Function for emailing
	private string MyEscapeURL(string url)
	{
		// EscapeURL encodes a space as '+', which a mailto subject would show as is, so it is
		// changed to %20: "Rack Up" becomes "Rack+Up" and then "Rack%20Up".
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	#endregion
}
